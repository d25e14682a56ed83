/*
 * Frames an armer-scheme request as an operation tag followed by the body that the tag selects.
 * pack writes chOperation with writeInt8 and then passes the same value, widened to long, to
 * CSArmerSchemeDataReq as its selector. unpack reads the tag first and then uses it to decide
 * which body member to fill. The tag therefore has to come before the body in the stream, because
 * the body class keeps no tag of its own. A tag matching no ArmerSchemeOp case still succeeds,
 * leaving only the tag in the output.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    public class CSArmerSchemeReq: tsf4g_csharp_interface, IPackable, IUnpackable
    {
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// 455 equals CSArmerSchemeDataReq's CURRVERSION, so the clamped version passed to the body is
	/// never above what the body accepts.
	/// </summary>
	public static readonly uint CURRVERSION=455;

        /// <summary>
        /// 协议标识号选择标识
        /// </summary>
	public sbyte chOperation;
	
        /// <summary>
        /// 协议标识号选择
        /// </summary>
        public CSArmerSchemeDataReq stArmerSchemeDataReq;

        public CSArmerSchemeReq()
        {
				// The body container is created here, so pack and unpack can call it without a
				// null check.
				stArmerSchemeDataReq = new CSArmerSchemeDataReq();

        }

        public TdrError.ErrorType construct()
        {
                TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
                return ret;


        }

        public TdrError.ErrorType pack( 
               ref byte[] buffer, 
               int size, 
               ref int usedSize,
               uint cutVer   )
        {

             // Null, empty, or a size larger than the array, e.g. 20 for a 16-byte array, is
             // rejected up front.
             if(buffer==null ||buffer.GetLength(0)==0 ||size>buffer.GetLength(0))
             {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
             }
        
             TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
             TdrError.ErrorType result = pack(ref destBuf,cutVer);
             if(result == TdrError.ErrorType.TDR_NO_ERROR)
             {
                    buffer = destBuf.getBeginPtr();
                    usedSize = destBuf.getUsedSize();
             }

             return result;
        }

        public TdrError.ErrorType pack( 
            ref TdrWriteBuf destBuf,uint cutVer )
        {
             TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
             if(cutVer == 0 || CURRVERSION < cutVer)
             {
                 cutVer = CURRVERSION;
             }

             if(BASEVERSION > cutVer)
             {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
             }

                // The tag is written first so that a reader knows which body follows.
                ret = destBuf.writeInt8(chOperation);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;

                }

                // Converting sbyte to long keeps the value and sign, e.g. tag 2 becomes selector 2
                // and -1 stays -1.
                long chOperationarray_selector = chOperation;
                ret = stArmerSchemeDataReq.pack(chOperationarray_selector,ref destBuf,cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;

                }

		    
                    return ret;
        }

        public TdrError.ErrorType unpack( 
             ref byte[] buffer, 
             int size, 
             ref int usedSize,
             uint cutVer)
        {
                if(buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
                {
                    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
                }


                TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
                TdrError.ErrorType result = unpack(ref srcBuf,cutVer);
                // usedSize is reported even on failure, covering the tag and any part of the body
                // already read.
                usedSize = srcBuf.getUsedSize();

                return result;
        }

        public TdrError.ErrorType unpack(
                ref TdrReadBuf srcBuf,
                uint cutVer)
        {
               TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
               if(cutVer == 0 || CURRVERSION < cutVer)
               {
                    cutVer = CURRVERSION;
               }

             if(BASEVERSION > cutVer)
             {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
             }

                ret = srcBuf.readInt8(ref chOperation);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;

                }

                // The selector comes from the byte just read, so a different tag in the stream
                // makes unpack fill a different member.
                long chOperationarray_selector = chOperation;
                ret = stArmerSchemeDataReq.unpack(chOperationarray_selector,ref srcBuf,cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;

                }

		    
                    return ret;
       }
    };
}
