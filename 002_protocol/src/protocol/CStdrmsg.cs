/*
 * Converts task and skin messages to and from TDR buffers, one field at a time in declaration
 * order. Each message class has a byte-array pack or unpack that checks the buffer, wraps it in a
 * TdrWriteBuf or TdrReadBuf and calls the buffer-based overload. That overload clamps cutVer and
 * writes or reads each field, stopping at the first result other than TDR_NO_ERROR. Response
 * classes write chOp and iRetCode, then pass chOp as a selector to a data holder, which picks the
 * one member that follows and creates it on first use. Skin data nests a counted array of SkinOne
 * records whose last field exists only from version 437.
 */
using System;
using System.Security.Cryptography;
using tsf4g_tdr_csharp;

namespace protocol
{ 
    // 应答包结构，用于七日战令所有的信息更新
    public class CSSevenTaskRes: tsf4g_csharp_interface, IPackable, IUnpackable
    {
       /// <summary>
       /// chOp is written first. After iRetCode it is reused as the selector that chooses which
       /// part of stDataRes is serialized, so the packer and unpacker must agree on its value.
       /// </summary>
       public sbyte chOp;  // 操作    winbuf不用管，应该与对应的req中的chOp相同
       public int iRetCode;  // 错误码，服务端用于返回CSSevenTaskReq中chOp对应操作的结果

       /// <summary>
       /// BASEVERSION and CURRVERSION bound the cutVer accepted by pack and unpack. With both at 1,
       /// any requested version reaches stDataRes as 1.
       /// </summary>
       public static readonly uint BASEVERSION = 1;
       public static readonly uint CURRVERSION = 1;
       /// <summary>
       /// Created here and never replaced by unpack, so unpacking fills this same instance.
       /// </summary>
       public SevenTaskDataRes stDataRes;

       public CSSevenTaskRes()
       {
          stDataRes = new SevenTaskDataRes();
       }

       /// <summary>
       /// Returns TDR_NO_ERROR without resetting any field; values come only from field defaults
       /// and the constructor.
       /// </summary>
       public  tsf4g_tdr_csharp.TdrError.ErrorType construct()
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
           return iRet;
       }

       public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            // Rejects a null or empty array, and a size larger than the array, before anything is
            // written.
            if ( (null == buffer) ||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
            {
               return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf hostBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref hostBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                 // Only on success are buffer and usedSize updated, from the write buffer's start
                 // pointer and its used size. On failure usedSize keeps the caller's value.
                 buffer = hostBuf.getBeginPtr();
                 usedSize = hostBuf.getUsedSize();
            }
            return iRet;
       }


       public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    
           // A cutVer of 0 selects the newest layout, and a request above CURRVERSION is lowered
           // to it. For example, cutVer 5 becomes 1 here.
           if((0 == cutVer)||( CURRVERSION < cutVer ))
            {
                cutVer = CURRVERSION;
            }
            
