/*
 * Converts a team record to and from a flat binary buffer, writing and reading fields in one fixed
 * order through the TDR write and read buffers. The byte-array overloads of pack and unpack check
 * the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf, and pass it to the buffer overloads.
 * Those write or read two 64-bit IDs, four 32-bit ints, then up to five more ints that depend on
 * the version. Both directions adjust cutVer the same way, so a reader must pass the cutVer the
 * writer used or the field offsets will not line up. Each step returns the first error it meets.
 */
using tsf4g_tdr_csharp;


namespace protocol
{
//
//g      ullTeamID
//g	 ullMasterID
//i	 iRoomType	房间类型：1-普通房；2-练习房	
//i	 iMapID		地图类型
//i	 iHardLevel	难度类型
//i	 iBreathTime	10秒呼吸时间
//v 209
//i	 iCreateTime	组队创建时间，由当前时间转换而来
//v 288
//i	 iLeaveTime	自己把自己离开时间，仅用于记录
//v 215
//i	 iStartMember  发起需要的玩家数（到了玩家会超时),有人的话才发起队内呼吸
//i	 iMatchMember   匹配需要的玩家数（到了玩家会超时)，发起匹配匹配交给服务器
//v 606
//i	 iMatchSubType	生存匹配模式
//
public class TmpTeamInfo : tsf4g_csharp_interface , IPackable , IUnpackable 
{
	public  ulong  	ullTeamID;
	public  ulong  	ullMasterID;
	public  int    	iRoomType;
	public  int    	iMapID;
	public  int    	iHardLevel;
	public  int    	iBreathTime;
	public  int    	iCreateTime;//  sinceVersion = 209
	public  int    	iLeaveTime;//  sinceVersion = 288
	public  int    	iStartMember;//  sinceVersion = 215
	public  int    	iMatchMember;//  sinceVersion = 215
	public  int    	iMatchSubType;//  sinceVersion = 606

	public  static readonly uint BASEVERSION = 1;
	/// <summary>
	/// A cutVer of 0 or above this value is replaced by it, so such a call writes or reads every
	/// optional field.
	/// </summary>
	public  static readonly uint CURRVERSION = 606;
	public  static readonly uint VERSION_iCreateTime = 209;
	public  static readonly uint VERSION_iLeaveTime = 288;
	public  static readonly uint VERSION_iStartMember = 215;
	public  static readonly uint VERSION_iMatchMember = 215;
	public  static readonly uint VERSION_iMatchSubType = 606;
	/// <summary>
	/// Does nothing and reports success, so all fields keep their C# default of zero.
	/// </summary>
	public TdrError.ErrorType construct()
	{
				TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// Rejects a null or empty array, or a size larger than the array; buffer and usedSize are
		// then left as the caller passed them.
		if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		ret = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			// The buffer and byte count are copied back only on success; on failure usedSize keeps
			// the caller's value.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer )
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// Example: cutVer 0 or 700 becomes 606, which writes all eleven fields; cutVer 250 adds
		// iCreateTime, iStartMember and iMatchMember but leaves out iLeaveTime (288) and
		// iMatchSubType (606).
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

	
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeUInt64(ullTeamID);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = destBuf.writeUInt64(ullMasterID);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = destBuf.writeInt32(iRoomType);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = destBuf.writeInt32(iMapID);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = destBuf.writeInt32(iHardLevel);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = destBuf.writeInt32(iBreathTime);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;


		// Fields go out in declaration order, not version order: iLeaveTime (288) comes before
		// iStartMember (215). Each field therefore checks its own version, and a missing field
		// does not end the sequence.
		if (VERSION_iCreateTime <= cutVer)
		{
			ret = destBuf.writeInt32(iCreateTime);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}


		if (VERSION_iLeaveTime <= cutVer)
		{
			ret = destBuf.writeInt32(iLeaveTime);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}


		if (VERSION_iStartMember <= cutVer)
		{
			ret = destBuf.writeInt32(iStartMember);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}


		if (VERSION_iMatchMember <= cutVer)
		{
			ret = destBuf.writeInt32(iMatchMember);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}


		if (VERSION_iMatchSubType <= cutVer)
		{
			ret = destBuf.writeInt32(iMatchSubType);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}



		return ret;
	}



	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (( null == buffer )||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		// usedSize is set even when unpacking fails, so it shows how far reading got.
		usedSize = srcBuf.getUsedSize();
		return ret;
	}


	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		// The same adjustment as in pack, so equal cutVer values on both sides give the same byte
		// layout.
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		ret = srcBuf.readUInt64(ref ullTeamID);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = srcBuf.readUInt64(ref ullMasterID);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = srcBuf.readInt32(ref iRoomType);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = srcBuf.readInt32(ref iMapID);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = srcBuf.readInt32(ref iHardLevel);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = srcBuf.readInt32(ref iBreathTime);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;


		if (VERSION_iCreateTime <= cutVer)
		{
			ret = srcBuf.readInt32(ref iCreateTime);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}
		else
		{ 
			// A field that is absent at this cut version is reset to zero, so no value is left
			// over from an earlier unpack into the same object.
			iCreateTime = 0;
		}


		if (VERSION_iLeaveTime <= cutVer)
		{
			ret = srcBuf.readInt32(ref iLeaveTime);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}
		else
		{ 
			iLeaveTime = 0;
		}


		if (VERSION_iStartMember <= cutVer)
		{
			ret = srcBuf.readInt32(ref iStartMember);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}
		else
		{ 
			iStartMember = 0;
		}


		if (VERSION_iMatchMember <= cutVer)
		{
			ret = srcBuf.readInt32(ref iMatchMember);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}
		else
		{ 
			iMatchMember = 0;
		}


		if (VERSION_iMatchSubType <= cutVer)
		{
			ret = srcBuf.readInt32(ref iMatchSubType);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}
		else
		{ 
			iMatchSubType = 0;
		}



		return ret;
	}


};
	
	
	
}
