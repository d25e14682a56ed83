/*
 * Decodes one equipment-level row from a TdrReadBuf: a 32-bit level followed by five floats, for
 * headgear, clothes, trousers, shoes and glove, in that fixed order. The byte-array overload
 * checks the buffer and wraps it in a reader. The stream overload reads the fields one by one and
 * stops at the first read error, leaving later fields at their previous values.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct {
    public class ResEquipmentType : tsf4g_csharp_interface {

        public int iEquipmentLevel;
        public float fHeadgear;
        public float fClothes;
        public float fTrousers;
        public float fShoes;
        public float fGlove;



        public ResEquipmentType() {
        }

        public static readonly uint BASEVERSION =  1;
	public static readonly uint CURRVERSION =  1;
        public TdrError.ErrorType construct() {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Rejects a null or empty array or a size past its end. usedSize is reported whether or
        /// not decoding succeeds.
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
            // A cutVer of 0 or above CURRVERSION becomes CURRVERSION, so with both constants at 1
            // the version check cannot fail.
            if (cutVer == 0 || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            /*read EQUIPMENTLEVEL*/

            iRet = srcBuf.readInt32(ref iEquipmentLevel);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read HEADGEAR*/

            iRet = srcBuf.readFloat(ref fHeadgear);

			// Values are assigned purely by position, so reordering these reads changes which
			// float lands in which slot.
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read CLOTHES*/

            iRet = srcBuf.readFloat(ref fClothes);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read TROUSERS*/

            iRet = srcBuf.readFloat(ref fTrousers);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read SHOES*/

            iRet = srcBuf.readFloat(ref fShoes);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read GLOVE*/

            iRet = srcBuf.readFloat(ref fGlove);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }



            return iRet;

        }


     }

}
