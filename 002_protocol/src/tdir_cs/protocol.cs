/*
 * Defines versioned binary records and how they are packed and unpacked: a client message head
 * made of a base record plus an extension, a directory message head, a directory tree response
 * with variable-length byte arrays, and a message body. The head and body each hold one member
 * chosen by a numeric selector. Each record first normalises the requested cut version, then
 * writes or reads its fields in a fixed order, stopping at the first error code. Fields newer than
 * the cut version are left off the wire and read back as zero. Composite records pass their cut
 * version down to their members, which normalise it again against their own version window.
 */
using tsf4g_tdr_csharp;

namespace tdir_cs{
/// <summary>
/// Fixed-layout base record whose bCmd value, once packed or unpacked, picks the extension that
/// CldMsgHead handles next.
/// </summary>
public class TPDUBase:tsf4g_csharp_interface, IPackable, IUnpackable
{
    public byte bMagic;
    public byte bVersion;
    public byte bCmd;
    public byte bHeadLen;
    public int iBodyLen;
    public int iServiceId;
    /// <summary>
    /// Version window shared by pack and unpack: a cutVer of 0 or above CURRVERSION becomes
    /// CURRVERSION, and one below BASEVERSION fails with TDR_ERR_CUTVER_TOO_SMALL.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 5;
    /// <summary>
    /// iServiceId is on the wire only at an effective cutVer of 5; at cutVer 1 to 4 the record is 8
    /// bytes (four single bytes plus the 4-byte iBodyLen), at 5 it is 12 bytes.
    /// </summary>
    public static readonly uint VERSION_iServiceId = 5;

    public TPDUBase()
    {
    }
    /// <summary>
    /// Sets fixed default field values; it cannot fail, so it always returns TDR_NO_ERROR. Because
    /// bCmd becomes 0, a later CldMsgHead.construct selects no extension.
    /// </summary>
    public TdrError.ErrorType construct ()
    {
        TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;
        bMagic = (byte)10;
        bVersion = (byte)1;
        bCmd = (byte)0;
        bHeadLen = (byte)0;
        iBodyLen = (int)0;
        iServiceId = (int)0;
        return iRet;
    }
    /// <summary>
    /// Wraps a raw array in a write buffer limited to size bytes and packs into it. A null or empty
    /// array, or a size larger than the array, is rejected before anything is written.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer , int size,ref int usedSize , uint cutVer )
    {
        if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);  
        TdrError.ErrorType iRet =  pack(ref destBuf, cutVer);
        // buffer and usedSize are updated only on success, so after a failure usedSize keeps the
        // caller's value.
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet){
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf ,uint cutVer )
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        
        // Example: cutVer 0 or 9 becomes 5, and cutVer 3 stays 3, so a caller can pass 0 to mean
        // the newest layout.
        if ( ((uint)0 == cutVer ) ||(CURRVERSION < cutVer))	
        {
            cutVer = CURRVERSION;	
        }
    
        if (BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // Fields are written in declaration order and unpack reads them in the same order;
        // reordering either side breaks every message that follows this record.
        iRet = destBuf.writeUInt8 ( bMagic );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        iRet = destBuf.writeUInt8 ( bVersion );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        iRet = destBuf.writeUInt8 ( bCmd );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        iRet = destBuf.writeUInt8 ( bHeadLen );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        iRet = destBuf.writeInt32 ( iBodyLen );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        // Optional field: with cutVer 4, packing stops after iBodyLen and the reader must also use
        // a cutVer below 5, or it will read four bytes that belong to the next record.
        if (VERSION_iServiceId <= cutVer )
        {
            iRet = destBuf.writeInt32 ( iServiceId );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;	
            }
        }


