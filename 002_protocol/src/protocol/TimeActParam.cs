/*
 * Holds one of three record types chosen by an outside selector: 2 for CSOneNotice, 3 for
 * TimeActMail and 4 for TimeActPeriodMessage. Every operation goes through select, which creates
 * the chosen member on first use and returns it. Construct, pack or unpack is then forwarded to
 * that member. The selector itself is never written to the buffer, so the unpacking side must be
 * given the same selector that was used for packing.
 */
namespace protocol
{
public class TimeActParam
{
	/// <summary>
	/// Members are created lazily and never cleared, so more than one can be non-null after
	/// different selectors have been used.
	/// </summary>
	public CSOneNotice stTimeActNotice;
	public TimeActMail stTimeActMail;
	public TimeActPeriodMessage stTimeActPeriodMessage;
	public TimeActParam()
	{
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Any selector other than 2, 3 or 4 returns null and creates nothing.
	/// </summary>
	public tsf4g_csharp_interface select(long selector)
	{
		switch(selector)
		{
			case 2:
				if(stTimeActNotice == null)
				{
					stTimeActNotice = new CSOneNotice();
				}
				return stTimeActNotice;
			case 3:
				if(stTimeActMail == null)
				{
					stTimeActMail = new TimeActMail();
				}
				return stTimeActMail;
			case 4:
				if(stTimeActPeriodMessage == null)
				{
					stTimeActPeriodMessage = new TimeActPeriodMessage();
				}
				return stTimeActPeriodMessage;
		}
		return null;
	}
	/// <summary>
	/// An unknown selector is reported as success, with nothing constructed.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface tempObj = select(selector);
		if (tempObj != null){
			return tempObj.construct();
		}
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size); 		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(selector, ref destBuf, cutVer);
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	/// <summary>
	/// On a fresh object, selector 2 packs a newly built notice whose arrays are all zeros. An
	/// unknown selector writes nothing and returns TDR_NO_ERROR.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		if (cutVer == 0 || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface tempObj = select(selector);
		if (tempObj != null){
			return tempObj.pack(ref destBuf, cutVer);
		}
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf (ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(selector, ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	/// <summary>
	/// The chosen member is filled in place. No type marker is read, so bytes packed under another
	/// selector are parsed with this member's layout.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		if (cutVer == 0 || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface tempObj = select(selector);
		if (tempObj != null){
			return tempObj.unpack(ref srcBuf, cutVer);
		}
		return iRet;
	}
}
}
