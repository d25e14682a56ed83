/*
 * Pairs an int id with a nested CharactorAvatar and loads both from a binary buffer. The id is
 * read first, then the nested record continues reading from the same TdrReadBuf. The byte-array
 * load checks the array, wraps it and delegates. The buffer-based load returns the first error it
 * meets.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class ResLansquenetAvatar : tsf4g_csharp_interface
    {
        public int iLansquenetId;
        public CharactorAvatar stQualityAvatarCfg;
        public ResLansquenetAvatar ()
        {
            // Created up front because load calls into it directly without a null check.
            this.stQualityAvatarCfg = new CharactorAvatar();
        }
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet  = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType load(ref byte [] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null array, an empty array, or a size beyond the array length is refused before
            // reading.
            if(buffer==null || buffer.GetLength(0)==0 || size>buffer.GetLength(0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian ();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer==0 || ResLansquenetAvatar.CURRVERSION < cutVer)
                cutVer = ResLansquenetAvatar.CURRVERSION;
            if (ResLansquenetAvatar.BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            iRet = srcBuf.readInt32(ref this.iLansquenetId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            // The clamped cutVer is passed on, so the nested record is given 1 even when the
            // caller passed 0 or a larger value.
            iRet = this.stQualityAvatarCfg.load(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
            return iRet;
        }
    }
}