        return iRet;
    }

    /// <summary>
    /// Unlike pack, usedSize is set from the read buffer even when unpacking fails, so it reflects
    /// how far reading got.
    /// </summary>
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
    /// <summary>
    /// Reads the fields back in the same order pack wrote them, overwriting this object's fields
    /// one at a time, so a failure partway leaves earlier fields updated and later ones unchanged.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf , uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        
        if ( ((uint)0 == cutVer ) ||(CURRVERSION < cutVer))	
        {
            cutVer = CURRVERSION;	
        }

        if (BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        iRet = srcBuf.readUInt8 ( ref  bMagic);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        iRet = srcBuf.readUInt8 ( ref  bVersion);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        iRet = srcBuf.readUInt8 ( ref  bCmd);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        iRet = srcBuf.readUInt8 ( ref  bHeadLen);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        iRet = srcBuf.readInt32 ( ref  iBodyLen);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        if (VERSION_iServiceId <= cutVer )
        {
            iRet = srcBuf.readInt32 ( ref  iServiceId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;	
            }

        }
        else
        {
            // When the layout predates iServiceId, the field is zeroed so no value from an earlier
            // message is left behind.
            iServiceId = 0 ; 
        }


        return iRet;
    }
}
/// <summary>
/// Directory message head carried as the extension when the base command selector is 100; at cutVer
/// 2 it is 14 bytes, at cutVer 1 it is 12 bytes without the two trailing single-byte codes.
/// </summary>
public class DirMsgHead:tsf4g_csharp_interface, IPackable, IUnpackable
{
    public uint dwMsgID;
    public int iSeq;
    public int iErrorCode;
    public byte bIspCode;
    public byte bProvinceCode;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 2;
    public static readonly uint VERSION_bIspCode = 2;
    public static readonly uint VERSION_bProvinceCode = 2;

    public DirMsgHead()
    {
    }
    /// <summary>
    /// Does nothing and returns success; fields keep whatever values they already hold, which are
    /// zero only on a fresh object.
    /// </summary>
    public TdrError.ErrorType construct ()
    {
        TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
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
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        
        if ( ((uint)0 == cutVer ) ||(CURRVERSION < cutVer))	
        {
            cutVer = CURRVERSION;	
        }
    
        if (BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        iRet = destBuf.writeUInt32 ( dwMsgID );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        iRet = destBuf.writeInt32 ( iSeq );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        iRet = destBuf.writeInt32 ( iErrorCode );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        // Both one-byte codes appear from version 2, so with cutVer 1 only dwMsgID, iSeq and
        // iErrorCode are written.
        if (VERSION_bIspCode <= cutVer )
        {
            iRet = destBuf.writeUInt8 ( bIspCode );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;	
            }
        }

        if (VERSION_bProvinceCode <= cutVer )
        {
            iRet = destBuf.writeUInt8 ( bProvinceCode );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;	
            }
        }


        return iRet;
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
    /// <summary>
    /// Mirrors pack; codes missing from an older layout are set to zero in the else branches.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf , uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        
        if ( ((uint)0 == cutVer ) ||(CURRVERSION < cutVer))	
        {
            cutVer = CURRVERSION;	
        }

        if (BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        iRet = srcBuf.readUInt32 ( ref  dwMsgID);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        iRet = srcBuf.readInt32 ( ref  iSeq);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        iRet = srcBuf.readInt32 ( ref  iErrorCode);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        if (VERSION_bIspCode <= cutVer )
        {
            iRet = srcBuf.readUInt8 ( ref  bIspCode);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;	
            }

        }
        else
        {
            // Zeroed so an object reused across messages does not keep a code from a newer-layout
            // message.
            bIspCode = 0 ; 
        }

