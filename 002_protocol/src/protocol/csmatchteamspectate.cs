/*
 * Defines six message classes for joining and leaving a spectating session: a join request,
 * response and broadcast, and a quit request, response and broadcast. Each class writes its fields
 * to a TdrWriteBuf in declaration order and reads them back from a TdrReadBuf in the same order,
 * so both ends must agree on field order and on cutVer. Each has byte[] overloads that check the
 * buffer arguments and then call the stream overloads. In every pack and unpack, cutVer is first
 * clamped to the class's CURRVERSION, and the first error code returned ends the call. Only the
 * join response carries a counted list and a version-gated field.
 */
using tsf4g_tdr_csharp;
namespace protocol
{
///建立观战链接请求
///@param ullRoomId 房间Id
public class CSMatchOnlookJoinReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
public CSMatchOnlookJoinReq()
{
}

public static readonly uint BASEVERSION = 1;
/// <summary>
/// Because BASEVERSION and CURRVERSION are both 1, every cutVer normalizes to 1. For example, 0
/// becomes 1 and 5 becomes 1, so the too-small check in pack and unpack cannot fail for this class.
/// </summary>
public static readonly uint CURRVERSION = 1;
public ulong ullRoomId;

	public TdrError.ErrorType construct()
	{
	    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	/// <summary>
	/// The buffer must be non-null and non-empty, and size must not exceed its length; otherwise no
	/// bytes are written. Writing is bounded by size, not by the array length.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int  usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

	    TdrWriteBuf  trwb = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType	ret = pack(ref trwb, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			// The caller's buffer reference and usedSize are updated only when packing succeeds;
			// on error both are left as the caller passed them.
			buffer = trwb.getBeginPtr();
			usedSize = trwb.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
	    TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;

		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
		    cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeUInt64(ullRoomId);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		// Reading is bounded by size. usedSize is set from the reader whether or not unpack
		// succeeds, so after a failure it shows how far reading got.
		TdrReadBuf	trb = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType	ret = unpack(ref trb, cutVer);
		usedSize = trb.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
		    cutVer  = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The room id is read as one unsigned 64-bit value, matching the single write in pack.
		ret = srcBuf.readUInt64(ref ullRoomId);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}
}


///建立观战链接应答
///@param iMapId 战场地图Id
///@param iRoomType 房间类型
///@param iTeamId 观战玩家所在阵营
///@param iWinScore 胜利分数
///@param iPlayerCnt 观战玩家带入观战房间的队友数量
///@param astPlayerList 观战房间里参战玩家的信息列表
///@param iMatchSubType *DIFF_VERSION_GE:匹配玩法子类型
public class CSMatchOnlookJoinRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
public CSMatchOnlookJoinRsp()
{
// Ten empty player entries are allocated so a sender can fill them and set iPlayerCnt. Unpack
// later replaces this array with one sized to the received count.
astPlayerList = new CSMatchPlayerData[10];
for (int i=0; i<10; ++i)
{
astPlayerList[i] = new CSMatchPlayerData();
}
}

public static readonly uint BASEVERSION = 1;
public static readonly uint CURRVERSION = 621;
/// <summary>
/// The sub-type field was added at version 621, which equals CURRVERSION. A cutVer of 0 therefore
/// includes it, while any cutVer from 1 to 620 leaves it out.
/// </summary>
public static readonly uint VERSION_iMatchSubType = 621;
public int iMapId;
public int iRoomType;
public int iTeamId;
public int iWinScore;
public int iPlayerCnt;
public CSMatchPlayerData[] astPlayerList;
public int iMatchSubType;

