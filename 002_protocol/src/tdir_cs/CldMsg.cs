using tsf4g_tdr_csharp;

namespace tdir_cs{
/// <summary>
/// One message to or from the directory server: the head (base header, then the extension bCmd
/// picks), then the body that the directory head's message id picks (6002: the tree reply; a
/// request such as 6001 has none). Without a directory head the body selector is 0, which has no
/// body either.
/// </summary>
public class CldMsg:tsf4g_csharp_interface, IPackable, IUnpackable
{
    public CldMsgHead stHead;
    public CldMsgBody stBody;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 7;

    /// <summary>
    /// Head and body are allocated up front, so a caller can fill stHead.stBase at once.
    /// </summary>
    public CldMsg()
    {
        stHead = new CldMsgHead();
        stBody = new CldMsgBody();
    }

    public TdrError.ErrorType construct ()
    {
        TdrError.ErrorType iRet = stHead.construct();
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        return stBody.construct(BodySelector());
    }

    /// <summary>The directory message id, or 0 when the head carries no directory head.</summary>
    public long BodySelector()
    {
        if (null == stHead || null == stHead.stExt || null == stHead.stExt.stDirHead)
        {
            return 0;
        }
        return (long)stHead.stExt.stDirHead.dwMsgID;
    }

    public TdrError.ErrorType pack(ref byte[] buffer , int size,ref int usedSize , uint cutVer )
    {
        if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet =  pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet){
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf ,uint cutVer )
    {
        if ( ((uint)0 == cutVer ) ||(CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType iRet = stHead.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        return stBody.pack(BodySelector(), ref destBuf, cutVer);
    }

    public TdrError.ErrorType unpack(ref byte []buffer , int size,ref int usedSize , uint cutVer)
    {
        if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,  size);
        TdrError.ErrorType iRet =  unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    /// <summary>The head is read first: the body can only be chosen once its message id is known.</summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf , uint cutVer)
    {
        if ( ((uint)0 == cutVer ) ||(CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType iRet = stHead.unpack(ref srcBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        return stBody.unpack(BodySelector(), ref srcBuf, cutVer);
    }
}
}
