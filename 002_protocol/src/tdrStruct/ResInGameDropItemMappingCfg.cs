/*
 * Decodes an integer ID paired with a prefab path string from a binary buffer. The byte-array load
 * validates the array, wraps it in a TdrReadBuf, delegates to the reader-based load and reports
 * the used size. The reader-based load clamps the version, then reads iID and szPrefabPath in
 * order, returning on the first error.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResInGameDropItemMappingCfg : tsf4g_csharp_interface
    {
        public int iID;
        public string szPrefabPath;
        public ResInGameDropItemMappingCfg()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szPrefabPath = (128);
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;




            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty array, or a size beyond the array length, is rejected here.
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

            // A cutVer of 0 and any cutVer above 1 both become 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }

            // 128 equals LENGTH_szPrefabPath but is repeated as a literal; the path is read only
            // after iID succeeds.
            int i0 = (128);
            iRet = srcBuf.readFKString(ref szPrefabPath, i0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            return iRet;
        }


    };

}