	public TdrError.ErrorType construct()
	{
	    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int  usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

	    TdrWriteBuf  trwb = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType	ret = pack(ref trwb, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = trwb.getBeginPtr();
			usedSize = trwb.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
	    TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;

		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
		    cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Wire order is four signed 32-bit fields (map, room type, team, win score), then the
		// count, then the player entries, then the optional sub-type. unpack reads them in exactly
		// this order.
		ret = destBuf.writeInt32(iMapId);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		ret = destBuf.writeInt32(iRoomType);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		ret = destBuf.writeInt32(iTeamId);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		ret = destBuf.writeInt32(iWinScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		ret = destBuf.writeInt32(iPlayerCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		// The count is written before it is checked. Accepted values run from 0 to 10 inclusive; a
		// negative count and one above 10 each return their own error code.
		if (0 > iPlayerCnt )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (10 < iPlayerCnt )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// After an unpack the array holds only the received count of entries. Raising iPlayerCnt
		// above that length makes packing fail here instead of indexing past the end.
		if (astPlayerList.Length < iPlayerCnt )
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		// Each entry is packed with the already-clamped cutVer, so nested records use the same
		// version cut as this message.
		for (int i=0;i<iPlayerCnt;i++)
		{
			ret = astPlayerList[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

		}

		// With cutVer 621 the sub-type adds four bytes after the player list; with cutVer 620 the
		// message ends after the last player entry.
		if (VERSION_iMatchSubType <= cutVer)
		{

			ret = destBuf.writeInt32(iMatchSubType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

		}

		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf	trb = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType	ret = unpack(ref trb, cutVer);
		usedSize = trb.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
		    cutVer  = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt32(ref iMapId);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref iRoomType);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref iTeamId);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref iWinScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		ret = srcBuf.readInt32(ref iPlayerCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		if (0 > iPlayerCnt )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (10 < iPlayerCnt )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

	    // A fresh array of exactly iPlayerCnt entries is created for each unpack. A count of 0
	    // gives an empty array, and the loop below reads no entries.
	    astPlayerList = new CSMatchPlayerData[iPlayerCnt];
	    for (int i=0; i<iPlayerCnt; ++i )
	    {
	    	astPlayerList[i] = new CSMatchPlayerData();
	    }


		for (int i=0;i<iPlayerCnt;i++)
		{
			ret = astPlayerList[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

		}

		if (VERSION_iMatchSubType <= cutVer)
		{
			ret = srcBuf.readInt32(ref iMatchSubType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
		
			 // An older stream carries no sub-type, so it is cleared to 0 rather than keeping a
			 // value from earlier use of this object.
			 iMatchSubType = 0;
		}

		return ret;
	}
}


///建立观战链接广播
///@param stOnlookerRoleInfo 观战者的角色信息
public class CSMatchOnlookJoinNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{
public CSMatchOnlookJoinNotify()
{
// The nested role record is created here because pack and unpack call it directly without a null
// check.
stOnlookerRoleInfo = new CSMatchPlayerData();
}

public static readonly uint BASEVERSION = 1;
/// <summary>
/// The version cut passed on to the nested record is capped at 618. For example, a caller passing
/// 621 packs this message and its CSMatchPlayerData with cutVer 618.
/// </summary>
public static readonly uint CURRVERSION = 618;
public CSMatchPlayerData stOnlookerRoleInfo;

	public TdrError.ErrorType construct()
	{
	    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int  usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

	    TdrWriteBuf  trwb = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType	ret = pack(ref trwb, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = trwb.getBeginPtr();
			usedSize = trwb.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
	    TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;

		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
		    cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The message body is only the nested record. Its byte length depends entirely on
		// CSMatchPlayerData.pack for the given cutVer.
		ret = stOnlookerRoleInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf	trb = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType	ret = unpack(ref trb, cutVer);
		usedSize = trb.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
		    cutVer  = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = stOnlookerRoleInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}
}


///断开观战链接请求
///@param ullRoomId 房间ID
public class CSMatchOnlookQuitReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
public CSMatchOnlookQuitReq()
{
}

public static readonly uint BASEVERSION = 1;
public static readonly uint CURRVERSION = 1;
/// <summary>
/// The layout is identical to the join request: one unsigned 64-bit room id, version 1 only.
/// </summary>
public ulong ullRoomId;

	public TdrError.ErrorType construct()
	{
	    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int  usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

	    TdrWriteBuf  trwb = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType	ret = pack(ref trwb, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = trwb.getBeginPtr();
			usedSize = trwb.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
	    TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;

		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
		    cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Eight bytes are written; on error nothing else is attempted.
		ret = destBuf.writeUInt64(ullRoomId);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf	trb = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType	ret = unpack(ref trb, cutVer);
		usedSize = trb.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
		    cutVer  = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readUInt64(ref ullRoomId);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}
}


///断开观战链接应答
///@param iReserve 预留
public class CSMatchOnlookQuitRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
public CSMatchOnlookQuitRsp()
{
}

public static readonly uint BASEVERSION = 1;
public static readonly uint CURRVERSION = 1;
/// <summary>
/// The response carries a single signed 32-bit value, packed and unpacked with no range check.
/// </summary>
public int iReserve;

	public TdrError.ErrorType construct()
	{
	    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int  usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

	    TdrWriteBuf  trwb = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType	ret = pack(ref trwb, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = trwb.getBeginPtr();
			usedSize = trwb.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
	    TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;

		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
		    cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeInt32(iReserve);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf	trb = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType	ret = unpack(ref trb, cutVer);
		usedSize = trb.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
		    cutVer  = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// A missing or short stream surfaces here as the error returned by readInt32.
		ret = srcBuf.readInt32(ref iReserve);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}
}


///断开观战链接广播
///@param ullOnlookRoleId 观战者的roleId
public class CSMatchOnlookQuitNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{
public CSMatchOnlookQuitNotify()
{
}

public static readonly uint BASEVERSION = 1;
public static readonly uint CURRVERSION = 1;
/// <summary>
/// The id of the spectator who left, carried as one unsigned 64-bit value.
/// </summary>
public ulong ullOnlookRoleId;

	public TdrError.ErrorType construct()
	{
	    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int  usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

	    TdrWriteBuf  trwb = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType	ret = pack(ref trwb, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = trwb.getBeginPtr();
			usedSize = trwb.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
	    TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;

		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
		    cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeUInt64(ullOnlookRoleId);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf	trb = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType	ret = unpack(ref trb, cutVer);
		usedSize = trb.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
		    cutVer  = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The value is read into the field only through the reader; a failed read returns that
		// reader's error code unchanged.
		ret = srcBuf.readUInt64(ref ullOnlookRoleId);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}
}


}
