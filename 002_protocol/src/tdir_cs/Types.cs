/*
 * Encodes and decodes directory tree nodes and a server status record with the TDR read and write
 * buffers. TreeNodeEntry writes a 16-bit node type and then passes it as the selector to
 * TreeNodeData, which behaves as a union: selector 0 goes to stCategory, selector 1 goes to
 * stLeaf, selector 2 is a single reserved byte, and any other value adds no bytes. GSBASE writes
 * two 32-bit counters and then length-prefixed, zero-terminated strings; szPingUrl is included
 * only when the version cut is 4 or more. Every pack and unpack first turns a cutVer of 0, or one
 * above CURRVERSION, into CURRVERSION, and returns at the first error the buffer reports. The
 * byte[] overloads wrap the array in a buffer and report how many bytes were used.
 */
using System;

using tsf4g_tdr_csharp;


namespace tdir_cs {
// [AUTO GENERATED, DO NOT MODIFY] 
public class TreeNodeData
{
    /// <summary>
    /// Leaves stCategory and stLeaf null; select creates each one the first time its selector is
    /// used.
    /// </summary>
    public TreeNodeData() {
        
    }
    /// <summary>
    /// A field is on the wire only when cutVer is at least its VERSION_ constant, so chReserved
    /// appears only at version 7.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 7;
    public static readonly uint VERSION_chReserved = 7;
    public CategoryEntry stCategory;
    public LeafEntry stLeaf;
    public SByte chReserved;
    /// <summary>
    /// Returns the member for selector 0 or 1 and creates it if it is still null, so a pack with
    /// selector 0 also allocates stCategory. Every other selector, including 2, returns null, and
    /// callers treat null as the reserved-byte case or as nothing to do.
    /// </summary>
    public tsf4g_csharp_interface select(long selector) {
        
        switch(selector) {
            case 0:
                if(null == this.stCategory) {
                    this.stCategory = new CategoryEntry();
                }
                return this.stCategory;
            case 1:
                if(null == this.stLeaf) {
                    this.stLeaf = new LeafEntry();
                }
                return this.stLeaf;
            default:
                return null;
        }
    }
    
    /// <summary>
    /// Delegates to the selected member's construct; for selector 2 it zeroes chReserved, and for
    /// any other selector it succeeds without changing anything.
    /// </summary>
    public TdrError.ErrorType construct(long selector) {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        tsf4g_csharp_interface selectB = this.select(selector);
        if (null != selectB)
        {
           return selectB.construct();
        }
        if (selector == 2)
        {
            this.chReserved = 0;
        }
        return ret;
    }
    
    /// <summary>
    /// Rejects an empty array, or a size larger than the array. buffer and usedSize are updated
    /// only on success, so after a failure they keep the values the caller passed in.
    /// </summary>
    public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
        if (0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf hostWrite = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType ret = this.pack(selector, ref hostWrite, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == ret) 
        {
            buffer = hostWrite.getBeginPtr();
            usedSize = hostWrite.getUsedSize();
        }
        return ret;
    }
    
    public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer) {

        
        // For example, a cutVer of 0 or 9 becomes 7, while a cutVer of 5 is kept, which leaves out
        // chReserved.
        if (0 == cutVer || cutVer > TreeNodeData.CURRVERSION)
        {
           cutVer = TreeNodeData.CURRVERSION;
        }
                
        if (TreeNodeData.BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;        
        

        
        // For selectors 0 and 1 the whole encoding comes from the member struct, and this method
        // writes nothing of its own.
        tsf4g_csharp_interface selectB = this.select(selector);
        if (null != selectB)
        {
           return selectB.pack(ref destBuf, cutVer);
        }

        // With selector 2 and a cutVer below 7, zero bytes are written and the method still
        // succeeds.
        if (2 == selector && VERSION_chReserved <= cutVer) 
        {
             ret = destBuf.writeInt8(this.chReserved);
             if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
             {
                 return ret;
             }
        }
        
        return ret;
    }
    
    /// <summary>
    /// Unlike pack, this sets usedSize even when unpacking fails, so the caller can see how far the
    /// read got.
    /// </summary>
    public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
        if (0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = this.unpack(selector, ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return ret;
    }
    
    public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer) {

        
        if (0 == cutVer || cutVer > TreeNodeData.CURRVERSION)
        {
           cutVer = TreeNodeData.CURRVERSION;
        }
                
        if (TreeNodeData.BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        tsf4g_csharp_interface selectB = this.select(selector);
        if (null != selectB)
        {
           return selectB.unpack(ref srcBuf, cutVer);
        }

        // The reserved byte is read only when the sender's version includes it. At a lower cutVer
        // it is zeroed instead, so no stale value is left from an earlier unpack.
        if (2 == selector) 
        {
            if (VERSION_chReserved <= cutVer) 
            {
                ret = srcBuf.readInt8(ref this.chReserved);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
                {
                    return ret;
                }
            } 
            else 
            {
                this.chReserved = 0;
            }
        }
        
        return ret;
    }

}

// [AUTO GENERATED, DO NOT MODIFY] 
public class TreeNodeEntry : tsf4g_csharp_interface, IPackable, IUnpackable {
    /// <summary>
    /// Allocates stNodeData so pack and unpack can dispatch to it without a null check. The union
    /// members inside it are still created lazily.
    /// </summary>
    public TreeNodeEntry() {
        this.stNodeData = new TreeNodeData();
        
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 7;
    public UInt16 wNodeType;
    public TreeNodeData stNodeData;
    
    /// <summary>
    /// Resetting wNodeType to 0 also chooses the category branch, so this constructs, and
    /// allocates, stNodeData.stCategory.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        this.wNodeType = 0;
        long selector = this.wNodeType;
        ret =  this.stNodeData.construct(selector);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        return ret;

    }
    
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        // Unlike TreeNodeData, this overload also rejects a null array before reading its length.
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf hostWrite = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType ret = this.pack(ref hostWrite, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == ret)
        {
            buffer = hostWrite.getBeginPtr();
            usedSize = hostWrite.getUsedSize();
        }

        return ret;
    }
    
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || cutVer > TreeNodeEntry.CURRVERSION)
        {
           cutVer = TreeNodeEntry.CURRVERSION;
        }
                
