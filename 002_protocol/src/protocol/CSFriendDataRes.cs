/*
 * Holds the body of a friend response as a union keyed by a selector. The caller passes in a
 * selector, and only the matching member is constructed, packed or unpacked. select maps selectors
 * 3, 4, 7 to 18 and 20 to 22 to member objects, creating each one on first use and reusing it
 * afterwards. Selector 19 is handled directly as a UInt64 field. construct, pack and unpack each
 * switch on the selector and call the chosen member's method with the adjusted version, and any
 * selector not listed gives an empty body. The class does not store its selector, so an enclosing
 * message must write it and supply it again when reading.
 */
using System;
using tsf4g_tdr_csharp;


namespace protocol 
{
/// <summary>
/// This class does not implement tsf4g_csharp_interface itself, because each of its methods needs
/// the selector as an extra argument.
/// </summary>
public class CSFriendDataRes
{
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// CURRVERSION equals that of CSFriendRes, so a version that CSFriendRes has already adjusted
	/// passes through here unchanged.
	/// </summary>
	public static readonly uint CURRVERSION = 674;
	/// <summary>
	/// Each branch member starts as null and is created by select the first time its selector is
	/// used, so members exist only for branches that have been touched.
	/// </summary>
	public CSGiveFriendVigorRes stGiveFriendVigorRes = null;
	public CSSetRefuseVigorStatusRes stSetRefuseVigorStatusRes = null;
	public FriendDetailRes stFriendDetailRes = null;
	public FriendAddRes stFriendAddRes = null;
	public FriendDelRes stFriendDelRes = null;
	public CSGetFriendInfoListRsp stGetFriendInfoListRsp = null;
	public FriendNewBaseInfo stFriendInfoNotify = null;
	public static readonly uint VERSION_stFriRecommendResData = 52;
	public CSFriRecommendResData stFriRecommendResData = null;
	public static readonly uint VERSION_stFriendChlgTopAwardResData = 60;
	public CSFriendChlgTopAwardResData stFriendChlgTopAwardResData = null;
	public static readonly uint VERSION_stFriendIdListNotifyData = 164;
	public CSFriendIdListNotifyData stFriendIdListNotifyData = null;
	public static readonly uint VERSION_stFriendGetInfoByIdResData = 164;
	public CSFriendGetInfoByIdResData stFriendGetInfoByIdResData = null;
	public static readonly uint VERSION_stFriendMultPveTopAwardResData = 188;
	public CSFriendMultPveTopAwardResData stFriendMultPveTopAwardResData = null;
	public static readonly uint VERSION_stOffFriReportRes = 365;
	public CSOffFriInviteReportResData stOffFriReportRes = null;
	public CSBlackListItem stAddBlackListRoleInfo = null;
	/// <summary>
	/// Branch 19 is a plain value rather than an object, so select has no case for it. construct,
	/// pack and unpack each handle it in their own case 19.
	/// </summary>
	public UInt64 ullRemoveBlacklistRoleId;
	public CSUpdateBlackList stUpdateBlackList = null;
	public CSFriRefreshStatusRsp stRefreshFriLstStatusRsp = null;
	public CSBatchGiveFriendVigorRsp stBatchGiveFriendVigorRsp = null;
	public CSFriendDataRes()
	{
	}
	/// <summary>
	/// Returns the member for a selector, creating it with its default constructor if it is still
	/// null, so later calls get the same instance with any data unpacked into it. For example,
	/// select(8) on a new object creates stFriendAddRes, and a second select(8) returns that same
	/// object.
	/// </summary>
	public tsf4g_csharp_interface select(long selector)
	{
		switch( (long)selector )
		{
			case 3:
			{
				if (stGiveFriendVigorRes==null)
				{
					stGiveFriendVigorRes = new CSGiveFriendVigorRes();
				}
				return stGiveFriendVigorRes;
			}
			case 4:
			{
				if (stSetRefuseVigorStatusRes==null)
				{
					stSetRefuseVigorStatusRes = new CSSetRefuseVigorStatusRes();
				}
				return stSetRefuseVigorStatusRes;
			}
			case 7:
			{
				if (stFriendDetailRes==null)
				{
					stFriendDetailRes = new FriendDetailRes();
				}
				return stFriendDetailRes;
			}
			case 8:
			{
				if (stFriendAddRes==null)
				{
					stFriendAddRes = new FriendAddRes();
				}
				return stFriendAddRes;
			}
			case 9:
			{
				if (stFriendDelRes==null)
				{
					stFriendDelRes = new FriendDelRes();
				}
				return stFriendDelRes;
			}
			case 10:
			{
				if (stGetFriendInfoListRsp==null)
				{
					stGetFriendInfoListRsp = new CSGetFriendInfoListRsp();
				}
				return stGetFriendInfoListRsp;
			}
			case 11:
			{
				if (stFriendInfoNotify==null)
				{
					stFriendInfoNotify = new FriendNewBaseInfo();
				}
				return stFriendInfoNotify;
			}
			case 12:
			{
				if (stFriRecommendResData==null)
				{
					stFriRecommendResData = new CSFriRecommendResData();
				}
				return stFriRecommendResData;
			}
			case 13:
			{
				if (stFriendChlgTopAwardResData==null)
				{
					stFriendChlgTopAwardResData = new CSFriendChlgTopAwardResData();
				}
				return stFriendChlgTopAwardResData;
			}
			case 14:
			{
				if (stFriendIdListNotifyData==null)
				{
					stFriendIdListNotifyData = new CSFriendIdListNotifyData();
				}
				return stFriendIdListNotifyData;
			}
			case 15:
			{
				if (stFriendGetInfoByIdResData==null)
				{
					stFriendGetInfoByIdResData = new CSFriendGetInfoByIdResData();
				}
				return stFriendGetInfoByIdResData;
			}
			case 16:
			{
				if (stFriendMultPveTopAwardResData==null)
				{
					stFriendMultPveTopAwardResData = new CSFriendMultPveTopAwardResData();
				}
				return stFriendMultPveTopAwardResData;
			}
			case 17:
			{
				if (stOffFriReportRes==null)
				{
					stOffFriReportRes = new CSOffFriInviteReportResData();
				}
				return stOffFriReportRes;
			}
			case 18:
			{
				if (stAddBlackListRoleInfo==null)
				{
					stAddBlackListRoleInfo = new CSBlackListItem();
				}
				return stAddBlackListRoleInfo;
			}
			case 20:
			{
				if (stUpdateBlackList==null)
				{
					stUpdateBlackList = new CSUpdateBlackList();
				}
				return stUpdateBlackList;
			}
			case 21:
			{
				if (stRefreshFriLstStatusRsp==null)
				{
					stRefreshFriLstStatusRsp = new CSFriRefreshStatusRsp();
				}
				return stRefreshFriLstStatusRsp;
			}
			case 22:
			{
				if (stBatchGiveFriendVigorRsp==null)
				{
					stBatchGiveFriendVigorRsp = new CSBatchGiveFriendVigorRsp();
				}
				return stBatchGiveFriendVigorRsp;
			}
		}
		// Selector 19 and any selector without a case get null here.
		return null;
	}
	/// <summary>
	/// Resets one branch. An object branch calls its member's construct after select has made sure
	/// the member exists, and branch 19 just zeroes its UInt64. A selector with no case returns
	/// TDR_NO_ERROR and changes nothing.
	/// </summary>
	public TdrError.ErrorType construct(long selector)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		switch(selector)
		{
			case 3:
			{
				// Because construct goes through select, it also creates the member when that
				// member was still null.
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 4:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 7:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 8:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 9:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 10:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 11:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 12:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 13:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 14:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 15:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 16:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 17:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 18:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 19:
			{
				// Zeroing the value is all the construction branch 19 needs, since it has no
				// object.
				ullRemoveBlacklistRoleId = 0;
				break;
			}
			case 20:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 21:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
			case 22:
			{
				tsf4g_csharp_interface  selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.construct();
				}
				break;
			}
		}
		return ret;
	}
	/// <summary>
	/// Wraps the byte array for the buffer overload. Only on success does it return the buffer's
	/// start and the number of bytes used. The array must be non-empty and size must not exceed its
	/// length.
	/// </summary>
	public TdrError.ErrorType pack(long selector,ref byte[] buffer,int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(selector, ref destBuf, cutVer);
		if (ret == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;
	}

	public TdrError.ErrorType pack(long selector,ref TdrWriteBuf destBuf, uint cutVer)
	{
		// As in the other messages, a cutVer of 0 or one above 674 is replaced by CURRVERSION, and
		// each member receives that adjusted value.
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
			return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// Only the selected branch is written, and no branch marker is added here. In CSFriendRes
		// the reader learns the selector from the chOperation byte written just before this body.
		switch(selector)
		{
			case 3:
			{
				// If the member is still null, select creates a default one, so packing a branch
				// that was never set writes that new object's contents instead of failing.
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 4:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 7:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 8:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 9:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 10:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 11:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 12:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 13:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 14:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 15:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 16:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 17:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 18:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 19:
			{
				// Branch 19 writes just the 64-bit value, with no length or sub-object around it.
				ret = destBuf.writeUInt64( (UInt64)ullRemoveBlacklistRoleId );
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				break;
			}
			case 20:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 21:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
			case 22:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{

					return selectObj.pack(ref destBuf, cutVer);
				}
				break;
			}
		}
		// Selectors with no case, such as 1, 2, 5, 6 or any negative value, end here with
		// TDR_NO_ERROR and nothing written.
		return ret;
	}

	/// <summary>
	/// usedSize is taken from the read buffer whether or not the branch unpack succeeded.
	/// </summary>
	public TdrError.ErrorType unpack(long selector, ref byte[] buffer,int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret= unpack(selector, ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
	{
		if(cutVer == 0 ||  CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// The selector must be the same one used when packing, because this body carries no branch
		// marker of its own. With a different selector, the bytes would be decoded as another
		// member's layout.
		switch(selector)
		{
			case 3:
			{
				// The data goes into the member instance that select returns, and that same
				// instance is reused each time this branch is unpacked.
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 4:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 7:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 8:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 9:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 10:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 11:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 12:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 13:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 14:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 15:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 16:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 17:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 18:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 19:
			{
				// Branch 19 reads one UInt64 straight into ullRemoveBlacklistRoleId.
				ret = srcBuf.readUInt64(ref ullRemoveBlacklistRoleId);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				break;
			}
			case 20:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 21:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
			case 22:
			{
				tsf4g_csharp_interface selectObj = select(selector);
				if (selectObj != null)
				{
					return selectObj.unpack(ref srcBuf, cutVer);
				}
				break;
			}
		}
		// As in pack, a selector with no case reads nothing and reports success, so the read
		// position does not move.
		return ret;
	}
}
}
