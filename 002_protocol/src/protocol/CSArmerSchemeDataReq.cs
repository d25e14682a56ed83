/*
 * Holds one armer-scheme request body out of four kinds and routes construction, packing and
 * unpacking to whichever kind a caller-supplied selector names. select maps an ArmerSchemeOp value
 * to the matching field and creates that field the first time it is asked for. construct, pack and
 * unpack each go through select and then call the chosen object. The selector is not stored in
 * this class; the enclosing message passes it on every call, so the same value has to be used when
 * packing and when unpacking. A selector matching no case makes select return null, and the other
 * methods then return TDR_NO_ERROR without touching the buffer.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    public class  CSArmerSchemeDataReq
    {
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Upper bound for the cut version: pack and unpack replace 0 or any larger value with this one
	/// before passing it on.
	/// </summary>
	public static readonly uint CURRVERSION=455;
        /// <summary>
        /// 查询方案
        /// </summary>
        public CSArmerSchemeQueryReq stArmerSchemeQueryReq;
	
        /// <summary>
        /// 操作方案
        /// </summary>
        public CSArmerSchemeUpdateReq stArmerSchemeUpdateReq;
	
        /// <summary>
        /// 选择方案
        /// </summary>
        public CSArmerSchemeSelReq stArmerSchemeSelReq;
	
        /// <summary>
        /// 刷新
        /// </summary>
        public CSArmerSchemeRefreshReq stArmerShemeRefreshReq;

        /// <summary>
        /// Version number attached to the refresh member; it has the same value as CURRVERSION.
        /// </summary>
        public static readonly uint VERSION_stArmerShemeRefreshReq = 455;
        public CSArmerSchemeDataReq()
        {

        }

        /// <summary>
        /// A field that is still null is allocated before it is returned, so after one call the
        /// chosen member exists and later calls reuse the same object with whatever it already
        /// holds.
        /// </summary>
        public tsf4g_csharp_interface select(long selector)
        {
		    switch(selector)
		    {
		    case (long)ArmerSchemeOp.CS_ARMER_SCHEME_OP_QUERY:
                if(stArmerSchemeQueryReq == null)
                    stArmerSchemeQueryReq = new CSArmerSchemeQueryReq();
                return stArmerSchemeQueryReq;
		    case (long)ArmerSchemeOp.CS_ARMER_SCHEME_OP_UPDATE:
                if(stArmerSchemeUpdateReq == null)
                    stArmerSchemeUpdateReq = new CSArmerSchemeUpdateReq();
                return stArmerSchemeUpdateReq;
		    case (long)ArmerSchemeOp.CS_ARMER_SCHEME_OP_SEL:
                if(stArmerSchemeSelReq == null)
                    stArmerSchemeSelReq = new CSArmerSchemeSelReq();
                return stArmerSchemeSelReq;
		    case (long)ArmerSchemeOp.CS_ARMER_SCHEME_OP_REFRESH:
                if(stArmerShemeRefreshReq == null)
                    stArmerShemeRefreshReq = new CSArmerSchemeRefreshReq();
                return stArmerShemeRefreshReq;
		    default:
		        // Unknown selectors give null rather than an error code; every caller here treats
		        // null as nothing to do.
		        return null;
		    }
        }

        public TdrError.ErrorType construct(long selector)
        {
                TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
                // Selecting also allocates the member, so on a fresh object construct first
                // creates it and then constructs it.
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
             // Rejects an empty array or a size larger than the array, e.g. size 100 against a
             // 64-byte array; a size smaller than the array is accepted.
             if( buffer.GetLength(0)==0 ||size>buffer.GetLength(0))
             {
                  return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
             }

             TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
             TdrError.ErrorType result = pack(selector,ref destBuf,cutVer);
             // buffer and usedSize are written back only when the result equals 0; on any other
             // result both keep the caller's values.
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
             // Version clamp: 0 means current, and anything above 455 is lowered to it, e.g. 0
             // gives 455 and 600 gives 455, while 3 passes through unchanged to the chosen member.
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
                  // The member gets the clamped version and writes at destBuf's current position,
                  // so whatever the caller already wrote stays in front of it.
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
             // Unlike pack, usedSize is set whatever the result, so after a failure it reports how
             // far reading got.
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
                  // The member reads from srcBuf's current position, so the caller must already
                  // have consumed everything that precedes the body.
                  return selObj.unpack(ref srcBuf,cutVer);
             }

	     return ret;
       }
    };
}