        if (VERSION_bProvinceCode <= cutVer )
        {
            iRet = srcBuf.readUInt8 ( ref  bProvinceCode);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;	
            }

        }
        else
        {
            bProvinceCode = 0 ; 
        }


        return iRet;
    }
}
/// <summary>
/// Selector-driven holder with one possible member: selector 100 maps to a DirMsgHead and every
/// other selector maps to nothing. It keeps its own version window (1 to 2), which caps the cutVer
/// handed to the member.
/// </summary>
public class TPDUExt
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 2;
    /// <summary>
    /// Null until select(100) first runs; after that the same instance is reused for every later
    /// call.
    /// </summary>
    public DirMsgHead stDirHead;

    /// <summary>
    /// Creates the member on first use for a known selector and returns it; returns null for
    /// unknown selectors, which the callers treat as an empty extension.
    /// </summary>
    public tsf4g_csharp_interface select (  long selector)
    {
        switch(selector)
        {
            case 100:
            {
                if (null == stDirHead)
                {
                    stDirHead = new DirMsgHead();
                }
                return stDirHead;
            }
            default:
            {
                return null;
            }
        }
    }
    /// <summary>
    /// For an unknown selector there is nothing to construct, so the result is TDR_NO_ERROR.
    /// </summary>
    public TdrError.ErrorType construct (   long selector)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        tsf4g_csharp_interface pObj = select((long)selector);
        if (null != pObj)
        {
            return pObj.construct();
        }

        return iRet;
    }
    /// <summary>
    /// Checks only that the array is non-empty and large enough for size before packing through the
    /// selected member.
    /// </summary>
    public TdrError.ErrorType pack(  long selector,ref byte[] buffer , int size,ref int usedSize , uint cutVer )
    {
        if( 0 == buffer.GetLength(0) || size > buffer.GetLength(0)){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);  
        TdrError.ErrorType iRet =  pack(selector, ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet){
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(  long selector,ref TdrWriteBuf destBuf ,uint cutVer )
    {
        // Example: CldMsgHead passes cutVer 5, which is above this CURRVERSION of 2, so DirMsgHead
        // receives 2 and writes both trailing codes.
        if ( ((uint)0 == cutVer ) ||(CURRVERSION < cutVer))	
        {
            cutVer = CURRVERSION;	
        }
    
        if (BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // An unknown selector writes zero bytes and still reports success, so the packed message
        // contains only the base record.
        tsf4g_csharp_interface pObj = select((long)selector);
        if (null != pObj)
        {
            return pObj.pack(ref destBuf, cutVer);
        }

        return iRet;
    }

    public TdrError.ErrorType unpack(  long selector,ref byte []buffer , int size,ref int usedSize , uint cutVer)
    {
        if( 0 == buffer.GetLength(0) || size > buffer.GetLength(0)){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,  size);

        TdrError.ErrorType iRet =  unpack(selector, ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return iRet;
    }
    /// <summary>
    /// Reads into the member chosen by selector; an unknown selector consumes no bytes and returns
    /// TDR_NO_ERROR.
    /// </summary>
    public TdrError.ErrorType unpack(  long selector,ref TdrReadBuf srcBuf , uint cutVer)
    {
        if ( ((uint)0 == cutVer ) ||(CURRVERSION < cutVer))	
        {
            cutVer = CURRVERSION;	
        }

        if (BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface pObj = select((long)selector);
        if (null != pObj)
        {
            return pObj.unpack(ref srcBuf, cutVer);
        }

        return iRet;
    }
}
/// <summary>
/// Client message head: a TPDUBase followed by the TPDUExt member chosen by the base record's bCmd.
/// The base must be handled first in every operation because it supplies the selector.
/// </summary>
public class CldMsgHead:tsf4g_csharp_interface, IPackable, IUnpackable
{
    public TPDUBase stBase;
    public TPDUExt stExt;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 5;

    /// <summary>
    /// Both parts are created here, so stBase and stExt are never null for the packing and
    /// unpacking methods below.
    /// </summary>
    public CldMsgHead()
    {
        stBase = new TPDUBase();
        stExt = new TPDUExt();
    }
    public TdrError.ErrorType construct ()
    {
        TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;

        iRet = stBase.construct ();
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        // After stBase.construct, bCmd is 0, so this selects no member and the extension stays
        // unset.
        long nSelector = (long) stBase.bCmd;
        iRet = stExt.construct((long) nSelector);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }


        return iRet;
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
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        
        if ( ((uint)0 == cutVer ) ||(CURRVERSION < cutVer))	
        {
            cutVer = CURRVERSION;	
        }
    
        if (BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // The base is packed with the clamped cutVer (at most 5); stExt clamps it again to its own
        // maximum of 2.
        iRet = stBase.pack(ref destBuf, cutVer );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }



        // The selector comes from the current bCmd; set bCmd to 100 before packing to include the
        // directory head, otherwise only the base record is written.
        long nSelector = (long) stBase.bCmd;
        iRet = stExt.pack((long) nSelector, ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }


        return iRet;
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
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf , uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        
        if ( ((uint)0 == cutVer ) ||(CURRVERSION < cutVer))	
        {
            cutVer = CURRVERSION;	
        }

        if (BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // The base must be read first because the bCmd read here decides which extension, if any,
        // the next bytes belong to.
        iRet = stBase.unpack(ref srcBuf, cutVer );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        // Example: a bCmd of 100 on the wire makes stExt read a DirMsgHead; any other value reads
        // nothing more.
        long nSelector = (long) stBase.bCmd;
        iRet = stExt.unpack((long) nSelector, ref srcBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }


        return iRet;
    }
}
/// <summary>
/// Directory tree response whose node data and reserved buffer are each written as a length field
/// followed by that many single bytes. Its version window is 3 to 7: lower cut versions are
/// refused, and fields from versions 6 and 7 are included only when cutVer reaches them.
/// </summary>
public class GetDirTreeRsp:tsf4g_csharp_interface, IPackable, IUnpackable
{
    public ushort wNodeCount;
    public uint dwNodeNetDataLen;
    public sbyte chPackFlag;
    public ushort wPackNodes;
    public ushort wDataLen;
    public sbyte[]  szNodeData;
    public uint dwRsvedBufLen;
    public sbyte[]  szRsvedBuf;
    /// <summary>
    /// Example sizes with wDataLen 10 and dwRsvedBufLen 0: cutVer 3 to 5 gives 17 bytes, 6 adds the
    /// 4-byte dwRsvedBufLen for 21 bytes, and 7 adds the 4-byte dwNodeNetDataLen for 25 bytes.
    /// </summary>
    public static readonly uint BASEVERSION = 3;
    public static readonly uint CURRVERSION = 7;
    public static readonly uint VERSION_dwNodeNetDataLen = 7;
    public static readonly uint VERSION_dwRsvedBufLen = 6;
    public static readonly uint VERSION_szRsvedBuf = 6;

    public GetDirTreeRsp()
    {
           // Preallocates both arrays at their maximum lengths so a fresh object can be filled and
           // packed without resizing; unpack later replaces them with exact-length arrays.
           szNodeData = new sbyte[64000];
           szRsvedBuf = new sbyte[524288];
    }
    public TdrError.ErrorType construct ()
    {
        TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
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
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        
        if ( ((uint)0 == cutVer ) ||(CURRVERSION < cutVer))	
        {
            cutVer = CURRVERSION;	
        }
    
        // A cutVer of 1 or 2 stays below BASEVERSION 3 after clamping, so packing fails before
        // anything is written.
        if (BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        iRet = destBuf.writeUInt16 ( wNodeCount );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        // dwNodeNetDataLen is a version-7 field placed between wNodeCount and chPackFlag, so a
        // version-6 reader and writer must both leave it out.
        if ( VERSION_dwNodeNetDataLen <= cutVer )
        {
            iRet = destBuf.writeUInt32 ( dwNodeNetDataLen );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;	
            }
        }

        iRet = destBuf.writeInt8 ( chPackFlag );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        iRet = destBuf.writeUInt16 ( wPackNodes );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        // The length is written before it is checked, so when the check below fails, the length
        // bytes are already in the buffer.
        iRet = destBuf.writeUInt16 ( wDataLen );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }
        // wDataLen must not exceed 64000 and must not exceed the current array length; for example
        // wDataLen 100 with a 50-element array returns TDR_ERR_VAR_ARRAY_CONFLICT.
        if ((int)64000 < wDataLen)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        if ( szNodeData.Length < wDataLen )
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        // Only the first wDataLen elements are sent, one signed byte per call; the rest of the
        // preallocated array is ignored.
        for (int i=0; i <  wDataLen; i++)
        {
            iRet = destBuf.writeInt8 ( szNodeData[i] );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;		
            }
        }

        // The reserved length and its bytes both start at version 6, so they are either written
        // together or both left out.
        if ( VERSION_dwRsvedBufLen <= cutVer )
        {
            iRet = destBuf.writeUInt32 ( dwRsvedBufLen );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;	
            }
        }

        if ( VERSION_szRsvedBuf <= cutVer )
        {
        // The same two limits apply here: at most 524288 bytes, and no more than szRsvedBuf
        // currently holds.
        if ((uint)524288 < dwRsvedBufLen)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        if ( szRsvedBuf.Length < dwRsvedBufLen )
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        for (int i=0; i <  dwRsvedBufLen; i++)
        {
            iRet = destBuf.writeInt8 ( szRsvedBuf[i] );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
            {
                return iRet;		
            }
        }


        }

        return iRet;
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
    /// <summary>
    /// Reads the fields in pack's order; the version-gated ones become zero when cutVer excludes
    /// them, and each array is reallocated to the length read from the wire.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf , uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        
        if ( ((uint)0 == cutVer ) ||(CURRVERSION < cutVer))	
        {
            cutVer = CURRVERSION;	
        }

        if (BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        iRet = srcBuf.readUInt16 ( ref  wNodeCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        if ( VERSION_dwNodeNetDataLen <= cutVer )
        {
            iRet = srcBuf.readUInt32 ( ref  dwNodeNetDataLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;	
            }

        }
        else
        {
            // Zeroed for pre-version-7 layouts, where the field is absent from the wire.
            dwNodeNetDataLen = (uint)0 ; 
        }

        iRet = srcBuf.readInt8 ( ref  chPackFlag);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt16 ( ref  wPackNodes);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }

        iRet = srcBuf.readUInt16 ( ref  wDataLen);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;	
        }
        // The length is checked before allocation, so a value from the wire above 64000 is
        // rejected rather than allocated.
        if ((int)64000 < wDataLen)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // The array is replaced with one of exactly wDataLen elements, so after unpacking,
        // szNodeData.Length equals wDataLen and a repack passes the length check.
        szNodeData = new sbyte[(int)wDataLen];
        for (int i=0; i <  wDataLen; i++)
        {
            iRet = srcBuf.readInt8 ( ref  szNodeData[i] );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;		
            }
        }

        if ( VERSION_dwRsvedBufLen <= cutVer )
        {
            iRet = srcBuf.readUInt32 ( ref  dwRsvedBufLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;	
            }

        }
        else
        {
            dwRsvedBufLen = (uint)0 ; 
        }

        // Version 6 and later: the reserved bytes follow dwRsvedBufLen directly, bounded by 524288
        // before the array is allocated.
        if ( VERSION_szRsvedBuf <= cutVer )
        {
        if ((uint)524288 < dwRsvedBufLen)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // The array length equals dwRsvedBufLen, so a wire length of 0 yields an empty array and
        // no further reads.
        szRsvedBuf = new sbyte[dwRsvedBufLen];
        for (int i=0; i <  dwRsvedBufLen; i++)
        {
            iRet = srcBuf.readInt8 ( ref  szRsvedBuf[i] );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;		
            }
        }


        }
        else
        {
            if ((uint)524288 < dwRsvedBufLen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
        }

        return iRet;
    }
}
/// <summary>
/// Message body holder: selector 6002 maps to a GetDirTreeRsp, 9999 maps to a TreeNodeEntry, and
/// any other selector maps to nothing. Its version window of 1 to 7 clamps cutVer before it reaches
/// the chosen member.
/// </summary>
public class CldMsgBody
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 7;
    public static readonly uint VERSION_stGetDirTreeRsp = 3;
    public static readonly uint VERSION_stReserve = 7;
    public GetDirTreeRsp stGetDirTreeRsp;
    public TreeNodeEntry stReserve;

    /// <summary>
    /// Lazily creates the member for 6002 or 9999 and returns the same instance on later calls;
    /// other selectors return null.
    /// </summary>
    public tsf4g_csharp_interface select (  long selector)
    {
        switch(selector)
        {
            case 6002:
            {
                if (null == stGetDirTreeRsp)
                {
                    stGetDirTreeRsp = new GetDirTreeRsp();
                }
                return stGetDirTreeRsp;
            }
            case 9999:
            {
                if (null == stReserve)
                {
                    stReserve = new TreeNodeEntry();
                }
                return stReserve;
            }
            default:
            {
                return null;
            }
        }
    }
    /// <summary>
    /// Runs the selected member's construct; an unknown selector does nothing and returns success.
    /// </summary>
    public TdrError.ErrorType construct (   long selector)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        tsf4g_csharp_interface pObj = select((long)selector);
        if (null != pObj)
        {
            return pObj.construct();
        }

        return iRet;
    }
    /// <summary>
    /// Validates the array length and size, then packs the chosen member into a size-limited write
    /// buffer, updating buffer and usedSize only on success.
    /// </summary>
    public TdrError.ErrorType pack(  long selector,ref byte[] buffer , int size,ref int usedSize , uint cutVer )
    {
        if( 0 == buffer.GetLength(0) || size > buffer.GetLength(0)){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);  
        TdrError.ErrorType iRet =  pack(selector, ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet){
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    /// <summary>
    /// cutVer is clamped to at most 7 here, but a member may still refuse it: selector 6002 with
    /// cutVer 1 or 2 fails inside GetDirTreeRsp with TDR_ERR_CUTVER_TOO_SMALL.
    /// </summary>
    public TdrError.ErrorType pack(  long selector,ref TdrWriteBuf destBuf ,uint cutVer )
    {
        if ( ((uint)0 == cutVer ) ||(CURRVERSION < cutVer))	
        {
            cutVer = CURRVERSION;	
        }
    
        if (BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface pObj = select((long)selector);
        if (null != pObj)
        {
            return pObj.pack(ref destBuf, cutVer);
        }

        return iRet;
    }

    /// <summary>
    /// usedSize is taken from the read buffer after unpacking, whether or not the unpack succeeded.
    /// </summary>
    public TdrError.ErrorType unpack(  long selector,ref byte []buffer , int size,ref int usedSize , uint cutVer)
    {
        if( 0 == buffer.GetLength(0) || size > buffer.GetLength(0)){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,  size);

        TdrError.ErrorType iRet =  unpack(selector, ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return iRet;
    }
    /// <summary>
    /// Dispatches to the chosen member's unpack with the clamped cutVer; an unknown selector reads
    /// nothing and succeeds, so the caller must pass the selector used when packing.
    /// </summary>
    public TdrError.ErrorType unpack(  long selector,ref TdrReadBuf srcBuf , uint cutVer)
    {
        if ( ((uint)0 == cutVer ) ||(CURRVERSION < cutVer))	
        {
            cutVer = CURRVERSION;	
        }

        if (BASEVERSION > cutVer )
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface pObj = select((long)selector);
        if (null != pObj)
        {
            return pObj.unpack(ref srcBuf, cutVer);
        }

        return iRet;
    }
}
}
