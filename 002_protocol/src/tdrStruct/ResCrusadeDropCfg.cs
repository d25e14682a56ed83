/*
 * Decodes one drop-config record from a TDR read buffer. The byte-array load wraps the array in a
 * TdrReadBuf, hands it to the buffer load and reports how many bytes were consumed. The buffer
 * load clamps the cut version, then reads three Int32 fields followed by ten loot ids in wire
 * order, and stops at the first read that fails.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResCrusadeDropCfg : tsf4g_csharp_interface
    {
        public ResCrusadeDropCfg()
        {
            // The ten slots are allocated once here; load writes into them in place rather than
            // allocating a new array.
            LootIds = new int[10];
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;

        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Size may not exceed the array length, so a 40-byte array passed with size 52 is
            // rejected before any read.
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, (int)size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            // usedSize is set even when the inner load failed, so the caller can see how far
            // decoding got.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {

            srcBuf.disableEndian();


            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cut version of 0, or one above CURRVERSION, becomes CURRVERSION; with both
            // versions at 1, passing 0 or 5 yields 1.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iDropID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iDropPacketMin);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iDropPacketMax);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // Exactly ten ids are read, so with the three fields above the record is 13 Int32
            // values, 52 bytes. An error partway leaves the earlier slots updated and the later
            // ones holding their old values.
            for (int i = 0;i < 10;i++)
            {
                iRet = srcBuf.readInt32(ref LootIds[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            return iRet;

        }
        public int iDropID;
        public int iDropPacketMin;
        public int iDropPacketMax;
        public int[] LootIds;
    }
}
