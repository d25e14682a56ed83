/*
 * Carries one integer scheme id for a selection request and converts it to and from a TDR buffer.
 * The byte[] overloads validate the array and wrap it in a TdrWriteBuf or TdrReadBuf before
 * calling the buffer overloads. Those overloads clamp the version and then move iSchemeId through
 * writeInt32 or readInt32. construct has nothing to set up and just returns success.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    public class CSArmerSchemeSelReq: tsf4g_csharp_interface, IPackable, IUnpackable
    {
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Because CURRVERSION is 1, the 455 passed down by CSArmerSchemeDataReq, or a 0, is clamped to
	/// 1.
	/// </summary>
	public static readonly uint CURRVERSION=1;

        /// <summary>
        /// 方案ID
        /// </summary>
        public int iSchemeId ;

        public CSArmerSchemeSelReq()
        {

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

             // Null, empty, or a size above the array length is refused before a write buffer
             // exists.
             if(buffer==null ||buffer.GetLength(0)==0 ||size>buffer.GetLength(0))
             {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
             }
        
             TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
             TdrError.ErrorType result = pack(ref destBuf,cutVer);
             // buffer and usedSize are changed only when packing succeeds.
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

                // The scheme id is the only field; an error from writeInt32 is returned unchanged.
                ret = destBuf.writeInt32(iSchemeId);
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
                // usedSize is filled in whatever the result.
                usedSize = srcBuf.getUsedSize();

                return result;
        }

        public TdrError.ErrorType unpack(
                ref TdrReadBuf srcBuf,
                uint cutVer)
        {
               TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
               // Same clamp as in pack, so both directions settle on the same version.
               if(cutVer == 0 || CURRVERSION < cutVer)
               {
                    cutVer = CURRVERSION;
               }

             if(BASEVERSION > cutVer)
             {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
             }

                // Only iSchemeId is read; an error from readInt32 is returned as is.
                ret = srcBuf.readInt32(ref iSchemeId);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;

                }

		    
                    return ret;
       }
    };
}
