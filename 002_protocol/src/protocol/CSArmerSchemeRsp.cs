/*
 * Frames an armer-scheme response as an error code, then an operation tag, then the body that the
 * tag selects. pack writes iEno with writeInt32 and chOperation with writeInt8, and then hands the
 * tag, widened to long, to CSArmerSchemeDataRsp as the selector. unpack reads the same three parts
 * in the same order, so the tag is known before the body is read. Any change to the field order
 * has to be made in both methods at once. A tag outside the ArmerSchemeOp cases still succeeds,
 * and only the error code and tag are written or read.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    public class CSArmerSchemeRsp: tsf4g_csharp_interface, IPackable, IUnpackable
    {
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Equal to CSArmerSchemeDataRsp's CURRVERSION, so the version clamped here is one the body
	/// container also accepts.
	/// </summary>
	public static readonly uint CURRVERSION=455;

        /// <summary>
        /// 错误码
        /// </summary>
        public int iEno ;
	
        /// <summary>
        /// 协议标识号选择标识
        /// </summary>
	public sbyte chOperation;
	
        /// <summary>
        /// 协议标识号选择
        /// </summary>
        public CSArmerSchemeDataRsp stArmerSchemeDataRsp;

        public CSArmerSchemeRsp()
        {
				// The body container is allocated up front so that pack and unpack can call it
				// directly.
				stArmerSchemeDataRsp = new CSArmerSchemeDataRsp();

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

             // Null, empty, or a size exceeding the array length fails before any writing happens.
             if(buffer==null ||buffer.GetLength(0)==0 ||size>buffer.GetLength(0))
             {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
             }
        
             TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
             TdrError.ErrorType result = pack(ref destBuf,cutVer);
             // buffer and usedSize are updated only on success.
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

                // iEno goes first; unpack reads it first as well, and changing the order on only
                // one side would shift the tag and every later field.
                ret = destBuf.writeInt32(iEno);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;

                }

                ret = destBuf.writeInt8(chOperation);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;

                }

                // Widening the sbyte keeps its sign, so tag 3 becomes selector 3 and a negative
                // tag selects nothing.
                long chOperationarray_selector = chOperation;
                ret = stArmerSchemeDataRsp.pack(chOperationarray_selector,ref destBuf,cutVer);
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
                // usedSize is set even after an error and counts whatever was read before it.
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

                ret = srcBuf.readInt32(ref iEno);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;

                }

                // The tag is read before the body so that it can choose the member to fill.
                ret = srcBuf.readInt8(ref chOperation);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;

                }

                long chOperationarray_selector = chOperation;
                // Whichever member the tag names is allocated if needed and filled; the other
                // members keep their previous contents.
                ret = stArmerSchemeDataRsp.unpack(chOperationarray_selector,ref srcBuf,cutVer);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;

                }

		    
                    return ret;
       }
    };
}
