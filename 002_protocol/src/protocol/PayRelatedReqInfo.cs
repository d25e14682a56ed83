/*
 * Defines how pay-related requests and responses are turned into bytes and back, using the TDR
 * buffer types. The request and response info classes are tagged unions: they hold no tag of their
 * own, and every operation takes a selector that picks which member is written or read.
 * CSPayRelatedReq writes a length-prefixed token, then a command byte, then the request union,
 * using that byte as its selector. Unpacking reads the same fields in the same order, so the
 * command byte on the wire decides how the remaining bytes are read. Each pack and unpack first
 * clamps the requested version to the range the type supports.
 */
using tsf4g_tdr_csharp;
namespace protocol
{
/// <summary>
/// Request-side tagged union. It does not implement tsf4g_csharp_interface, so a containing struct
/// drives it and passes the selector in. Only the member that matches the selector holds meaningful
/// data after an unpack.
/// </summary>
public class PayRelatedReqInfo
  {
public static readonly uint BASEVERSION = 1U;
/// <summary>
/// Serves as the upper bound when a caller's cutVer is clamped. A cutVer of 0, or one above 643, is
/// replaced by 643 before anything is written or read.
/// </summary>
public static readonly uint CURRVERSION = 643U;
/// <summary>
/// Buffer capacity for the string, counting its terminating zero. Pack rejects a string of 256 or
/// more characters, so at most 255 characters plus the zero fit. Unpack also accepts a declared
/// length of up to 256 bytes.
/// </summary>
public static readonly uint LENGTH_szNotifyAccesstoken = 256U;
public static readonly uint LENGTH_szNotifyPF = 256U;
      /// <summary>
      /// Union members. The selector chooses one of them. The struct-typed members are created
      /// lazily by select, and the scalar and string members are used directly by the branches
      /// below.
      /// </summary>
      public PayExchgResReqInfo stExchgRes;     /* detail=sel(eCmd) */
      public PayPresentReqInfo stPresent;       /* detail=sel(eCmd) */
      public byte bNotifyGemChange;             /* detail=sel(eCmd) */
      public byte bNotifyPaytoken;              /* detail=sel(eCmd) */
      public byte[] szNotifyAccesstoken;        /* detail=sel(eCmd) */
      public byte[] szNotifyPF;                 /* detail=sel(eCmd) */
      public PayChargeInfo stCharge;            /* detail=sel(eCmd) */
      public sbyte chQueryQualityReq;           /* detail=sel(eCmd) */

      /*
       * TDR API will allocate memory for all the fields and components in union.
       */
      public tsf4g_csharp_interface select(long selector)
      {
          // Returns the member object for selectors whose payload is a whole struct. If that
          // member is still null, it creates it first, so repeated calls reuse the same instance.
          // The struct members are PAY_EXCHG, PAY_PRESENT and PAY_CHARGE.
          long tdr_union_selector = selector;
          switch (tdr_union_selector)
          {
              case (long)ePayCmd.PAY_EXCHG:
                  if (stExchgRes == null)
                  {
                      stExchgRes = new global::protocol.PayExchgResReqInfo();
                  }
                  return stExchgRes;
              case (long)ePayCmd.PAY_PRESENT:
                  if (stPresent == null)
                  {
                      stPresent = new global::protocol.PayPresentReqInfo();
                  }
                  return stPresent;
              case (long)ePayCmd.PAY_CHARGE:
                  if (stCharge == null)
                  {
                      stCharge = new global::protocol.PayChargeInfo();
                  }
                  return stCharge;
          }
          // A null result tells construct, pack and unpack to fall through to their scalar and
          // string branches. The same null also covers selectors that match no case at all.
          return null;
      }

