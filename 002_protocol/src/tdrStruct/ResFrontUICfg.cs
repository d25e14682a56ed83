/*
 * Decodes a record of an integer ID, two bounded strings and one byte from a binary buffer. The
 * byte-array load validates the array, reads through a TdrReadBuf via the reader-based load and
 * reports the used size. The reader-based load clamps the version, then reads iID, szClassName,
 * szPrefabPath and bPreLoad strictly in that order. It returns the first error it meets and leaves
 * the fields after it untouched.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResFrontUICfg : tsf4g_csharp_interface
    {
        public int iID;
        public string szClassName;
        public string szPrefabPath;
        public byte bPreLoad;
        public ResFrontUICfg()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szClassName = (64);
        public static readonly uint LENGTH_szPrefabPath = (128);
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;





            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, or a size that exceeds the array length.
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

            // Both 0 and any value above 1 end up as 1.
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

            // The 64 and 128 below equal LENGTH_szClassName and LENGTH_szPrefabPath but are
            // literals, so the sizes must be kept in step by hand.
            int i0 = (64);
            iRet = srcBuf.readFKString(ref szClassName, i0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }

            int i1 = (128);
            iRet = srcBuf.readFKString(ref szPrefabPath, i1);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            // bPreLoad is a single unsigned byte and is read last, after both strings.
            iRet = srcBuf.readUInt8(ref bPreLoad);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {

                return iRet;
            }


            return iRet;
        }


    };

}
