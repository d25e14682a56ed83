/*
 * Carries a single integer scheme id and converts it to and from a TDR buffer. The byte[]
 * overloads check the array, wrap it in a TdrWriteBuf or TdrReadBuf and call the buffer overloads.
 * Those overloads clamp the version and then move iSchemeId through writeInt32 or readInt32.
 * construct only reports success, since there are no nested members to set up.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    public class CSArmerSchemeRefreshReq: tsf4g_csharp_interface, IPackable, IUnpackable
    {
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// With CURRVERSION at 1, a version handed down by a parent (455 from CSArmerSchemeDataReq) is
	/// clamped to 1 here, and so is 0.
	/// </summary>
	public static readonly uint CURRVERSION=1;

        /// <summary>
        /// 方案ID
        /// </summary>
        public int iSchemeId ;

        public CSArmerSchemeRefreshReq()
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

             // A null or empty array, or a size larger than the array, is refused before a write
             // buffer is created.
             if(buffer==null ||buffer.GetLength(0)==0 ||size>buffer.GetLength(0))
             {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
             }
        
             TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
             TdrError.ErrorType result = pack(ref destBuf,cutVer);
             // buffer and usedSize change only on success; on an error the caller's values are
             // left as they were.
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

                // iSchemeId is the entire payload; an error from the write is returned unchanged.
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
                // usedSize is updated even when unpacking fails.
                usedSize = srcBuf.getUsedSize();

                return result;
        }

        public TdrError.ErrorType unpack(
                ref TdrReadBuf srcBuf,
                uint cutVer)
        {
               TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
               // Same clamp as pack, so pack and unpack agree on the version whatever the caller
               // passes.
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
