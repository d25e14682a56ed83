/*
 * Five message types serialize themselves to and from byte buffers, writing or reading their
 * fields in a fixed order and stopping at the first error code. For every type, the byte-array
 * overloads of pack and unpack check their arguments and wrap the array in a TdrWriteBuf or
 * TdrReadBuf. They then delegate to the buffer overload, which clamps the requested cut version
 * into [BASEVERSION, CURRVERSION] before touching any field. The cut version decides which fields
 * are on the wire, so pack and unpack must be given the same one. Rank entries are delegated to
 * CSSinglePlayerRankData, and strings travel as a 4-byte length followed by zero-terminated bytes.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    //the metadata for CSPlayerRankTopRes
    public class CSPlayerRankTopRes : tsf4g_csharp_interface, IPackable, IUnpackable
    {
    /// <summary>
    /// Preallocates all 200 rank entries so pack can use any index below wCount without null
    /// checks; unpack later replaces this array with one sized to the received count.
    /// </summary>
    public CSPlayerRankTopRes()
    {
        astPlayers = new CSSinglePlayerRankData[(int)200];
    
        for (int i = 0; i < (int)200; i++)
        {
            astPlayers[i] = new CSSinglePlayerRankData();
        }
    }

    /// <summary>
    /// Version bounds: a requested cut version of 0 or above 607 is treated as 607, and one below 1
    /// is rejected.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 607;

    public int iRankType;
    /// <summary>
    /// Number of leading astPlayers entries that are serialized; it must not exceed 200 nor the
    /// current array length.
    /// </summary>
    public ushort wCount;
    public ushort wStartIdx;
    public CSSinglePlayerRankData[] astPlayers;

    /// <summary>
    /// Does no initialization and always reports success; field defaults come from the constructor.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        return error;
    }

    /// <summary>
    /// Rejects a null or empty buffer or a size larger than the array, then writes through a
    /// TdrWriteBuf over the first size bytes. buffer and usedSize are updated only on success, so
    /// after a failure usedSize keeps the caller's value.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
         {
             return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }

         TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer,size);
         TdrError.ErrorType success = pack( ref srcBuf, cutVer );
         if (TdrError.ErrorType.TDR_NO_ERROR == success)
         {
             // Takes back whatever array the write buffer ends up holding, then reports how many
             // bytes were written.
             buffer = srcBuf.getBeginPtr();
             usedSize = srcBuf.getUsedSize();
         }
         return success;
    }

    /// <summary>
    /// Writes iRankType (4 bytes), then wCount and wStartIdx (2 bytes each), then exactly wCount
    /// nested entries; with wCount 3 that is 8 header bytes followed by three entry encodings.
    /// </summary>
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        // A cut version of 0 means the newest, and anything above CURRVERSION is lowered to it, so
        // 700 becomes 607 and the entries are written with 607.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
    
        error = destBuf.writeInt32( iRankType );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        error = destBuf.writeUInt16( wCount );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        error = destBuf.writeUInt16( wStartIdx );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        // The count is checked only after the three header fields have been written, so on this
        // error destBuf already holds those 8 bytes.
        if ((int)200 < wCount)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        // After an unpack the array holds only the received number of entries, so raising wCount
        // without regrowing astPlayers ends here rather than indexing past the end.
        if(astPlayers.Length < wCount)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        
        for( int i_astPlayers = 0; i_astPlayers < wCount; i_astPlayers++) {
            // The clamped cutVer is passed down so nested entries are written at the same version
            // as this header.
            error = astPlayers[i_astPlayers].pack( ref destBuf , cutVer ); 
            if (TdrError.ErrorType.TDR_NO_ERROR != error)
                return error;
        }
    
        return error;
    }
    
    /// <summary>
    /// Unlike pack, usedSize is set even when decoding fails, reporting how many bytes were
    /// consumed before the error.
    /// </summary>
    public TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
         {
             return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }

         TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
         TdrError.ErrorType succ = unpack( ref srcBuf, cutVer );
         usedSize = srcBuf.getUsedSize();

         return succ;
    }

    /// <summary>
    /// Reads fields in the order pack writes them; the cut version is clamped the same way, so a
    /// mismatched one misreads nested entries.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        
        error = srcBuf.readInt32( ref iRankType );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        error = srcBuf.readUInt16( ref wCount );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        error = srcBuf.readUInt16( ref wStartIdx );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
        // Rejects counts above 200 before allocating, so a corrupt count such as 65535 never sizes
        // the array.
        if ((int)200 < wCount)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        
        // Replaces the array with exactly wCount fresh entries, dropping the 200 preallocated
        // ones; with wCount 0 the array becomes empty and no entries are read.
        astPlayers = new CSSinglePlayerRankData[(int)wCount];
        for (int i = 0; i < (int)wCount; i++)
        {
            astPlayers[i] = new CSSinglePlayerRankData();
        }

        // If an entry fails partway, earlier entries stay filled and later ones keep their fresh
        // defaults.
        for (int i = 0; i < wCount; i++)
        {
            error = astPlayers[i].unpack( ref srcBuf, cutVer );
            if (TdrError.ErrorType.TDR_NO_ERROR != error)
                return error;
        }

    
        return error;
    }
    }

    //the metadata for SelfProfileNotify
    public class SelfProfileNotify : tsf4g_csharp_interface, IPackable, IUnpackable
    {
    /// <summary>
    /// Both buffers start at their maximum sizes, which include room for the terminating zero byte.
    /// </summary>
    public SelfProfileNotify()
    {
        szNickName = new byte[(int)32];
        szPicture = new byte[(int)256];
    }

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    /// <summary>
    /// Capacity of each buffer in bytes, terminator included; unpack refuses a received string size
    /// larger than these.
    /// </summary>
    public static readonly uint LENGTH_szNickName = (uint)32;
    public static readonly uint LENGTH_szPicture = (uint)256;

    public byte[] szNickName;
    public byte[] szPicture;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        return error;
    }

    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
         {
             return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }

         TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer,size);
         TdrError.ErrorType success = pack( ref srcBuf, cutVer );
         if (TdrError.ErrorType.TDR_NO_ERROR == success)
         {
             buffer = srcBuf.getBeginPtr();
             usedSize = srcBuf.getUsedSize();
         }
         return success;
    }

    /// <summary>
    /// Each string is written as a 4-byte length, then its bytes and one zero byte, and the length
    /// counts the text plus the terminator. For example, nickname "abc" gives a prefix of 4, then
    /// 'a','b','c',0, so 8 bytes in all.
    /// </summary>
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
    
        // Remembers where the length prefix goes and skips 4 bytes, because the length is known
        // only after the string is written.
        int bNickName_sizeInfo = destBuf.getUsedSize();
        error = destBuf.reserve( 4 );
        if( TdrError.ErrorType.TDR_NO_ERROR != error )
            return error;
 
        int bNickName_usedSize = destBuf.getUsedSize();
        // cstrlen counts bytes up to the first zero, so anything after an embedded zero is not
        // sent.
        int szNickName_len = TdrTypeUtil.cstrlen(szNickName);
        // A 32-byte buffer holds at most 31 characters plus the terminator; a length of 32 means
        // no zero was found inside the buffer.
        if( szNickName_len >= (int)32 )
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }

        error = destBuf.writeCString(szNickName, szNickName_len);
        if( TdrError.ErrorType.TDR_NO_ERROR != error )
            return error;

        // The terminator is written separately because writeCString is given only the text length.
        error = destBuf.writeUInt8((byte)('\0'));
        if( TdrError.ErrorType.TDR_NO_ERROR != error )
            return error;

        // Bytes written since the prefix, which is the text length plus one; the two-argument
        // writeUInt32 stores it into the reserved slot at bNickName_sizeInfo instead of appending.
        int szNickName_curUsedSize = destBuf.getUsedSize() - bNickName_usedSize;
        error = destBuf.writeUInt32((uint)szNickName_curUsedSize, bNickName_sizeInfo);
        if( TdrError.ErrorType.TDR_NO_ERROR != error )
            return error;
    
        // Same layout for the picture string, with a 256-byte limit: at most 255 characters plus
        // the terminator.
        int bPicture_sizeInfo = destBuf.getUsedSize();
        error = destBuf.reserve( 4 );
        if( TdrError.ErrorType.TDR_NO_ERROR != error )
            return error;
 
        int bPicture_usedSize = destBuf.getUsedSize();
        int szPicture_len = TdrTypeUtil.cstrlen(szPicture);
        if( szPicture_len >= (int)256 )
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }

        error = destBuf.writeCString(szPicture, szPicture_len);
        if( TdrError.ErrorType.TDR_NO_ERROR != error )
            return error;

        error = destBuf.writeUInt8((byte)('\0'));
        if( TdrError.ErrorType.TDR_NO_ERROR != error )
            return error;

        int szPicture_curUsedSize = destBuf.getUsedSize() - bPicture_usedSize;
        error = destBuf.writeUInt32((uint)szPicture_curUsedSize, bPicture_sizeInfo);
        if( TdrError.ErrorType.TDR_NO_ERROR != error )
            return error;
    
        return error;
    }
    
    public TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
         {
             return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }

         TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
         TdrError.ErrorType succ = unpack( ref srcBuf, cutVer );
         usedSize = srcBuf.getUsedSize();

         return succ;
    }

    /// <summary>
    /// Each string is read as a 4-byte size, then that many bytes. It is accepted only if the last
    /// byte is zero and no earlier byte is zero.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        
        uint szNickName_size = 0;
        error = srcBuf.readUInt32( ref szNickName_size );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
        // The size must fit in the bytes still unread; a prefix of 1000 with 20 bytes left fails
        // here before any allocation.
        if ((int)szNickName_size > srcBuf.getLeftSize())
        {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        // The buffer grows only when the received size exceeds its current length and is within
        // LENGTH_szNickName; a smaller size reuses the existing array without shrinking it.
        if( (int)szNickName_size > szNickName.GetLength(0) )
        {
            if( szNickName_size <= LENGTH_szNickName ) 
            {
                szNickName = new byte[(int)szNickName_size];
            }
            else
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }

        // A size of 0 would leave no room for the terminator and no valid index for the check
        // below.
        if( szNickName_size < (int)1 )
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }

        // Reads the size bytes, terminator included, into szNickName.
        error = srcBuf.readCString( ref szNickName, (int)szNickName_size );
        if( TdrError.ErrorType.TDR_NO_ERROR != error )
            return error;

        // The last of the size bytes must be the terminator.
        if( szNickName[szNickName_size - 1] != (byte)'\0' )
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }

        // Rejects an earlier embedded zero: for size 4 with bytes 'a','b',0,0, cstrlen gives 2,
        // plus 1 is 3, which differs from 4.
        int szNickNameLen2 = TdrTypeUtil.cstrlen(szNickName) + 1;
        if( szNickName_size != szNickNameLen2 )
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }

        // The picture string is read and checked the same way, limited to LENGTH_szPicture.
        uint szPicture_size = 0;
        error = srcBuf.readUInt32( ref szPicture_size );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
        if ((int)szPicture_size > srcBuf.getLeftSize())
        {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        if( (int)szPicture_size > szPicture.GetLength(0) )
        {
            if( szPicture_size <= LENGTH_szPicture ) 
            {
                szPicture = new byte[(int)szPicture_size];
            }
            else
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }

        if( szPicture_size < (int)1 )
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }

        error = srcBuf.readCString( ref szPicture, (int)szPicture_size );
        if( TdrError.ErrorType.TDR_NO_ERROR != error )
            return error;

        // The same terminator and embedded-zero checks as for the nickname apply to the picture
        // bytes.
        if( szPicture[szPicture_size - 1] != (byte)'\0' )
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }

        int szPictureLen2 = TdrTypeUtil.cstrlen(szPicture) + 1;
        if( szPicture_size != szPictureLen2 )
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }

    
        return error;
    }
    }

    //the metadata for PayExchgResReqInfo
    public class PayExchgResReqInfo : tsf4g_csharp_interface, IPackable, IUnpackable
    {
    public PayExchgResReqInfo()
    {
    }

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    /// <summary>
    /// Field order here is the wire order used by both pack and unpack.
    /// </summary>
    public uint dwGem;
    public uint dwGold;
    public uint dwOil;
    public uint dwBlackCrystal;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        return error;
    }

    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
         {
             return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }

         TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer,size);
         TdrError.ErrorType success = pack( ref srcBuf, cutVer );
         if (TdrError.ErrorType.TDR_NO_ERROR == success)
         {
             buffer = srcBuf.getBeginPtr();
             usedSize = srcBuf.getUsedSize();
         }
         return success;
    }

    /// <summary>
    /// Writes the four fields as 32-bit values in declaration order, always 16 bytes; the cut
    /// version is only checked, because every field exists from version 1.
    /// </summary>
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
    
        error = destBuf.writeUInt32( dwGem );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        error = destBuf.writeUInt32( dwGold );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        error = destBuf.writeUInt32( dwOil );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        error = destBuf.writeUInt32( dwBlackCrystal );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        return error;
    }
    
    public TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
         {
             return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }

         TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
         TdrError.ErrorType succ = unpack( ref srcBuf, cutVer );
         usedSize = srcBuf.getUsedSize();

         return succ;
    }

    /// <summary>
    /// Reads the four values back in the same order; if a read fails, the fields before it are
    /// already overwritten.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        
        error = srcBuf.readUInt32( ref dwGem );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        error = srcBuf.readUInt32( ref dwGold );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        error = srcBuf.readUInt32( ref dwOil );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        error = srcBuf.readUInt32( ref dwBlackCrystal );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        return error;
    }
    }

    //the metadata for PayPresentReqInfo
    public class PayPresentReqInfo : tsf4g_csharp_interface, IPackable, IUnpackable
    {
    public PayPresentReqInfo()
    {
    }

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    /// <summary>
    /// This single byte is the whole encoding of the message.
    /// </summary>
    public byte bType;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        return error;
    }

    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
         {
             return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }

         TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer,size);
         TdrError.ErrorType success = pack( ref srcBuf, cutVer );
         if (TdrError.ErrorType.TDR_NO_ERROR == success)
         {
             buffer = srcBuf.getBeginPtr();
             usedSize = srcBuf.getUsedSize();
         }
         return success;
    }

    /// <summary>
    /// Only one byte is written; cutVer is clamped and checked but selects no fields.
    /// </summary>
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
    
        error = destBuf.writeUInt8( bType );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        return error;
    }
    
    public TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
         {
             return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }

         TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
         TdrError.ErrorType succ = unpack( ref srcBuf, cutVer );
         usedSize = srcBuf.getUsedSize();

         return succ;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        
        error = srcBuf.readUInt8( ref bType );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        return error;
    }
    }

    //the metadata for PayChargeInfo
    public class PayChargeInfo : tsf4g_csharp_interface, IPackable, IUnpackable
    {
    public PayChargeInfo()
    {
    }

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 643;

    /// <summary>
    /// Version at which each later field joins the encoding; a field is written or read only when
    /// the clamped cut version is at least this value.
    /// </summary>
    public static readonly uint VERSION_dwMCardAccu = 602;
    public static readonly uint VERSION_dwWCardAccu = 602;
    public static readonly uint VERSION_dwMCardEndTime = 643;
    public static readonly uint VERSION_dwWCardEndTime = 643;

    public byte bType;
    public byte bReason;
    public byte bLeftDay;
    public uint dwMCardAccu;
    public uint dwWCardAccu;
    public uint dwMCardEndTime;
    public uint dwWCardEndTime;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        return error;
    }

    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
         {
             return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }

         TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer,size);
         TdrError.ErrorType success = pack( ref srcBuf, cutVer );
         if (TdrError.ErrorType.TDR_NO_ERROR == success)
         {
             buffer = srcBuf.getBeginPtr();
             usedSize = srcBuf.getUsedSize();
         }
         return success;
    }

    /// <summary>
    /// For example, a cut version of 0 or 643 writes 3 bytes plus four 32-bit fields (19 bytes),
    /// 602 writes 3 bytes plus the two accumulators (11 bytes), and 601 writes only the first 3
    /// bytes.
    /// </summary>
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
    
        error = destBuf.writeUInt8( bType );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        error = destBuf.writeUInt8( bReason );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        error = destBuf.writeUInt8( bLeftDay );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        // Compared against the clamped cutVer, so a request of 0 includes this field.
        if( VERSION_dwMCardAccu <= cutVer )
        {
            error = destBuf.writeUInt32( dwMCardAccu );
            if (TdrError.ErrorType.TDR_NO_ERROR != error)
                return error;
        }

        if( VERSION_dwWCardAccu <= cutVer )
        {
            error = destBuf.writeUInt32( dwWCardAccu );
            if (TdrError.ErrorType.TDR_NO_ERROR != error)
                return error;
        }

        if( VERSION_dwMCardEndTime <= cutVer )
        {
            error = destBuf.writeUInt32( dwMCardEndTime );
            if (TdrError.ErrorType.TDR_NO_ERROR != error)
                return error;
        }

        if( VERSION_dwWCardEndTime <= cutVer )
        {
            error = destBuf.writeUInt32( dwWCardEndTime );
            if (TdrError.ErrorType.TDR_NO_ERROR != error)
                return error;
        }

        return error;
    }
    
    public TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
         if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
         {
             return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         }

         TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
         TdrError.ErrorType succ = unpack( ref srcBuf, cutVer );
         usedSize = srcBuf.getUsedSize();

         return succ;
    }

    /// <summary>
    /// Must be called with the same cut version used by pack, since it decides which 32-bit fields
    /// follow the three leading bytes.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType error = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        
        error = srcBuf.readUInt8( ref bType );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        error = srcBuf.readUInt8( ref bReason );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        error = srcBuf.readUInt8( ref bLeftDay );
        if (TdrError.ErrorType.TDR_NO_ERROR != error)
            return error;
    
        if( VERSION_dwMCardAccu <= cutVer )
        {
            error = srcBuf.readUInt32( ref dwMCardAccu );
            if (TdrError.ErrorType.TDR_NO_ERROR != error)
                return error;
        }
        else
        {
                // A field absent at this cut version is set to 0 rather than left alone, so a
                // reused object carries no value from an earlier unpack.
                dwMCardAccu = 0;
        }

        if( VERSION_dwWCardAccu <= cutVer )
        {
            error = srcBuf.readUInt32( ref dwWCardAccu );
            if (TdrError.ErrorType.TDR_NO_ERROR != error)
                return error;
        }
        else
        {
                // Zeroed for the same reason when the cut version is below 602.
                dwWCardAccu = 0;
        }

        if( VERSION_dwMCardEndTime <= cutVer )
        {
            error = srcBuf.readUInt32( ref dwMCardEndTime );
            if (TdrError.ErrorType.TDR_NO_ERROR != error)
                return error;
        }
        else
        {
                // Below 643 the end times are not on the wire and are set to 0.
                dwMCardEndTime = 0;
        }

        if( VERSION_dwWCardEndTime <= cutVer )
        {
            error = srcBuf.readUInt32( ref dwWCardEndTime );
            if (TdrError.ErrorType.TDR_NO_ERROR != error)
                return error;
        }
        else
        {
                dwWCardEndTime = 0;
        }

    
        return error;
    }
    }


}