      /*
       * TDR API will construct the unsized fields and components in union.
       * if only construct one of the fields in union, please call this interface and give the selector.
       */
     public TdrError.ErrorType construct(long selector)
     { 
          // For struct members, the work is delegated to the selected object's own construct. For
          // the scalar members, the value is reset to zero.
          TdrError.ErrorType tdr_return_value = TdrError.ErrorType.TDR_NO_ERROR;
          tsf4g_csharp_interface selectObject = select(selector);
          if (selectObject != null)
          {
              return selectObject.construct();
          }
          // The scalar and string branches form an if-else chain on the selector. An unknown
          // selector matches none of them and returns TDR_NO_ERROR without changing anything.
          if (selector == (long)ePayCmd.PAY_NOTIFY_GEM)
          { 
              this.bNotifyGemChange = (byte)0;
          }
          else if (selector == (long)ePayCmd.PAY_NOTIFY_PAYTOKEN)
          { 
              this.bNotifyPaytoken = (byte)0;
          }
          else if (selector == (long)ePayCmd.PAY_NOTIFY_ACCESSTOKEN)
          { 



              // This only allocates the 256-byte buffer when it is missing. An existing array
              // keeps its current contents and is not cleared.
              if (this.szNotifyAccesstoken == null)
              {
                  this.szNotifyAccesstoken = new byte[256];
              }
          }
          else if (selector == (long)ePayCmd.PAY_NOTIFY_PF)
          { 



              if (this.szNotifyPF == null)
              {
                  this.szNotifyPF = new byte[256];
              }
          }
          else if (selector == (long)ePayCmd.PAY_GET_PLATFORM_QUALITY_SERVICE_INFO_REQ)
          { 
              this.chQueryQualityReq = (sbyte)0;
          }
          return tdr_return_value;
     }
     /*
      * TDR API will pack a struct to a byte array.
     */
     public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, 
                                         ref int usedSize, uint cutVer)
     { 
        // Convenience overload. It wraps the caller's array in a write buffer limited to size
        // bytes, then defers to the stream overload. It rejects an empty array, or a size larger
        // than the array.
        if (buffer.GetLength(0) == 0 || (size > buffer.GetLength(0))) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        
        TdrError.ErrorType iRet = this.pack(selector, ref destBuf, cutVer);
        
        if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
        { 
           // Only on success are the buffer reference and usedSize replaced. On failure, the
           // caller's buffer and usedSize stay as they were.
           buffer = destBuf.getBeginPtr();
           usedSize = destBuf.getUsedSize();
        }
        
        return iRet;
     }
     /*
      * TDR API will pack union to byte stream.
      */
     public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
     {
 
        // Clamps the version. For example, 0 becomes 643 and 900 becomes 643, while 200 stays 200.
        // The clamped value is then passed on to the selected member's pack.
        if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
 
        if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

 
 
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // Struct members encode themselves entirely, so the method returns their result directly
        // and skips the scalar branches.
        tsf4g_csharp_interface selectObject = select(selector);
        if (selectObject != null)
        {
            return selectObject.pack(ref destBuf, cutVer);
        }
        if (selector == (long)ePayCmd.PAY_NOTIFY_GEM)
        { 


 
            // Notify flags are written as a single raw byte with no prefix.
            iRet = destBuf.writeUInt8(this.bNotifyGemChange);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else if (selector == (long)ePayCmd.PAY_NOTIFY_PAYTOKEN)
        { 


 
            iRet = destBuf.writeUInt8(this.bNotifyPaytoken);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else if (selector == (long)ePayCmd.PAY_NOTIFY_ACCESSTOKEN)
        { 


 
            // Strings are written as a 4-byte length, then the characters, then a zero byte. The
            // length slot is reserved first, and its position is recorded so it can be filled in
            // once the real size is known.
            int szLenIndex_szNotifyAccesstoken = destBuf.getUsedSize();
            iRet = destBuf.reserve(TdrSizeInfo.size_of_uint32);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            int szBeginIndex_szNotifyAccesstoken = destBuf.getUsedSize();
            int szLen_szNotifyAccesstoken = 0;
            // The string's length is measured with cstrlen on the fixed 256-byte array. It is not
            // the size of the array.
            szLen_szNotifyAccesstoken = TdrTypeUtil.cstrlen(this.szNotifyAccesstoken);
            // At 256 or more characters, the string plus its terminator would not fit the 256-byte
            // limit that unpack enforces.
            if (szLen_szNotifyAccesstoken >= LENGTH_szNotifyAccesstoken)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }


 
            iRet = destBuf.writeCString(this.szNotifyAccesstoken, szLen_szNotifyAccesstoken);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            

            // The zero terminator is written explicitly, because writeCString is given only the
            // counted characters.
            iRet = destBuf.writeUInt8((byte)0);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // Counts the characters plus the terminator. For example, "abc" gives 3 characters
            // plus 1 zero, so 4 is written into the reserved slot and the field takes 8 bytes in
            // total.
            int data_len_szNotifyAccesstoken = destBuf.getUsedSize() - szBeginIndex_szNotifyAccesstoken;
            iRet = destBuf.writeUInt32((uint)data_len_szNotifyAccesstoken, szLenIndex_szNotifyAccesstoken);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else if (selector == (long)ePayCmd.PAY_NOTIFY_PF)
        { 


 
            // Same length-prefixed string layout as the access token branch above, using the
            // szNotifyPF buffer.
            int szLenIndex_szNotifyPF = destBuf.getUsedSize();
            iRet = destBuf.reserve(TdrSizeInfo.size_of_uint32);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            
            int szBeginIndex_szNotifyPF = destBuf.getUsedSize();
            int szLen_szNotifyPF = 0;
            szLen_szNotifyPF = TdrTypeUtil.cstrlen(this.szNotifyPF);
            // Keeps the written length, including the terminator, within LENGTH_szNotifyPF.
            if (szLen_szNotifyPF >= LENGTH_szNotifyPF)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }


 
            iRet = destBuf.writeCString(this.szNotifyPF, szLen_szNotifyPF);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            

            iRet = destBuf.writeUInt8((byte)0);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // The value for the reserved prefix is the bytes written since the prefix, that is,
            // the characters plus the terminator.
            int data_len_szNotifyPF = destBuf.getUsedSize() - szBeginIndex_szNotifyPF;
            iRet = destBuf.writeUInt32((uint)data_len_szNotifyPF, szLenIndex_szNotifyPF);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else if (selector == (long)ePayCmd.PAY_GET_PLATFORM_QUALITY_SERVICE_INFO_REQ)
        { 


 
            // This request payload is a single signed byte. The matching response uses a struct
            // instead.
            iRet = destBuf.writeInt8(this.chQueryQualityReq);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        
         
        // If no branch matched, nothing was written and iRet is still TDR_NO_ERROR.
        return iRet;
        
     }
     
     /*
      * TDR API will unpack a byte array to a struct.
      */
     public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, 
                                       ref int usedSize, uint cutVer)
     { 
         // Unlike the pack overload, this sets usedSize even when unpacking fails, so the caller
         // can see how far reading got.
         if (buffer.GetLength(0) == 0 || (size > buffer.GetLength(0))) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; 
         TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        
         TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);
        
         usedSize = srcBuf.getUsedSize();
         
         return iRet;
     }
     
     
     /*
      * TDR API will unpack union from byte stream.
      */
     public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
     {
  
        // Uses the same version clamp as pack, so both sides agree on which fields to expect.
        if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
 
        if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

 
 
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // select may create the struct member here, so unpacking a struct payload always has a
        // target object to fill.
        tsf4g_csharp_interface selectObject = select(selector);
        if (selectObject != null)
        {
            return selectObject.unpack(ref srcBuf, cutVer);
        }
        if (selector == (long)ePayCmd.PAY_NOTIFY_GEM)
        { 

 
            iRet = srcBuf.readUInt8(ref this.bNotifyGemChange);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else if (selector == (long)ePayCmd.PAY_NOTIFY_PAYTOKEN)
        { 

 
            iRet = srcBuf.readUInt8(ref this.bNotifyPaytoken);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else if (selector == (long)ePayCmd.PAY_NOTIFY_ACCESSTOKEN)
        { 

            // The string buffer may never have been constructed, so 256 bytes are allocated before
            // reading into it.
            if (this.szNotifyAccesstoken == null)
            {
                this.szNotifyAccesstoken = new byte[256];
            }
            
            uint szLen_szNotifyAccesstoken = (uint)0;
 
            // Reads the 4-byte length that pack wrote. The value counts the terminator as well as
            // the characters.
            iRet = srcBuf.readUInt32(ref szLen_szNotifyAccesstoken);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // A length that claims more bytes than remain in the source fails before any character
            // is read.
            if ((int)(szLen_szNotifyAccesstoken) > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            // The array is only replaced when the declared length exceeds its current size.
            // Lengths above 256 are rejected instead of being allocated.
            if ((int)(szLen_szNotifyAccesstoken) > this.szNotifyAccesstoken.GetLength(0))
            {
                if ((int)(szLen_szNotifyAccesstoken) <= LENGTH_szNotifyAccesstoken)
                {
                    this.szNotifyAccesstoken = new byte[szLen_szNotifyAccesstoken];
                }
                else
                {
                  return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            // A length of 0 cannot hold even the terminator, so it is rejected.
            if (1 > szLen_szNotifyAccesstoken)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }



 
            // Copies exactly the declared number of bytes, terminator included, into the array.
            iRet = srcBuf.readCString(ref this.szNotifyAccesstoken, (int)(szLen_szNotifyAccesstoken));
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // The last byte that was read must be the zero terminator.
            if (this.szNotifyAccesstoken[(int)szLen_szNotifyAccesstoken-1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            

            // Rejects zeros inside the string. For example, a declared length of 4 with bytes
            // "ab\0\0" gives cstrlen 2, plus 1 makes 3, which does not match 4, so the read fails.
            int realLen_szNotifyAccesstoken = TdrTypeUtil.cstrlen(this.szNotifyAccesstoken) + 1;
            if (szLen_szNotifyAccesstoken != realLen_szNotifyAccesstoken)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            
        }
        else if (selector == (long)ePayCmd.PAY_NOTIFY_PF)
        { 

            // The PF string is read with the same checks as the access token: the length must fit
            // the source, be at most 256 bytes and at least 1, and end in exactly one zero.
            if (this.szNotifyPF == null)
            {
                this.szNotifyPF = new byte[256];
            }
            
            uint szLen_szNotifyPF = (uint)0;
 
            iRet = srcBuf.readUInt32(ref szLen_szNotifyPF);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            if ((int)(szLen_szNotifyPF) > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if ((int)(szLen_szNotifyPF) > this.szNotifyPF.GetLength(0))
            {
                if ((int)(szLen_szNotifyPF) <= LENGTH_szNotifyPF)
                {
                    this.szNotifyPF = new byte[szLen_szNotifyPF];
                }
                else
                {
                  return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            if (1 > szLen_szNotifyPF)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }



 
            iRet = srcBuf.readCString(ref this.szNotifyPF, (int)(szLen_szNotifyPF));
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            if (this.szNotifyPF[(int)szLen_szNotifyPF-1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            

            // The terminator found by cstrlen must be the last declared byte, with no earlier
            // zero.
            int realLen_szNotifyPF = TdrTypeUtil.cstrlen(this.szNotifyPF) + 1;
            if (szLen_szNotifyPF != realLen_szNotifyPF)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            
        }
        else if (selector == (long)ePayCmd.PAY_GET_PLATFORM_QUALITY_SERVICE_INFO_REQ)
        { 

 
            // The quality request payload is read back as one signed byte, to match pack.
            iRet = srcBuf.readInt8(ref this.chQueryQualityReq);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        
        // If the selector matched no case, nothing is consumed from srcBuf and TDR_NO_ERROR is
        // returned.
        return iRet;
        
     }
  }
  /// <summary>
  /// Top-level pay request message. Its wire order is the token string, then the command byte
  /// bType, then the request union selected by bType.
  /// </summary>
  public class CSPayRelatedReq : tsf4g_csharp_interface, IPackable, IUnpackable
  {
public static readonly uint BASEVERSION = 1U;
public static readonly uint CURRVERSION = 643U;
public static readonly uint LENGTH_szPayToken = 256U;
      /// <summary>
      /// Token stored as a zero-terminated byte array. The constructor gives it 256 bytes, and
      /// unpack may replace it with a shorter array only if the current one is too small.
      /// </summary>
      public byte[] szPayToken;                 /* detail=string */
      /// <summary>
      /// This byte is both a payload field and the selector for stReqInfo, so it must be set to the
      /// intended command before packing.
      /// </summary>
      public byte bType;                        /* Pay_CMD */
      public PayRelatedReqInfo stReqInfo;       /* detail=tagged_union */

      /// <summary>
      /// Allocates the token buffer and the union holder up front, so packing a freshly built
      /// object does not touch a null array or holder.
      /// </summary>
      public CSPayRelatedReq()
      {
          szPayToken = new byte[256];
          stReqInfo = new PayRelatedReqInfo();
      }

     /*
      * TDR API will construct all the fields and components including union.
     */
     public TdrError.ErrorType construct()
     { 
         // Does nothing and reports success. The union members are not constructed here.
         TdrError.ErrorType tdr_return_value = TdrError.ErrorType.TDR_NO_ERROR;

         return tdr_return_value;
     }
     /*
      * TDR API will pack a struct to a byte array.
     */
     public TdrError.ErrorType pack(ref byte[] buffer, int size, 
                                         ref int usedSize, uint cutVer) 
     {
         // Unlike the union overloads, this also rejects a null buffer before wrapping it.
         if (buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
 
         TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
 
         if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
         { 

            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
         }
 
         return iRet;
         
     }
     /*
      * TDR API will pack struct to byte stream.
     */
     public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
     { 
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
     
      // Clamps the version first. The same cutVer is then passed down to the union.
      if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;

      if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

      // The token uses the same 4-byte prefix layout as the union strings. Its slot position is
      // kept so the prefix can be filled in after the characters are written.
      int szLenIndex_szPayToken = destBuf.getUsedSize();
      iRet = destBuf.reserve(TdrSizeInfo.size_of_uint32);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }
      
      int szBeginIndex_szPayToken = destBuf.getUsedSize();
      int szLen_szPayToken = 0;
 
      szLen_szPayToken = TdrTypeUtil.cstrlen(this.szPayToken);
      // The token may hold at most 255 characters, so that the characters plus the terminator fit
      // within 256 bytes.
      if (szLen_szPayToken >= LENGTH_szPayToken)
      {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
      }

      iRet = destBuf.writeCString(this.szPayToken, szLen_szPayToken);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }
      
      iRet = destBuf.writeUInt8((byte)0);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }
     // For example, a 10-character token gives a prefix of 11, and the token field occupies 15
     // bytes in total.
     int data_len_szPayToken = destBuf.getUsedSize() - szBeginIndex_szPayToken;
     iRet = destBuf.writeUInt32((uint)data_len_szPayToken, szLenIndex_szPayToken);
     if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
     {
       return iRet;
     }

      // The command byte is written after the token. A reader must consume the token first before
      // it can learn the selector.
      iRet = destBuf.writeUInt8(this.bType);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }
 
 
     // Widens the byte to the long selector type the union expects. A value with no matching case
     // makes the union write nothing.
     long stReqInfo_selector = (long)this.bType;
     
      
     // The union's encoding follows directly after the command byte, with no length prefix of its
     // own.
     iRet = this.stReqInfo.pack(stReqInfo_selector, ref destBuf, cutVer);
     if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
     {
       return iRet;
     }
      
      return iRet;
      
     }
     
     /*
      * TDR API will unpack a byte array to a struct.
     */
     public TdrError.ErrorType unpack(ref byte[] buffer, int size, 
                                       ref int usedSize, uint cutVer)
     {
         // Rejects a null or empty array, or a size beyond the array, before any reading starts.
         if (buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; 
         TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
 
         TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
 
         usedSize = srcBuf.getUsedSize();
 
         return iRet;
         
     }
     
     
     /*
      * TDR API will unpack struct from byte stream.
      */
     public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
     {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
     
      if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;

      if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;



      // Reads the token length prefix. This must happen before the command byte, matching the
      // order used by pack.
      uint szLen_szPayToken = (uint)0;
      iRet = srcBuf.readUInt32(ref szLen_szPayToken);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
        return iRet;
      }
      if ((int)(szLen_szPayToken) > srcBuf.getLeftSize())
      {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
      }
      
      // The array is reallocated only when the declared length is larger than its current size and
      // still within 256 bytes. Otherwise an over-long length is rejected.
      if ((int)(szLen_szPayToken) > this.szPayToken.GetLength(0))
      {
          if ((int)(szLen_szPayToken) <= LENGTH_szPayToken)
          {
              this.szPayToken = new byte[szLen_szPayToken];
          }
          else
          {
              return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
          }
      }
      // A zero length would leave no room for the terminator that is checked below.
      if (1 > szLen_szPayToken)
      {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
      }
 
      iRet = srcBuf.readCString(ref this.szPayToken, (int)(szLen_szPayToken));
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }
      // The final declared byte must be the terminator. For example, a length of 4 needs "abc\0".
      if (this.szPayToken[(int)szLen_szPayToken-1] != 0)
      {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
      }
      
      // A zero earlier in the token makes cstrlen plus 1 smaller than the declared length, and
      // that case fails as a conflict.
      int realLen_szPayToken = TdrTypeUtil.cstrlen(this.szPayToken) + 1;
      if (szLen_szPayToken != realLen_szPayToken)
      {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
      }
 

      // The command byte is filled from the wire here. It then drives how the union reads the rest
      // of the message.
      iRet = srcBuf.readUInt8(ref this.bType);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }
 
 
     long stReqInfo_selector = (long)this.bType;
     
     // The union reads with the selector just decoded. An unknown command reads nothing and still
     // succeeds.
     iRet = this.stReqInfo.unpack(stReqInfo_selector, ref srcBuf, cutVer);
     if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
     {
       return iRet;
     }
      
      return iRet;
      
     }
  }
  /// <summary>
  /// Exchange response payload. It is four unsigned 32-bit values written in a fixed order, taking
  /// 16 bytes.
  /// </summary>
  public class PayExchgResRespInfo : tsf4g_csharp_interface, IPackable, IUnpackable
  {
public static readonly uint BASEVERSION = 1U;
/// <summary>
/// Both version bounds are 1, so any cutVer is clamped to 1 for this struct.
/// </summary>
public static readonly uint CURRVERSION = 1U;
      public uint dwGem;                        
      public uint dwGold;                       
      public uint dwOil;                        
      public uint dwBlackCrystal;               

     /*
      * TDR API will construct all the fields and components including union.
     */
     public TdrError.ErrorType construct()
     { 
         TdrError.ErrorType tdr_return_value = TdrError.ErrorType.TDR_NO_ERROR;

         return tdr_return_value;
     }
     /*
      * TDR API will pack a struct to a byte array.
     */
     public TdrError.ErrorType pack(ref byte[] buffer, int size, 
                                         ref int usedSize, uint cutVer) 
     {
         if (buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
 
         TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
 
         if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
         { 

            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
         }
 
         return iRet;
         
     }
     /*
      * TDR API will pack struct to byte stream.
     */
     public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
     { 
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
     
      if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;

      if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

      // The fields are written in the order dwGem, dwGold, dwOil, dwBlackCrystal. Unpack reads
      // them in the same order.
      iRet = destBuf.writeUInt32(this.dwGem);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }

      iRet = destBuf.writeUInt32(this.dwGold);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }

      iRet = destBuf.writeUInt32(this.dwOil);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }

      iRet = destBuf.writeUInt32(this.dwBlackCrystal);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }
      
      return iRet;
      
     }
     
     /*
      * TDR API will unpack a byte array to a struct.
     */
     public TdrError.ErrorType unpack(ref byte[] buffer, int size, 
                                       ref int usedSize, uint cutVer)
     {
         if (buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; 
         TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
 
         TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
 
         usedSize = srcBuf.getUsedSize();
 
         return iRet;
         
     }
     
     
     /*
      * TDR API will unpack struct from byte stream.
      */
     public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
     {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
     
      if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;

      if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

      // Each read stops at the first error. Fields read before the failure keep their new values,
      // and later fields keep their old ones.
      iRet = srcBuf.readUInt32(ref this.dwGem);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }

      iRet = srcBuf.readUInt32(ref this.dwGold);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }

      iRet = srcBuf.readUInt32(ref this.dwOil);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }

      iRet = srcBuf.readUInt32(ref this.dwBlackCrystal);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }
      
      return iRet;
      
     }
  }
  /// <summary>
  /// Present response payload. It is a single byte, so its encoded size is always 1 byte.
  /// </summary>
  public class PayPresentRespInfo : tsf4g_csharp_interface, IPackable, IUnpackable
  {
public static readonly uint BASEVERSION = 1U;
public static readonly uint CURRVERSION = 1U;
      public byte bType;                        

