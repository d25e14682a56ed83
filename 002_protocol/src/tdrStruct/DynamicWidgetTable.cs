/*
 * Decodes a weapon widget upgrade record in one pass over a single TdrReadBuf.
 * ResWeaponWidgetUpgrade reads three integers and then six WidgetInfo entries. Each WidgetInfo
 * reads two integers and then five Item entries. Each class can start from a raw byte array, which
 * is wrapped in a reader and reports usedSize, or from an existing reader, so nested records
 * advance the same cursor. Constructors preallocate the fixed-size arrays, and load fills every
 * slot in place whatever the count fields say.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct {
    /// <summary>
    /// One widget slot, read from the buffer as an ID, then a count, then five Item entries.
    /// </summary>
    public class WidgetInfo : tsf4g_csharp_interface {

        public int iWidgetID;
        public int iNeedItemsCount;
        /// <summary>
        /// Holds five entries after construction or load. iNeedItemsCount is stored but does not
        /// limit how many Items are read.
        /// </summary>
        public Item[] astItemInfo;


        public WidgetInfo() {
            astItemInfo = new Item[5];
            for (int i=0; i<5; ++i) 
            {
               astItemInfo[i] = new Item();
            }
        }

        public static readonly uint BASEVERSION =  1;
	public static readonly uint CURRVERSION =  1;
        public TdrError.ErrorType construct() {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Entry point from a raw array. It rejects a null or empty buffer and a size larger than
        /// the array, for example size 12 on a 10-byte array, then decodes through the stream
        /// overload.
        /// </summary>
        public TdrError.ErrorType load(ref byte[]buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            // usedSize is assigned from the reader even when the nested load returned an error.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            // Each nested load calls this again on the same shared reader before its own reads.
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above CURRVERSION is clamped, so 0 becomes 1 and 7 becomes 1. With
            // both constants at 1, the base version check below passes for any input.
            if (cutVer == 0 || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            /*read WIDGETID*/

            iRet = srcBuf.readInt32(ref iWidgetID);

			// A failed read returns at once: fields read so far keep their new values and later
			// fields keep their old ones.
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read NEEDITEMSCOUNT*/

            iRet = srcBuf.readInt32(ref iNeedItemsCount);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            // A caller may have put a shorter array in this public field. It is then rebuilt at
            // length five with fresh Items, dropping the old contents. A longer array is kept and
            // only its first five slots are read.
            if (astItemInfo.Length < 5) {
                astItemInfo = new Item[5];
                for (int i=0; i<5; ++i) 
                {
                   astItemInfo[i] = new Item();
                }
            }

            // Items are read in index order using the clamped cutVer. The first failing Item stops
            // the loop and its error is returned.
            for (int i=0; i<5; ++i) {
                iRet = astItemInfo[i].load(ref srcBuf, cutVer);

				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
            		return iRet;
                }
            }



            return iRet;

        }

    }

    /// <summary>
    /// Top-level record of this file: iID, iWidgetCount and iNeedGold, then six WidgetInfo entries
    /// holding thirty Items in all.
    /// </summary>
    public class ResWeaponWidgetUpgrade : tsf4g_csharp_interface {

        public int iID;
        public int iWidgetCount;
        public int iNeedGold;
        public WidgetInfo[] astWidgetsInfo;


        public ResWeaponWidgetUpgrade() {
            astWidgetsInfo = new WidgetInfo[6];
            for (int i=0; i<6; ++i) 
            {
               astWidgetsInfo[i] = new WidgetInfo();
            }
        }

        public static readonly uint BASEVERSION =  1;
	public static readonly uint CURRVERSION =  1;
        public TdrError.ErrorType construct() {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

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
            if (cutVer == 0 || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            /*read ID*/

            iRet = srcBuf.readInt32(ref iID);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read WIDGETCOUNT*/

            iRet = srcBuf.readInt32(ref iWidgetCount);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read NEEDGOLD*/

            iRet = srcBuf.readInt32(ref iNeedGold);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            // Same rebuild rule as WidgetInfo: an array shorter than six is replaced with six new
            // WidgetInfo objects.
            if (astWidgetsInfo.Length < 6) {
                astWidgetsInfo = new WidgetInfo[6];
                for (int i=0; i<6; ++i) 
                {
                   astWidgetsInfo[i] = new WidgetInfo();
                }
            }

            // All six widgets are decoded whatever iWidgetCount says. Each widget moves the shared
            // srcBuf past its five Items before the next one starts.
            for (int i=0; i<6; ++i) {
                iRet = astWidgetsInfo[i].load(ref srcBuf, cutVer);

				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
            		return iRet;
                }
            }



            return iRet;

        }

    }

}
