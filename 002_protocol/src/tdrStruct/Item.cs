/*
 * Decodes an Item, an item resource ID followed by a count, as two consecutive 32-bit integers
 * from a TdrReadBuf. WidgetInfo reads five of these in turn from its own reader.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct {
    public class Item : tsf4g_csharp_interface {

        public int iItemResID;
        public int iItemCount;



        public Item() {
        }

        public static readonly uint BASEVERSION =  1;
	public static readonly uint CURRVERSION =  1;
        public TdrError.ErrorType construct() {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Rejects a null or empty array, or a size beyond its length, before decoding. usedSize is
        /// then set from the reader even if decoding fails.
        /// </summary>
        public TdrError.ErrorType load(ref byte[]buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above CURRVERSION becomes CURRVERSION. Item has no nested records,
            // so the adjusted value only feeds the base version check.
            if (cutVer == 0 || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            /*read ITEMRESID*/

            iRet = srcBuf.readInt32(ref iItemResID);

			// If reading the ID fails, iItemCount keeps its previous value.
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read ITEMCOUNT*/

            iRet = srcBuf.readInt32(ref iItemCount);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }



            return iRet;

        }


     }

}
