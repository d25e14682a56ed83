/*
 * Decodes a record of three bounded strings from a binary buffer: a key limited to 64 and two
 * prefab paths limited to 128 each. The byte-array load validates the array, wraps it in a
 * TdrReadBuf, delegates to the reader-based load and reports the used size. The reader-based load
 * clamps the version and reads szKey, szModelPrefabPath and szUIEffectPrefabPath in that order,
 * stopping at the first error.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResSpecialDropItemResCfg : tsf4g_csharp_interface
    {
        public string szKey;
        public string szModelPrefabPath;
        public string szUIEffectPrefabPath;
        public ResSpecialDropItemResCfg()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szKey = (64);
        public static readonly uint LENGTH_szModelPrefabPath = (128);
        public static readonly uint LENGTH_szUIEffectPrefabPath = (128);
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;





            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty array, or a size beyond the array length, returns an error before
            // any string is read.
            if (null == buffer || size > buffer.GetLength(0) || 0 == buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            }

            TdrReadBuf hsb = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType Ret = load(ref hsb, cutVer);
            usedSize = hsb.getUsedSize();
            return Ret;

        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 or 6 becomes CURRVERSION, which is 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The limits 64, 128 and 128 match the three LENGTH_ constants but are written as
            // literals, so both places must change together.
            int i0 = (64);
            iRet = srcBuf.readFKString(ref szKey, i0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }

            // Read only after szKey succeeds; a failure here leaves szUIEffectPrefabPath
            // unchanged.
            int i1 = (128);
            iRet = srcBuf.readFKString(ref szModelPrefabPath, i1);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }

            int i2 = (128);
            iRet = srcBuf.readFKString(ref szUIEffectPrefabPath, i2);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            return iRet;
        }


    };

}