        if (TreeNodeEntry.BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }



        // The type has to come before the union bytes, because unpack must read it before it knows
        // which branch follows.
        ret = destBuf.writeUInt16(this.wNodeType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // The ushort is widened to the long selector; for example, wNodeType 2 picks the reserved
        // byte and wNodeType 5 adds nothing.
        long selector = this.wNodeType;
        ret = this.stNodeData.pack(selector, ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        return ret;
        
    }
    
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return ret;        
        
    }
    
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || cutVer > TreeNodeEntry.CURRVERSION)
        {
           cutVer = TreeNodeEntry.CURRVERSION;
        }
                
        if (TreeNodeEntry.BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }



        // The type is stored in wNodeType before dispatch. If reading it fails, stNodeData is not
        // touched.
        ret = srcBuf.readUInt16(ref this.wNodeType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        long selector = this.wNodeType;
        ret = this.stNodeData.unpack(selector, ref srcBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        return ret;
    }
}

// [AUTO GENERATED, DO NOT MODIFY] 
public class GSBASE : tsf4g_csharp_interface, IPackable, IUnpackable {
    /// <summary>
    /// Each string buffer holds at most 512 bytes, counting its terminating zero.
    /// </summary>
    public GSBASE() {
        this.szConnectUrl = new byte[512];
        this.szPingUrl = new byte[512];
        
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 4;
    /// <summary>
    /// szPingUrl was added at version 4; a cutVer of 1 to 3 leaves it out of the stream.
    /// </summary>
    public static readonly uint VERSION_szPingUrl = 4;
    public static readonly uint LENGTH_szConnectUrl = 512;
    public static readonly uint LENGTH_szPingUrl = 512;
    public Int32 iMaxOnline;
    public Int32 iCurrentOnline;
    public byte[] szConnectUrl;
    public byte[] szPingUrl;
    
    /// <summary>
    /// Does nothing, so all fields keep their current values.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
        

    }
    
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf hostWrite = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType ret = this.pack(ref hostWrite, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == ret)
        {
            buffer = hostWrite.getBeginPtr();
            usedSize = hostWrite.getUsedSize();
        }

