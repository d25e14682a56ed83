/*
 * Decodes one body-armor record from a TDR read buffer: a level plus five star-tier Int32 values.
 * The byte-array load validates the buffer, wraps it in a TdrReadBuf and delegates to the
 * buffer-based load. That load normalizes the cut version, reads the six fields in order and
 * returns the first read error it meets.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct {
    public class ResBodyArmor : tsf4g_csharp_interface {
        public ResBodyArmor() {
        }

        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;

        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            // A null buffer, an empty buffer, or a size beyond the array length is rejected before
            // a reader is created.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            // usedSize reflects the reader after load, even when load returned an error.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) {
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;


            // 0 or any value above CURRVERSION is replaced by CURRVERSION. With both versions at
            // 1, a cutVer of 3 is read as 1.
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // Read order is the layout: the level comes first, then the one- to five-star values.
            // A failure part-way leaves the earlier fields updated and the rest untouched.
            ret = srcBuf.readInt32(ref iLevel);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iOneStarArmor);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iTwoStarArmor);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iThreeStarArmor);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iFourStarArmor);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iFiveStarArmor);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                return ret;
            }

            return ret;
        }


        public Int32 iLevel;
        public Int32 iOneStarArmor;
        public Int32 iTwoStarArmor;
        public Int32 iThreeStarArmor;
        public Int32 iFourStarArmor;
        public Int32 iFiveStarArmor;
    }
}
