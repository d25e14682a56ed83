/*
 * Carries one integer scheme id for a selection response and converts it to and from a TDR buffer.
 * The byte[] overloads check the array and wrap it in a TdrWriteBuf or TdrReadBuf before calling
 * the buffer overloads. Those overloads clamp the version and then move iSchemeId through
 * writeInt32 or readInt32. construct does no work beyond returning success.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    public class CSArmerSchemeSelRsp: tsf4g_csharp_interface, IPackable, IUnpackable
    {
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// CURRVERSION is 1, so 0, or the 455 forwarded by CSArmerSchemeDataRsp, is clamped to 1.
	/// </summary>
	public static readonly uint CURRVERSION=1;

        /// <summary>
        /// 方案ID
        /// </summary>
        public int iSchemeId ;

        public CSArmerSchemeSelRsp()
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

             // A null or empty array, or a size larger than it, fails before any write buffer is
             // made.
             if(buffer==null ||buffer.GetLength(0)==0 ||size>buffer.GetLength(0))
             {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
             }
        
             TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
             TdrError.ErrorType result = pack(ref destBuf,cutVer);
             // buffer and usedSize change only on a successful pack.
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

                // iSchemeId makes up the whole payload; a write error is returned unchanged.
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
                // usedSize is set even when unpacking fails.
                usedSize = srcBuf.getUsedSize();

                return result;
        }

        public TdrError.ErrorType unpack(
                ref TdrReadBuf srcBuf,
                uint cutVer)
        {
               TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
               // Matches pack's clamp so both directions agree on the version.
               if(cutVer == 0 || CURRVERSION < cutVer)
               {
                    cutVer = CURRVERSION;
               }

             if(BASEVERSION > cutVer)
             {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
             }

                // iSchemeId is the only field read; an error from readInt32 is passed straight
                // back.
                ret = srcBuf.readInt32(ref iSchemeId);
                if(ret != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;

                }

		    
                    return ret;
       }
    };
}