     /*
      * TDR API will construct all the fields and components including union.
     */
     public TdrError.ErrorType construct()
     { 
         TdrError.ErrorType tdr_return_value = TdrError.ErrorType.TDR_NO_ERROR;

         return tdr_return_value;
     }
     /*
      * TDR API will pack a struct to a byte array.
     */
     public TdrError.ErrorType pack(ref byte[] buffer, int size, 
                                         ref int usedSize, uint cutVer) 
     {
         if (buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
         TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
 
         TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
 
         if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
         { 

            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
         }
 
         return iRet;
         
     }
     /*
      * TDR API will pack struct to byte stream.
     */
     public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
     { 
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
     
      if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;

      if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

      // Writes the one byte with no prefix or version-dependent fields.
      iRet = destBuf.writeUInt8(this.bType);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }
      
      return iRet;
      
     }
     
     /*
      * TDR API will unpack a byte array to a struct.
     */
     public TdrError.ErrorType unpack(ref byte[] buffer, int size, 
                                       ref int usedSize, uint cutVer)
     {
         if (buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0))) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; 
         TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
 
         TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
 
         usedSize = srcBuf.getUsedSize();
 
         return iRet;
         
     }
     
     
     /*
      * TDR API will unpack struct from byte stream.
      */
     public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
     {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
     
      if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;

      if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

      // Reads the one byte. It fails if the source has no byte left.
      iRet = srcBuf.readUInt8(ref this.bType);
      if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
      {
      return iRet;
      }
      
      return iRet;
      
     }
  }
  /// <summary>
  /// Response-side tagged union. Its four notify members are plain bytes, while the quality-service
  /// response is a full struct selected by the _RESP command value.
  /// </summary>
  public class PayRelatedRespInfo
  {
public static readonly uint BASEVERSION = 1U;
public static readonly uint CURRVERSION = 643U;
      public PayExchgResRespInfo stExchgRes;    /* detail=sel(eCmd) */
      public PayPresentRespInfo stPresent;      /* detail=sel(eCmd) */
      public byte bNotifyGemChange;             /* detail=sel(eCmd) */
      public byte bPayToken;                    /* detail=sel(eCmd) */
      public byte bAccessToken;                 /* detail=sel(eCmd) */
      public byte bPF;                          /* detail=sel(eCmd) */
      public PayChargeInfo stCharge;            /* detail=sel(eCmd) */
      /// <summary>
      /// Struct member used only for the PAY_GET_PLATFORM_QUALITY_SERVICE_INFO_RESP selector. It is
      /// created lazily by select.
      /// </summary>
      public CSGetPlatActivityRsp stQueryQualityRsp;  /* detail=sel(eCmd) */

      /*
       * TDR API will allocate memory for all the fields and components in union.
       */
      public tsf4g_csharp_interface select(long selector)
      {
          // Lazily creates and returns the struct member for the four struct-typed selectors. It
          // returns null for the notify selectors and for unknown ones.
          long tdr_union_selector = selector;
          switch (tdr_union_selector)
          {
              case (long)ePayCmd.PAY_EXCHG:
                  if (stExchgRes == null)
                  {
                      stExchgRes = new global::protocol.PayExchgResRespInfo();
                  }
                  return stExchgRes;
              case (long)ePayCmd.PAY_PRESENT:
                  if (stPresent == null)
                  {
                      stPresent = new global::protocol.PayPresentRespInfo();
                  }
                  return stPresent;
              case (long)ePayCmd.PAY_CHARGE:
                  if (stCharge == null)
                  {
                      stCharge = new global::protocol.PayChargeInfo();
                  }
                  return stCharge;
              // This case makes the quality response a struct payload, so pack and unpack delegate
              // it wholly to that object.
              case (long)ePayCmd.PAY_GET_PLATFORM_QUALITY_SERVICE_INFO_RESP:
                  if (stQueryQualityRsp == null)
                  {
                      stQueryQualityRsp = new global::protocol.CSGetPlatActivityRsp();
                  }
                  return stQueryQualityRsp;
          }
          return null;
      }

      /*
       * TDR API will construct the unsized fields and components in union.
       * if only construct one of the fields in union, please call this interface and give the selector.
       */
     public TdrError.ErrorType construct(long selector)
     { 
          TdrError.ErrorType tdr_return_value = TdrError.ErrorType.TDR_NO_ERROR;
          tsf4g_csharp_interface selectObject = select(selector);
          if (selectObject != null)
          {
              return selectObject.construct();
          }
          // The notify selectors reset their flag byte to zero. Any other selector that select
          // does not handle is left unchanged.
          if (selector == (long)ePayCmd.PAY_NOTIFY_GEM)
          { 
              this.bNotifyGemChange = (byte)0;
          }
          else if (selector == (long)ePayCmd.PAY_NOTIFY_PAYTOKEN)
          { 
              this.bPayToken = (byte)0;
          }
          else if (selector == (long)ePayCmd.PAY_NOTIFY_ACCESSTOKEN)
          { 
              this.bAccessToken = (byte)0;
          }
          else if (selector == (long)ePayCmd.PAY_NOTIFY_PF)
          { 
              this.bPF = (byte)0;
          }
          return tdr_return_value;
     }
     /*
      * TDR API will pack a struct to a byte array.
     */
     public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, 
                                         ref int usedSize, uint cutVer)
     { 
        // Wraps the caller's array, packs the selected member, and only on success hands back the
        // written buffer and byte count.
        if (buffer.GetLength(0) == 0 || (size > buffer.GetLength(0))) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        
        TdrError.ErrorType iRet = this.pack(selector, ref destBuf, cutVer);
        
        if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
        { 
           buffer = destBuf.getBeginPtr();
           usedSize = destBuf.getUsedSize();
        }
        
        return iRet;
     }
     /*
      * TDR API will pack union to byte stream.
      */
     public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
     {
 
        // Uses the same clamp as the request union. For example, a cutVer of 0 or 1000 becomes
        // 643.
        if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
 
        if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

 
 
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // Struct members encode themselves and return directly. The branches below handle only the
        // single-byte members.
        tsf4g_csharp_interface selectObject = select(selector);
        if (selectObject != null)
        {
            return selectObject.pack(ref destBuf, cutVer);
        }
        // Each notify selector writes exactly one unsigned byte from its own field.
        if (selector == (long)ePayCmd.PAY_NOTIFY_GEM)
        { 


 
            iRet = destBuf.writeUInt8(this.bNotifyGemChange);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else if (selector == (long)ePayCmd.PAY_NOTIFY_PAYTOKEN)
        { 


 
            iRet = destBuf.writeUInt8(this.bPayToken);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else if (selector == (long)ePayCmd.PAY_NOTIFY_ACCESSTOKEN)
        { 


 
            iRet = destBuf.writeUInt8(this.bAccessToken);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else if (selector == (long)ePayCmd.PAY_NOTIFY_PF)
        { 


 
            iRet = destBuf.writeUInt8(this.bPF);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        
         
        // An unmatched selector writes nothing and reports success.
        return iRet;
        
     }
     
     /*
      * TDR API will unpack a byte array to a struct.
      */
     public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, 
                                       ref int usedSize, uint cutVer)
     { 
         // usedSize reports the bytes consumed, even when unpacking fails partway.
         if (buffer.GetLength(0) == 0 || (size > buffer.GetLength(0))) return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; 
         TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        
         TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);
        
         usedSize = srcBuf.getUsedSize();
         
         return iRet;
     }
     
     
     /*
      * TDR API will unpack union from byte stream.
      */
     public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
     {
  
        if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
 
        if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

 
 
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // If the selector names a struct member, that object reads itself. Otherwise one of the
        // byte branches below reads it.
        tsf4g_csharp_interface selectObject = select(selector);
        if (selectObject != null)
        {
            return selectObject.unpack(ref srcBuf, cutVer);
        }
        if (selector == (long)ePayCmd.PAY_NOTIFY_GEM)
        { 

 
            // Notify responses are read as a single byte each, matching what pack writes.
            iRet = srcBuf.readUInt8(ref this.bNotifyGemChange);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else if (selector == (long)ePayCmd.PAY_NOTIFY_PAYTOKEN)
        { 

 
            iRet = srcBuf.readUInt8(ref this.bPayToken);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else if (selector == (long)ePayCmd.PAY_NOTIFY_ACCESSTOKEN)
        { 

 
            iRet = srcBuf.readUInt8(ref this.bAccessToken);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        else if (selector == (long)ePayCmd.PAY_NOTIFY_PF)
        { 

 
            iRet = srcBuf.readUInt8(ref this.bPF);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        
        // With no matching selector, nothing is read and TDR_NO_ERROR is returned.
        return iRet;
        
     }
  }
}
