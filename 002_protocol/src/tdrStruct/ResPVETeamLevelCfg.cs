using System;
using tsf4g_tdr_csharp;

namespace tdrStruct {
    /// <summary>
    /// Decodes a PVE team level configuration: a section id, a difficulty count, five nested
    /// ResDifficultLevel records and three strings. The constructor pre-allocates the five nested
    /// records so that load can fill them in place. Load reads the two Int32 values and delegates
    /// each nested record to its own load with the same reader and cut version. It then reads the
    /// strings with fixed sizes, and decoding stops at the first error.
    /// </summary>
    public class ResPVETeamLevelCfg : tsf4g_csharp_interface {
        /// <summary>
        /// Five entries are created up front so that load can call load on each element directly.
        /// </summary>
        public ResPVETeamLevelCfg() {
            astDifficults = new ResDifficultLevel[5];
            int ResPVETeamLevelCfg_i;
            for (ResPVETeamLevelCfg_i = 0; ResPVETeamLevelCfg_i < 5; ++ResPVETeamLevelCfg_i) {
                astDifficults[ResPVETeamLevelCfg_i] = new ResDifficultLevel();
            }
        }

        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;

        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) {
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;


            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            ret = srcBuf.readInt32(ref iSectionId);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iDifficultCnt);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            // If a caller replaced the array with a shorter one, it is rebuilt with five fresh
            // records. A longer array is kept, and only its first five entries are loaded.
            if (astDifficults.Length < 5) {
                astDifficults = new ResDifficultLevel[5];
                for (int j = 0; j < 5; ++j) {
                    astDifficults[j] = new ResDifficultLevel();
                }
            }
            {
                int i;
                // Five records are read regardless of iDifficultCnt. For example, a count of 3
                // still consumes five nested records from the buffer.
                for (i = 0; i < 5; ++i) {
                    // The normalized cutVer is passed down, so each nested record is decoded under
                    // the same version as this one.
                    ret = astDifficults[i].load(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                }
            }

            // Each string is read using its LENGTH_ constant as the size: 512 for both share-map
            // paths and 256 for the loading title image.
            uint unReadSzShareMapPathLeft = LENGTH_szShareMapPathLeft;
            ret = srcBuf.readFKString(ref szShareMapPathLeft, (int)unReadSzShareMapPathLeft);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            uint unReadSzShareMapPathRight = LENGTH_szShareMapPathRight;
            ret = srcBuf.readFKString(ref szShareMapPathRight, (int)unReadSzShareMapPathRight);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            uint unReadSzLoadingTitleImg = LENGTH_szLoadingTitleImg;
            ret = srcBuf.readFKString(ref szLoadingTitleImg, (int)unReadSzLoadingTitleImg);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            return ret;
        }


        public Int32 iSectionId;
        public Int32 iDifficultCnt;
        public ResDifficultLevel[] astDifficults;
        public String szShareMapPathLeft;
        public static readonly uint LENGTH_szShareMapPathLeft = 512U;

        public String szShareMapPathRight;
        public static readonly uint LENGTH_szShareMapPathRight = 512U;

        public String szLoadingTitleImg;
        public static readonly uint LENGTH_szLoadingTitleImg = 256U;
    }
}