        return ret;
    }
    
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || cutVer > GSBASE.CURRVERSION)
        {
           cutVer = GSBASE.CURRVERSION;
        }
                
        if (GSBASE.BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }



        ret = destBuf.writeInt32(this.iMaxOnline);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = destBuf.writeInt32(this.iCurrentOnline);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        // The length prefix is written by back-filling: remember the position, reserve 4 bytes,
        // write the string and a 0 byte, then store the number of bytes written after the prefix.
        // For example, "abc" is stored as prefix 4 followed by 'a', 'b', 'c', 0.
        Int32 writeSizeFixPos_szConnectUrl = destBuf.getUsedSize();  
        ret = destBuf.reserve(4);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        Int32 writeSizeBack_szConnectUrl = destBuf.getUsedSize();
        int len_szConnectUrl = TdrTypeUtil.cstrlen(this.szConnectUrl);
        
        // The text has to leave room for its terminator within LENGTH_szConnectUrl, so 511 bytes
        // is the longest accepted.
        if (len_szConnectUrl >= GSBASE.LENGTH_szConnectUrl)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; 
        }

        ret = destBuf.writeCString(this.szConnectUrl, len_szConnectUrl);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        

        ret = destBuf.writeUInt8(0);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }


        UInt32 retSizeOf_szConnectUrl = (UInt32)(destBuf.getUsedSize() - writeSizeBack_szConnectUrl);
        // This writes at the saved position writeSizeFixPos_szConnectUrl, filling the slot
        // reserved earlier.
        ret = destBuf.writeUInt32(retSizeOf_szConnectUrl, writeSizeFixPos_szConnectUrl);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        // At a cutVer below 4 the record ends right after szConnectUrl.
        if (GSBASE.VERSION_szPingUrl <= cutVer)
        {
            Int32 writeSizeFixPos_szPingUrl = destBuf.getUsedSize();  
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            Int32 writeSizeBack_szPingUrl = destBuf.getUsedSize();
            int len_szPingUrl = TdrTypeUtil.cstrlen(this.szPingUrl);
                
            if (len_szPingUrl >= GSBASE.LENGTH_szPingUrl)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; 
            }

            ret = destBuf.writeCString(this.szPingUrl, len_szPingUrl);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
        

            ret = destBuf.writeUInt8(0);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }


            UInt32 retSizeOf_szPingUrl = (UInt32)(destBuf.getUsedSize() - writeSizeBack_szPingUrl);
            ret = destBuf.writeUInt32(retSizeOf_szPingUrl, writeSizeFixPos_szPingUrl);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
        }
        return ret;
        
    }
    
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return ret;        
        
    }
    
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || cutVer > GSBASE.CURRVERSION)
        {
           cutVer = GSBASE.CURRVERSION;
        }
                
        if (GSBASE.BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }



        ret = srcBuf.readInt32(ref this.iMaxOnline);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readInt32(ref this.iCurrentOnline);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        // The prefix is checked against the unread bytes before any allocation, so a bad length
        // fails here without growing the array.
        UInt32 szConnectUrlSize = 0;  
        ret = srcBuf.readUInt32(ref szConnectUrlSize);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        if (szConnectUrlSize > srcBuf.getLeftSize())
        {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }

        // The array is grown only when the incoming size is larger than the current array, and
        // only up to 512. A larger array is reused, with bytes past the size left as they were.
        if (szConnectUrlSize > this.szConnectUrl.GetLength(0)) 
        {
            if ( szConnectUrlSize <= GSBASE.LENGTH_szConnectUrl)
            {
                this.szConnectUrl = new byte[szConnectUrlSize];
            }
            else
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;               
            }
        }
             
        // A size of 0 passes the checks above but is rejected here, because every encoded string
        // contains at least its terminator.
        if (1 > szConnectUrlSize)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL; 
        }
            
        ret = srcBuf.readCString(ref this.szConnectUrl, (int)szConnectUrlSize);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        // The last byte read must be the terminator. In addition, cstrlen plus 1 must equal the
        // size, which rejects an earlier zero: with size 4 and bytes 'a','b',0,0, cstrlen gives 2,
        // and 2 + 1 = 3 is not 4.
        if (this.szConnectUrl[szConnectUrlSize - 1] != 0)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
    
        int szConnectUrlLenNoEndZero = TdrTypeUtil.cstrlen(this.szConnectUrl) + 1 ;
        if (szConnectUrlSize != szConnectUrlLenNoEndZero)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }


        // When cutVer is below 4, szPingUrl is not read or cleared, so it keeps its earlier
        // contents.
        if (GSBASE.VERSION_szPingUrl <= cutVer)
        {
            UInt32 szPingUrlSize = 0;  
            ret = srcBuf.readUInt32(ref szPingUrlSize);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (szPingUrlSize > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (szPingUrlSize > this.szPingUrl.GetLength(0)) 
            {
                if ( szPingUrlSize <= GSBASE.LENGTH_szPingUrl)
                {
                    this.szPingUrl = new byte[szPingUrlSize];
                }
                else
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;               
                }
            }
                 
            if (1 > szPingUrlSize)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL; 
            }
                
            ret = srcBuf.readCString(ref this.szPingUrl, (int)szPingUrlSize);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (this.szPingUrl[szPingUrlSize - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
        
            int szPingUrlLenNoEndZero = TdrTypeUtil.cstrlen(this.szPingUrl) + 1 ;
            if (szPingUrlSize != szPingUrlLenNoEndZero)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

        }
        else
        {
        }
        return ret;
    }

}

} // end namespace tdir_cs
