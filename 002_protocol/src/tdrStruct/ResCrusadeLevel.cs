/*
 * Decodes a crusade level record together with the per-level entries it embeds.
 * ResCrusadeLevel.load reads its header fields and description. It then hands the same TdrReadBuf
 * to each of twelve CrusadeLevel entries in turn, passing down its already clamped cut version,
 * and after that reads a drop count, five loot ids and two trailing Int32 fields. Each nested load
 * advances the shared buffer, so the field order here is the wire layout, and any reordering
 * shifts every later field. Both types stop at the first failing read and return its error.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class CrusadeLevel : tsf4g_csharp_interface
    {
        public CrusadeLevel()
        {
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
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, (int)size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads two Int32 values, 8 bytes, into iLevelId and then iChance; if the second read
        /// fails, iLevelId has already been overwritten.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {

            // When called from ResCrusadeLevel.load this runs again on the shared reader, so each
            // entry decodes with the same setting as its parent.
            srcBuf.disableEndian();


            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iLevelId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iChance);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;

        }
        public int iLevelId;
        public int iChance;
    }
    public class ResCrusadeLevel : tsf4g_csharp_interface
    {
        /// <summary>
        /// Twelve level entries and five loot slots are created up front so that load can decode
        /// into existing objects.
        /// </summary>
        public ResCrusadeLevel()
        {
            astLevelList = new CrusadeLevel[12];
            for (int i = 0; i < 12; i++)
            {
                astLevelList[i] = new CrusadeLevel();
            }
            LootIds = new int[5];
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        /// <summary>
        /// Not read by load, which passes its own literal 200 to readFKString; the two values have
        /// to change together.
        /// </summary>
        public static readonly uint LENGTH_szDesc = (uint)200;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;

        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, (int)size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            // usedSize reflects the bytes consumed up to a failure as well as on success.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {

            srcBuf.disableEndian();


            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Zero means the current version; any value above CURRVERSION is lowered to it, so the
            // children below receive at most 1.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iNo);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            UInt32 lenOfSzDesc = (uint)200;
            iRet = srcBuf.readFKString(ref this.szDesc,(int)lenOfSzDesc);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // iCnt is only stored. The loop below reads twelve entries whatever its value, so the
            // wire always carries all twelve.
            iRet = srcBuf.readInt32(ref this.iCnt);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The list is rebuilt only when a caller has replaced it with a shorter array; an
            // array longer than twelve keeps its extra entries, which load does not touch.
            if (astLevelList.Length < 12)
            {
                astLevelList = new CrusadeLevel[12];
                for (int i = 0;i < 12;i++)
                {
                    astLevelList[i] = new CrusadeLevel();
                }
            }
            // Each entry consumes 8 bytes, so the list spans 96 bytes. A failure in entry 5 leaves
            // entries 0 to 4 reloaded, entry 5 possibly half updated and the rest stale.
            for (int i = 0; i < 12; i++)
            {
                iRet = astLevelList[i].load(ref srcBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // Like iCnt, iDropNum does not bound the loop; five ids are always read into the
            // existing LootIds array.
            iRet = srcBuf.readInt32(ref this.iDropNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            for (int i = 0;i < 5;i++)
            {
                iRet = srcBuf.readInt32(ref LootIds[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // These two fields follow the loot ids on the wire; an error here leaves everything
            // before them already updated.
            iRet = srcBuf.readInt32(ref this.iIsLevelAdaptive);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iLevelOffset);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;

        }
        public int iNo;
        public String szDesc;
        public int iCnt;
        public CrusadeLevel[] astLevelList;
        public int iDropNum;
        public int[] LootIds;
        public int iIsLevelAdaptive;
        public int iLevelOffset;
    }
}