            // Versions below BASEVERSION are refused after the clamp, before any field is written.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Wire order is chOp as an 8-bit value, iRetCode as a 32-bit value, then the selected
            // data. unpack reads in exactly this order.
            iRet = destBuf.writeInt8((sbyte)chOp);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }


            iRet = destBuf.writeInt32((Int32)iRetCode);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }


            // The sbyte is widened with its sign to the Int64 selector type. stDataRes.pack
            // decides from it what, if anything, follows iRetCode.
            Int64 selector__ = chOp;
            iRet = stDataRes.pack(selector__, ref destBuf, cutVer);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }
            

            return iRet;
        }

       
       public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            if ((null == buffer)  || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
               return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            } 
            tsf4g_tdr_csharp.TdrReadBuf hostBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref hostBuf, cutVer);
            // usedSize is set whether or not unpacking succeeded, so on error it reports how far
            // reading got.
            usedSize = hostBuf.getUsedSize();
            return iRet;
       }

       public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer)||( CURRVERSION < cutVer ))
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // Values are read straight into this object's fields. A failure partway leaves earlier
            // fields updated and later ones unchanged.
            iRet = srcBuf.readInt8(ref chOp);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }


            iRet = srcBuf.readInt32(ref iRetCode);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }


            // Uses the chOp just read, so the data part is decoded according to the incoming
            // operation, not a value held before unpack.
            Int64 selector__ = chOp;
            iRet = stDataRes.unpack(selector__, ref srcBuf, cutVer);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }



            return iRet;
        }
     }

    // 长期专属
    public class OlderTaskDataRes
    {
        /// <summary>
        /// Only one of stAll, stUpdate and iSection is serialized per call, chosen by the selector:
        /// 1 for stAll, 2 for stUpdate, 3 for iSection.
        /// </summary>
        public OlderTaskAllInfo stAll;
        public OlderTaskOne stUpdate;
        public int iSection;

        /// <summary>
        /// With CURRVERSION 1, the cutVer handed on to stAll or stUpdate is always clamped to 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;

        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Maps a selector to a nested object and allocates it on first use, so even packing with
        /// selector 1 or 2 creates a default member. Selector 3 and every other value return null,
        /// because iSection is a plain int handled by the callers.
        /// </summary>
        public tsf4g_csharp_interface select(Int64 selector)
        {
            switch (selector)
            {
            case 1: 
                if (stAll == null)
                {
                    stAll = new OlderTaskAllInfo();
                }
                return stAll;
            case 2: 
                if (stUpdate == null)
                {
                    stUpdate = new OlderTaskOne();
                }
                return stUpdate;
            default:
                return null;
            }
        }

        /// <summary>
        /// For selector 1 or 2, forwards to the member's construct. For 3, zeroes iSection. Any
        /// other selector changes nothing and returns TDR_NO_ERROR.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct(Int64 selector)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface stObj = select(selector);
            if (stObj != null)
            {
                return stObj.construct();
            }
            if (selector == 3)
                this.iSection = 0;
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects an empty array or a size beyond the array length before wrapping it.
            if ((0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf hostBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(selector, ref hostBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // As in the message classes, buffer and usedSize change only when packing
                // succeeded.
                buffer = hostBuf.getBeginPtr();
                usedSize = hostBuf.getUsedSize();
            }
            return iRet;
        }

        /// <summary>
        /// For example, selector 3 with iSection 7 writes a single 32-bit 7. Selector 0 writes
        /// nothing and still returns TDR_NO_ERROR.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // select runs before the selector-3 test and returns null for 3, so a nested object
            // and iSection are never both written.
            tsf4g_csharp_interface stObj = select(selector);
            if (stObj != null)
            {
                return stObj.pack(ref destBuf, cutVer);
            }

            if (selector == 3) {
                iRet = destBuf.writeInt32((Int32)this.iSection);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) { 
                   return iRet; 
                }
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf hostBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(selector, ref hostBuf, cutVer);
            // Set even on failure, giving the bytes consumed up to the error.
            usedSize = hostBuf.getUsedSize();
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // Decoding into stAll or stUpdate fills the existing instance if an earlier select
            // already created one.
            tsf4g_csharp_interface stObj = select(selector);
            if (stObj != null)
            {
                return stObj.unpack(ref srcBuf, cutVer);
            }

            // An unrecognised selector reads nothing and succeeds, leaving the read position
            // unchanged.
            if (selector == 3)  {
                iRet = srcBuf.readInt32(ref this.iSection);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) { 
                   return iRet; 
                }
            }

            return iRet;
        }
    }

    // 请求工作包
    public class CSOlderTaskReq: tsf4g_csharp_interface, IPackable, IUnpackable
    {
       /// <summary>
       /// Fixed layout with no selector: chOp as an 8-bit value followed by iSection as a 32-bit
       /// value.
       /// </summary>
       public sbyte chOp;     // 请求的操作
       public int iSection;   // 段位

       public static readonly uint BASEVERSION = 1;
       public static readonly uint CURRVERSION = 1;

       /// <summary>
       /// Leaves chOp and iSection as they are and reports success.
       /// </summary>
       public  tsf4g_tdr_csharp.TdrError.ErrorType construct()
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
           return iRet;
       }

       public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            // Same buffer checks as the other message classes: null, empty, or size beyond the
            // array length.
            if ( (null == buffer) ||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
            {
               return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf hostBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref hostBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                 buffer = hostBuf.getBeginPtr();
                 usedSize = hostBuf.getUsedSize();
            }
            return iRet;
       }


       public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    
           // Clamps cutVer to CURRVERSION 1 when it is 0 or larger. Nothing in this layout depends
           // on the version.
           if((0 == cutVer)||( CURRVERSION < cutVer ))
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // unpack reads these two values in the same order, so changing the order on one side
            // misaligns the other.
            iRet = destBuf.writeInt8((sbyte)chOp);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }

            iRet = destBuf.writeInt32((Int32)iSection);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }



            return iRet;
        }

       
       public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            if ((null == buffer)  || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
               return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            } 
            tsf4g_tdr_csharp.TdrReadBuf hostBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref hostBuf, cutVer);
            // Reports the bytes consumed even when unpack returned an error.
            usedSize = hostBuf.getUsedSize();
            return iRet;
       }

       public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer)||( CURRVERSION < cutVer ))
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            iRet = srcBuf.readInt8(ref chOp);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }

            // If this read fails, chOp already holds the new value while iSection keeps its old
            // one.
            iRet = srcBuf.readInt32(ref iSection);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }



 
            return iRet;
        }
     }

    // 应答包结构.
    public class CSOlderTaskRes: tsf4g_csharp_interface, IPackable, IUnpackable
    {
       /// <summary>
       /// As in CSSevenTaskRes, chOp doubles as the selector for stDataRes after iRetCode.
       /// </summary>
       public sbyte chOp;  // 操作    winbuf不用管，应该与对应的req中的chOp相同
       public int iRetCode;  // 错误码，服务端用于返回CSOlderTaskReq中chOp对应操作的结果

       public static readonly uint BASEVERSION = 1;
       public static readonly uint CURRVERSION = 1;
       /// <summary>
       /// Created in the constructor. Its nested stAll or stUpdate appear only when a pack or
       /// unpack with chOp 1 or 2 selects them.
       /// </summary>
       public OlderTaskDataRes stDataRes; // 值包

       public CSOlderTaskRes()
       {
          stDataRes = new OlderTaskDataRes();
       }

       /// <summary>
       /// No field is reset here; stDataRes stays as the constructor or a previous unpack left it.
       /// </summary>
       public  tsf4g_tdr_csharp.TdrError.ErrorType construct()
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
           return iRet;
       }

       public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            if ( (null == buffer) ||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
            {
               return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf hostBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref hostBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                 buffer = hostBuf.getBeginPtr();
                 usedSize = hostBuf.getUsedSize();
            }
            return iRet;
       }


       public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    
           if((0 == cutVer)||( CURRVERSION < cutVer ))
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Wire order: chOp, iRetCode, then the part of stDataRes picked by chOp.
            iRet = destBuf.writeInt8((sbyte)chOp);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }


            iRet = destBuf.writeInt32((Int32)iRetCode);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }


            // For example, chOp 3 with stDataRes.iSection 4 writes chOp 3, iRetCode, then 4. chOp
            // 2 packs stUpdate, creating a default one if none was set. chOp 0 ends the message
            // after iRetCode.
            Int64 selector__ = chOp;
            iRet = stDataRes.pack(selector__, ref destBuf, cutVer);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }
            

            return iRet;
        }

       
       public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            if ((null == buffer)  || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
               return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            } 
            tsf4g_tdr_csharp.TdrReadBuf hostBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref hostBuf, cutVer);
            // usedSize is filled regardless of the result, so callers can see partial progress on
            // error.
            usedSize = hostBuf.getUsedSize();
            return iRet;
       }

       public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer)||( CURRVERSION < cutVer ))
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            iRet = srcBuf.readInt8(ref chOp);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }


            iRet = srcBuf.readInt32(ref iRetCode);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }


            Int64 selector__ = chOp;
            // With an incoming chOp of 1 or 2, the nested object is created if absent and then
            // filled. With 3, stDataRes.iSection is overwritten.
            iRet = stDataRes.unpack(selector__, ref srcBuf, cutVer);
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }



            return iRet;
        }
     }

    // the skin for now.
    public class SkinOne: tsf4g_csharp_interface, IPackable, IUnpackable
    {
       /// <summary>
       /// Wire order: iAvatarID, chState, iCommodityID, chPriceType and iPrice as 32-, 8-, 32-, 8-
       /// and 32-bit values. dwExpireTime follows as an unsigned 32-bit value only when cutVer is
       /// at least VERSION_dwExpireTime.
       /// </summary>
       public int iAvatarID;
       public sbyte chState;
       public int iCommodityID;
       public sbyte chPriceType;
       public int iPrice;
       public UInt32 dwExpireTime;

       public static readonly uint BASEVERSION = 1;
       /// <summary>
       /// CURRVERSION equals VERSION_dwExpireTime, so cutVer 0 or anything above 437 is clamped to
       /// 437 and includes dwExpireTime.
       /// </summary>
       public static readonly uint CURRVERSION = 437;
       public static readonly uint VERSION_dwExpireTime = 437;

       /// <summary>
       /// Returns success without clearing any field, including dwExpireTime.
       /// </summary>
       public  TdrError.ErrorType construct()
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
           return iRet;
       }

       public TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            if ( (null == buffer) ||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf hostBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref hostBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                 buffer = hostBuf.getBeginPtr();
                 usedSize = hostBuf.getUsedSize();
            }
            return iRet;
       }


       public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    
           // For example, cutVer 100 stays 100 and will omit dwExpireTime, while cutVer 500
           // becomes 437.
           if((0 == cutVer)||( CURRVERSION < cutVer ))
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32((Int32)iAvatarID);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }

            iRet = destBuf.writeInt8((sbyte)chState);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }

            iRet = destBuf.writeInt32((Int32)iCommodityID);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }

            iRet = destBuf.writeInt8((sbyte)chPriceType);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }

            iRet = destBuf.writeInt32((Int32)iPrice);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }

            // With cutVer 100 only the five leading fields are written; with 437 dwExpireTime is
            // appended. The reader must use the same cutVer or it will consume a different number
            // of bytes.
            if (VERSION_dwExpireTime <= cutVer)
            {
               iRet = destBuf.writeUInt32((UInt32)dwExpireTime);
               if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                  return iRet;
               }
            }


            return iRet;
        }

       
       public TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            if ((null == buffer)  || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            } 
            TdrReadBuf hostBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref hostBuf, cutVer);
            // usedSize is set even when unpack fails, reflecting the bytes read so far.
            usedSize = hostBuf.getUsedSize();
            return iRet;
       }

       public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer)||( CURRVERSION < cutVer ))
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // Fields are read into this object in the same order pack writes them.
            iRet = srcBuf.readInt32(ref iAvatarID);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }

            iRet = srcBuf.readInt8(ref chState);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }

            iRet = srcBuf.readInt32(ref iCommodityID);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }

            iRet = srcBuf.readInt8(ref chPriceType);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }

            iRet = srcBuf.readInt32(ref iPrice);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }

            // When the version predates the field, nothing is read and dwExpireTime is reset to 0
            // rather than keeping an old value.
            if (VERSION_dwExpireTime <= cutVer)
            {
               iRet = srcBuf.readUInt32(ref dwExpireTime);
               if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                  return iRet;
               }
            }
            else
            {
                dwExpireTime = (UInt32)0;
            }


            return iRet;
        }
     }

    // 皮肤商店所有的信息
    public class SkinAllInfo: tsf4g_csharp_interface, IPackable, IUnpackable
    {
       /// <summary>
       /// Count of valid entries in astSkinOnes. It is written before the entries and must lie
       /// between 0 and 30.
       /// </summary>
       public sbyte chSkinCount; 
       public SkinOne[] astSkinOnes;

       public static readonly uint BASEVERSION = 1;
       public static readonly uint CURRVERSION = 437;

       /// <summary>
       /// Preallocates the maximum of 30 entries, so a new object can be packed with any count up
       /// to 30 without setting up the array first.
       /// </summary>
       public SkinAllInfo()
       {
           astSkinOnes = new SkinOne[30];
           for (int i=0; i<30; ++i)
           {
               astSkinOnes[i] = new SkinOne();
           }
       }

       /// <summary>
       /// Does not reset chSkinCount or the array.
       /// </summary>
       public  TdrError.ErrorType construct()
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
           return iRet;
       }

       public TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            if ( (null == buffer) ||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf hostBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref hostBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                 buffer = hostBuf.getBeginPtr();
                 usedSize = hostBuf.getUsedSize();
            }
            return iRet;
       }


       public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    
           // The clamped cutVer is later passed unchanged to every SkinOne, so all entries in one
           // message share a layout.
           if((0 == cutVer)||( CURRVERSION < cutVer ))
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count is written before the range checks below, so if a check fails, the count
            // byte is already in the buffer when the error is returned.
            iRet = destBuf.writeInt8((sbyte)chSkinCount);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }


            // A negative count fails with TDR_ERR_MINUS_REFER_VALUE and a count above 30 with
            // TDR_ERR_REFER_SURPASS_COUNT.
            if ((Int64)chSkinCount < (Int64)0)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if ((Int64)chSkinCount > (Int64)30)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The array can be shorter than 30 because unpack resizes it to the received count.
            // For example, after receiving 3 skins, setting chSkinCount to 5 and packing fails
            // here with TDR_ERR_VAR_ARRAY_CONFLICT.
            if (((Int64)chSkinCount > (Int64)(astSkinOnes.Length)))
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first chSkinCount entries are written; any further array slots are ignored.
            for(int i=0;i<chSkinCount;i++)
            {
                iRet = astSkinOnes[i].pack(ref destBuf, cutVer);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                   return iRet;
                }
            }


            return iRet;
        }

       
       public TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
       {
            if ((null == buffer)  || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            } 
            TdrReadBuf hostBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref hostBuf, cutVer);
            // usedSize reports the bytes consumed whether or not unpack succeeded.
            usedSize = hostBuf.getUsedSize();
            return iRet;
       }

       public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer)||( CURRVERSION < cutVer ))
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            iRet = srcBuf.readInt8(ref chSkinCount);
            
            if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
               return iRet;
            }


            // A negative or too large count is rejected before any entry is read, leaving the
            // existing array untouched.
            if ((Int64)chSkinCount < (Int64)0)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if ((Int64)chSkinCount > (Int64)30)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Replaces the array with exactly chSkinCount fresh entries, dropping the previous
            // ones. A count of 0 yields an empty array.
            astSkinOnes = new SkinOne[chSkinCount];
            for (int i = 0; i < chSkinCount; i++)
            {
                astSkinOnes[i] = new SkinOne();
            }
            // If one entry fails to decode, earlier entries are filled, the remaining ones stay
            // default, and chSkinCount still holds the received count.
            for(int i=0;i<chSkinCount;i++)
            {
                iRet = astSkinOnes[i].unpack(ref srcBuf, cutVer);
                if( TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                   return iRet;
                }
            }



            return iRet;
        }
     }

    /// <summary>
    /// Holds either the full skin list (selector 1) or one updated skin (selector 2). The chosen
    /// object is created on demand, and any other selector serializes nothing. Unlike
    /// OlderTaskDataRes, it has no case that writes a plain field.
    /// </summary>
    public class SkinDataRes
    {
        public SkinAllInfo stAllInfo;
        public SkinOne stUpdate;

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// With CURRVERSION 437, the clamped cutVer passed to nested objects still allows
        /// dwExpireTime. For example, cutVer 0 becomes 437.
        /// </summary>
        public static readonly uint CURRVERSION = 437;

        /// <summary>
        /// Calling this with 1 or 2 allocates the member if it is null, so later calls return the
        /// same instance.
        /// </summary>
        public tsf4g_csharp_interface select(Int64 selector)
        {
            switch (selector)
            {
            case 1: 
                if (stAllInfo == null)
                {
                    stAllInfo = new SkinAllInfo();
                }
                return stAllInfo;
            case 2: 
                if (stUpdate == null)
                {
                    stUpdate = new SkinOne();
                }
                return stUpdate;
            default:
                return null;
            }
        }

        /// <summary>
        /// Forwards to the selected member's construct. Any other selector is a no-op that returns
        /// TDR_NO_ERROR.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct(Int64 selector)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface stObj = select(selector);
            if (stObj != null)
            {
                return stObj.construct();
            }
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Checks only for an empty array or a size beyond the array length before wrapping it.
            if ((0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf hostBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(selector, ref hostBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // buffer and usedSize are updated only after a successful pack.
                buffer = hostBuf.getBeginPtr();
                usedSize = hostBuf.getUsedSize();
            }
            return iRet;
        }

        /// <summary>
        /// For example, selector 1 writes chSkinCount and that many SkinOne records, selector 2
        /// writes one SkinOne, and selector 0 writes nothing but still returns TDR_NO_ERROR.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface stObj = select(selector);
            if (stObj != null)
            {
                return stObj.pack(ref destBuf, cutVer);
            }
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf hostBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(selector, ref hostBuf, cutVer);
            // Set regardless of the result, giving the read position reached.
            usedSize = hostBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Decoding with selector 1 replaces stAllInfo's array with the received entries. With
        /// selector 2, the fields of stUpdate are overwritten in place.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface stObj = select(selector);
            if (stObj != null)
            {
                return stObj.unpack(ref srcBuf, cutVer);
            }
            return iRet;
        }
    }
}
