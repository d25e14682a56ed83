/*
 * Holds one armer-scheme response body out of four kinds and routes construction, packing and
 * unpacking to the kind that a selector passed in by the caller names. select maps an
 * ArmerSchemeOp value to the matching field and allocates that field on first request. construct,
 * pack and unpack all call select and then forward to the object it returns. No selector is kept
 * here; the surrounding response passes its operation tag on each call, so packing and unpacking
 * must use the same value. For a selector matching none of the cases, select returns null and the
 * other methods return TDR_NO_ERROR without reading or writing anything.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    public class  CSArmerSchemeDataRsp
    {
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Cap on the cut version: pack and unpack turn 0 or any larger value into this one before
	/// forwarding it.
	/// </summary>
	public static readonly uint CURRVERSION=455;
        /// <summary>
        /// 查询方案
        /// </summary>
        public CSArmerSchemeQueryRsp stArmerSchemeQueryRsp;
	
        /// <summary>
        /// 操作方案
        /// </summary>
        public CSArmerSchemeUpdateRsp stArmerSchemeUpdateRsp;
	
        /// <summary>
        /// 选择方案
        /// </summary>
        public CSArmerSchemeSelRsp stArmerSchemeSelRsp;
	
        /// <summary>
        /// 刷新
        /// </summary>
        public CSArmerSchemeRefreshRsp stArmerSchemeRefreshRsp;

        /// <summary>
        /// Version number tied to the refresh member; its value matches CURRVERSION.
        /// </summary>
        public static readonly uint VERSION_stArmerSchemeRefreshRsp = 455;
        public CSArmerSchemeDataRsp()
        {

        }

        /// <summary>
        /// Each case creates its field when it is still null, so a repeated call hands back the
        /// same object, including any data an earlier unpack left in it.
        /// </summary>
        public tsf4g_csharp_interface select(long selector)
        {
		    switch(selector)
		    {
		    case (long)ArmerSchemeOp.CS_ARMER_SCHEME_OP_QUERY:
                if(stArmerSchemeQueryRsp == null)
                    stArmerSchemeQueryRsp = new CSArmerSchemeQueryRsp();
                return stArmerSchemeQueryRsp;
		    case (long)ArmerSchemeOp.CS_ARMER_SCHEME_OP_UPDATE:
                if(stArmerSchemeUpdateRsp == null)
                    stArmerSchemeUpdateRsp = new CSArmerSchemeUpdateRsp();
                return stArmerSchemeUpdateRsp;
		    case (long)ArmerSchemeOp.CS_ARMER_SCHEME_OP_SEL:
                if(stArmerSchemeSelRsp == null)
                    stArmerSchemeSelRsp = new CSArmerSchemeSelRsp();
                return stArmerSchemeSelRsp;
		    case (long)ArmerSchemeOp.CS_ARMER_SCHEME_OP_REFRESH:
                if(stArmerSchemeRefreshRsp == null)
                    stArmerSchemeRefreshRsp = new CSArmerSchemeRefreshRsp();
                return stArmerSchemeRefreshRsp;
		    default:
		        // An unmatched selector returns null instead of reporting an error; the callers
		        // below treat null as nothing to do.
		        return null;
		    }
        }

        public TdrError.ErrorType construct(long selector)
        {
                TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
                // Because select allocates, calling construct on a new object first creates the
                // member and then constructs it.
                tsf4g_csharp_interface selObj = select(selector);
                if(selObj != null)
                {
                    return selObj.construct();
                }
                return ret;


        }

        public TdrError.ErrorType pack(
             long  selector, 
             ref byte[] buffer, 
             int size, 
             ref int usedSize,
             uint cutVer)
        {
             // An empty array, or a size above the array length such as 80 for a 32-byte array, is
             // refused before any buffer object is built.
             if( buffer.GetLength(0)==0 ||size>buffer.GetLength(0))
             {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
             }

             TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
             TdrError.ErrorType result = pack(selector,ref destBuf,cutVer);
             // Only a result equal to 0 updates buffer and usedSize; any other result leaves both
             // as the caller passed them.
             if(result == 0)
             {
                  buffer = destBuf.getBeginPtr();
                  usedSize = destBuf.getUsedSize();
             }

             return result;
        }

        public TdrError.ErrorType pack(
            long selector,
            ref TdrWriteBuf destBuf,uint cutVer)
        {
             // 0 stands for the current version and larger values are lowered to it: 0 and 900
             // both become 455, while 10 is forwarded as 10.
             if(cutVer == 0 || CURRVERSION < cutVer)
             {
                 cutVer = CURRVERSION;
             }

             if(BASEVERSION > cutVer)
             {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
             }

             TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
             tsf4g_csharp_interface selObj = select(selector);
             if(selObj != null)
             {
                  // The member appends at destBuf's current position with the clamped version,
                  // after whatever the caller has already written.
                  return selObj.pack(ref destBuf,cutVer);
             }
             return ret;
        }

        public TdrError.ErrorType unpack(
             long selector, 
             ref byte[] buffer, 
             int size, 
             ref int usedSize,
             uint cutVer)
        {
             if(buffer.GetLength(0)==0 ||size>buffer.GetLength(0))
             {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
             }

             TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
             TdrError.ErrorType result = unpack(selector,ref srcBuf,cutVer);
             // usedSize is assigned even when unpacking fails, showing how many bytes were
             // consumed before the error.
             usedSize = srcBuf.getUsedSize();
             return result;
        }

        public TdrError.ErrorType unpack(
                long selector, 
                ref TdrReadBuf srcBuf,
                uint cutVer)
        {
             if(cutVer == 0 || CURRVERSION < cutVer)
             {
                 cutVer = CURRVERSION;
             }

             if(BASEVERSION > cutVer)
             {
                 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
             }

             TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
             tsf4g_csharp_interface selObj = select(selector);
             if(selObj != null)
             {
                  // Reading starts at srcBuf's current position, so the caller must already have
                  // read everything that precedes the body.
                  return selObj.unpack(ref srcBuf,cutVer);
             }

	     return ret;
       }
    };
}
