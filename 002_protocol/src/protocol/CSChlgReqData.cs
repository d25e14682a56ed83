/*
 * Acts as a tagged union over three request types, chosen by a selector the caller supplies to
 * every call. select maps the selector to a member and creates it on first request, and construct,
 * pack and unpack all route through it. The selector itself is never written to or read from the
 * buffer here. The caller must therefore carry it alongside the encoded bytes and pass the same
 * value when decoding.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
/// <summary>
/// Does not list the TDR interfaces the member types implement; each of its entry points takes an
/// extra selector argument.
/// </summary>
public class CSChlgReqData {
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 681;
	/// <summary>
	/// Only members that select has been asked for are non-null; the others stay null.
	/// </summary>
	public CSChlgStartGameReq stChlgStartGameReq;
	public CSChlgReportReq stChlgReportReq;
	public CSChlgEndReq stChlgEndReq;
   
	/// <summary>
	/// Selectors 2 and 10 (ChlgOp_Start and ChlgOp_Start2) map to the start, 4 to the report and 5
	/// to the end. Any other value gives null.
	/// A member is created lazily on first use and reused after that.
	/// </summary>
	public tsf4g_csharp_interface select(long selector)
	{
		switch (selector) {
		case 2:
		case 10:
			if (stChlgStartGameReq == null) {
				stChlgStartGameReq = new CSChlgStartGameReq();
            
			}
			return stChlgStartGameReq;
		case 4:
			if (stChlgReportReq == null) {
				stChlgReportReq = new CSChlgReportReq();
            
			}
			return stChlgReportReq;
		case 5:
			if (stChlgEndReq == null) {
				stChlgEndReq = new CSChlgEndReq();
            
			}
			return stChlgEndReq;
		}
		return null; 
	}
public CSChlgReqData()
{
}
	/// <summary>
	/// An unknown selector builds nothing and still returns TDR_NO_ERROR.
	/// </summary>
	public TdrError.ErrorType construct(long selector) 	{ 
		TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface unionCurr;
		unionCurr=select(selector);
		if (unionCurr!=null) {
			return unionCurr.construct();
		}

		return tdr_error; 
	}
	public TdrError.ErrorType pack(long selector,ref byte[] buffer, int size, ref int usedSize, uint cutVer)	{ 
		if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
         	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
		TdrWriteBuf destBuf=new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType ret = pack(selector,ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == ret) {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return ret;
	}
		public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer) {
        
        // The version is clamped and checked before select runs, so a rejected version never
        // creates a member. The chosen member then clamps cutVer again against its own
        // CURRVERSION.
        if (cutVer==0 || cutVer > CURRVERSION) {
            cutVer = CURRVERSION;
        }
        if (cutVer < BASEVERSION) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType tdr_error=TdrError.ErrorType.TDR_NO_ERROR;
        
		tsf4g_csharp_interface unionCurr;
		unionCurr=select(selector);
		// An unknown selector writes no bytes and still reports success.
		if (unionCurr!=null) {
			return unionCurr.pack(ref destBuf,  cutVer);
		}

        return tdr_error;
    }
	public TdrError.ErrorType unpack(long selector,ref byte[] buffer, int size, ref int usedSize, uint cutVer) {   
		if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
         	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf=new TdrReadBuf(ref buffer,size);
        TdrError.ErrorType ret=unpack(selector,ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return ret;
	}
    public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)	{
        if (cutVer==0 || cutVer > CURRVERSION) {
            cutVer = CURRVERSION;
        }
        if (cutVer < BASEVERSION) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType tdr_error=TdrError.ErrorType.TDR_NO_ERROR;
        
		tsf4g_csharp_interface unionCurr;
		unionCurr=select(selector);
		if (unionCurr!=null) {
			// Decoding goes into the same member instance on every call with the same selector.
			return unionCurr.unpack(ref srcBuf,  cutVer);
		}
        return tdr_error;
   }
};

}
