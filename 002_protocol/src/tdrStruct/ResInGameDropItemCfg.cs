/*
 * Decodes a drop configuration: an ID, three float probabilities, two integer counts and then
 * exactly ten DropItemDesc entries. The constructor fills astDropDescs with ten entries, and the
 * reader-based load rebuilds them only if the array has been replaced by a shorter one. It then
 * passes the same TdrReadBuf and the already clamped cutVer to each entry's own load, so the
 * entries are read back to back from where the header ended. The byte-array load is the entry
 * point when only raw bytes are at hand.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResInGameDropItemCfg : tsf4g_csharp_interface
    {
        public int iID;
        public float fProbability;
        public float fBuffProbability;
        public float fPickupProbability;
        public int iDropTypeNum;
        public int iBuffNum;
        public DropItemDesc[] astDropDescs;
        public ResInGameDropItemCfg()
        {
            // Ten entries are created up front because load reads into existing objects rather
            // than allocating them.
            astDropDescs = new DropItemDesc[10];
            for (int i = 0; i < 10; i++ )
            {
                astDropDescs[i] = new DropItemDesc();
            }
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;





            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || size > buffer.GetLength(0) || 0 == buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            }

            TdrReadBuf hsb = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType Ret = load(ref hsb, cutVer);
            // The used size covers the header plus all entries read, and is set even on error.
            usedSize = hsb.getUsedSize();
            return Ret;

        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            uint i;
            // For example, a cutVer of 0 becomes 1 and a cutVer of 4 becomes 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The header order is iID, three floats, iDropTypeNum and iBuffNum; at 4 bytes each
            // that is 24 bytes before the first entry.
            iRet = srcBuf.readInt32(ref iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            iRet = srcBuf.readFloat(ref fProbability);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            iRet = srcBuf.readFloat(ref fBuffProbability);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            iRet = srcBuf.readFloat(ref fPickupProbability);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            iRet = srcBuf.readInt32(ref iDropTypeNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            iRet = srcBuf.readInt32(ref iBuffNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            // A shorter array is replaced by ten new entries; a longer one keeps its extra
            // elements, which load never reads.
            if (astDropDescs.Length < 10)
            {
                astDropDescs = new DropItemDesc[10];
                for (int j = 0; j < 10; j++ )
                {
                    astDropDescs[j] = new DropItemDesc();
                }
            }
            // All ten entries are read regardless of iDropTypeNum, so the stream always carries
            // ten 16-byte entries, 160 bytes. An error in entry 3 returns at once, with entries 0
            // to 2 already filled.
            for (i = 0; i < 10; i++)
            {

                // Each entry's load calls disableEndian again on the shared reader and re-clamps
                // cutVer, which is already within the version bounds.
                iRet = astDropDescs[i].load(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {

                    return iRet;
                }


            }


            return iRet;
        }


    };

}
