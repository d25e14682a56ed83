/*
 * Decodes avatar configuration records from a TDR read buffer, with each class reading its fields
 * in declared order, so that order is the wire layout. ResAvatarType sits on top: it reads its own
 * integers and passes the same reader to AvatarDesc for seven strings and to three CharactorAvatar
 * entries, each of which loads eight AvatarResDeail blocks. Every nested read therefore continues
 * where the previous one stopped. ResAvatarMapTable is a flat record of an id, a count and ten
 * ids. Each load returns the first non-success code, and fields read before the failure stay
 * overwritten.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct{
public class AvatarDesc : tsf4g_csharp_interface
{
	public string  szName;
	public string  szDesc;
	public string  szHeadIconPath;
	public string  szCardIconPath;
	public string  szCardIconPath2;
	public string  szCardIconPath3;
	public string  szEqiupSound;

	public static readonly uint  BASEVERSION = 1;
	public static readonly uint  CURRVERSION = 1;
	/// <summary>
	/// Limits passed to readFKString, one per string field: the description gets 256 and each other
	/// string gets 128.
	/// </summary>
	public static readonly uint  LENGTH_szName                          = 128;
	public static readonly uint  LENGTH_szDesc                          = 256;
	public static readonly uint  LENGTH_szHeadIconPath                  = 128;
	public static readonly uint  LENGTH_szCardIconPath                  = 128;
	public static readonly uint  LENGTH_szCardIconPath2                 = 128;
	public static readonly uint  LENGTH_szCardIconPath3                 = 128;
	public static readonly uint  LENGTH_szEqiupSound                    = 128;

	/// <summary>
	/// Sets no fields and reports success, so an instance keeps whatever values it already holds.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Entry point for a raw byte array. A null or empty array, or a size larger than the array, is
	/// rejected before any read and leaves usedSize untouched. Otherwise usedSize is taken from the
	/// reader after the nested load returns, whether that load succeeded or failed.
	/// </summary>
	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer ||  0 == buffer.GetLength( 0) || size > buffer.GetLength( 0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = load(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
	{
		// Each load shown in these files makes this call first, so a struct sets up the reader the
		// same way whether it is read from a byte array or from a parent's buffer.
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Clamps the requested version, for example 0 or 5 becomes CURRVERSION (1). The clamped
		// value is what nested loads receive.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION>cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// The seven strings are read back to back, and each readFKString call gets its field's
		// LENGTH_ constant cast to int, for example 128 here.
		int iName = (int)LENGTH_szName;
		iRet = srcBuf.readFKString(ref szName, iName);
		// Returns on the first failed string, so the strings after it keep their previous values.
		if(iRet != 0)
		{
			return iRet;
		}
		int iDesc = (int)LENGTH_szDesc;
		iRet = srcBuf.readFKString(ref szDesc, iDesc);
		if(iRet != 0)
		{
			return iRet;
		}
		int iHeadIconPath = (int)LENGTH_szHeadIconPath;
		iRet = srcBuf.readFKString(ref szHeadIconPath, iHeadIconPath);
		if(iRet != 0)
		{
			return iRet;
		}
		int iCardIconPath = (int)LENGTH_szCardIconPath;
		iRet = srcBuf.readFKString(ref szCardIconPath, iCardIconPath);
		if(iRet != 0)
		{
			return iRet;
		}
		int iCardIcon2Path = (int)LENGTH_szCardIconPath2;
		iRet = srcBuf.readFKString(ref szCardIconPath2, iCardIcon2Path);
		if(iRet != 0)
		{
			return iRet;
		}
		int iCardIcon3Path = (int)LENGTH_szCardIconPath3;
		iRet = srcBuf.readFKString(ref szCardIconPath3, iCardIcon3Path);
		if(iRet != 0)
		{
			return iRet;
		}
		int iEquipSound = (int)LENGTH_szEqiupSound;
		iRet = srcBuf.readFKString(ref szEqiupSound, iEquipSound);
		if(iRet != 0)
		{
			return iRet;
		}
		
		return iRet;
	}


};

/// <summary>
/// Holds eight AvatarResDeail blocks that are loaded consecutively in field order. The constructor
/// creates all eight, so load can call into each without allocating.
/// </summary>
public class CharactorAvatar : tsf4g_csharp_interface
{
	public AvatarResDeail  stFPAvataraDetail;
	public AvatarResDeail  stTPFLansquenetAvataraDetail;
	public AvatarResDeail  stFPFreeModeAvataraDetail;
	public AvatarResDeail  stTPFAvataraDetail;
	public AvatarResDeail  stTPFFreeModeAvataraDetail;
	public AvatarResDeail  stTPEAvataraDetail;
	public AvatarResDeail  stTPEFreeModeAvataraDetail;
	public AvatarResDeail  stUIAvataraDetail;

	public CharactorAvatar()
	{
		stFPAvataraDetail = new AvatarResDeail();
		stTPFLansquenetAvataraDetail = new AvatarResDeail();
		stFPFreeModeAvataraDetail = new AvatarResDeail();
		stTPFAvataraDetail = new AvatarResDeail();
		stTPFFreeModeAvataraDetail = new AvatarResDeail();
		stTPEAvataraDetail = new AvatarResDeail();
		stTPEFreeModeAvataraDetail = new AvatarResDeail();
		stUIAvataraDetail = new AvatarResDeail();
	}
	public static readonly uint  BASEVERSION = 1;
	public static readonly uint  CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer ||  0 == buffer.GetLength( 0) || size > buffer.GetLength( 0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = load(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
	{
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION>cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// Passes down the already clamped cutVer, so every nested block is read under the same
		// version as this record.
		iRet = stFPAvataraDetail.load(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stTPFLansquenetAvataraDetail.load(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stFPFreeModeAvataraDetail.load(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stTPFAvataraDetail.load(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stTPFFreeModeAvataraDetail.load(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stTPEAvataraDetail.load(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stTPEFreeModeAvataraDetail.load(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stUIAvataraDetail.load(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;
	}

};

/// <summary>
/// Top-level avatar record. In order it reads an id, an AvatarDesc, a skill id, two three-slot id
/// arrays, a count, three CharactorAvatar blocks and two speed values.
/// </summary>
public class ResAvatarType : tsf4g_csharp_interface
{
	public int  iAvatarID;
	public AvatarDesc  stAvatorDesc;
	public int  iAvatarSkillID;
	public int[]  ParallelIDs;			// 平行世界保存的ID
	public int[]  ParallelIDsModeDesc;	// 平行世界描述ID
	public int  iQualityAvatarCount;
	public CharactorAvatar[]  astQualityAvatarCfg;
	public int  iTeamPveMoveSpeed;
	public int  iTeamPveMaxMoveSpeed;

	/// <summary>
	/// Sizes each array to 3 to match the fixed loop bounds in load. ParallelIDs and
	/// ParallelIDsModeDesc are not reallocated there, so they must keep at least three slots.
	/// </summary>
	public ResAvatarType()
	{
		stAvatorDesc = new AvatarDesc();
		ParallelIDs = new int[3];
		ParallelIDsModeDesc = new int[3];
		astQualityAvatarCfg = new CharactorAvatar[3];
		for( int i=0; i<3; ++i )
			astQualityAvatarCfg[i] = new CharactorAvatar();
	}
	public static readonly uint  BASEVERSION = 1;
	public static readonly uint  CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer ||  0 == buffer.GetLength( 0) || size > buffer.GetLength( 0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = load(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
	{
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION>cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = srcBuf.readInt32(ref iAvatarID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stAvatorDesc.load(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iAvatarSkillID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Exactly three ids are read into the slots in order, whatever their values.
		for (int i=0; i<3; ++i)
		{
			iRet = srcBuf.readInt32(ref ParallelIDs[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		for (int i=0; i<3; ++i)
		{
			iRet = srcBuf.readInt32(ref ParallelIDsModeDesc[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		// The count is stored as read but does not bound the loop below. A count of 1 still
		// consumes three CharactorAvatar blocks from the buffer.
		iRet = srcBuf.readInt32(ref iQualityAvatarCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Rebuilds a three-slot array if a caller replaced the public field with a shorter one, so
		// the fixed loop cannot index past its end. A longer array keeps its extra entries, and
		// they are not read into.
		if ( astQualityAvatarCfg.Length < 3 )
		{
			astQualityAvatarCfg = new CharactorAvatar[3];
			for( int i=0; i<3; ++i )
				astQualityAvatarCfg[i] = new CharactorAvatar();
		}
		for (int i=0; i<3; ++i)
		{
			// Each entry reads from the shared reader, so entry i starts right after entry i-1's
			// last byte. A failure in entry 1 leaves entry 0 updated and entry 2 unchanged.
			iRet = astQualityAvatarCfg[i].load(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		// The two speeds come after all three quality blocks, so their position in the buffer
		// depends on how much each CharactorAvatar consumed.
		iRet = srcBuf.readInt32(ref iTeamPveMoveSpeed);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iTeamPveMaxMoveSpeed);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;
	}

};

/// <summary>
/// Flat record of twelve int32 values: an id, a count, then ten ids.
/// </summary>
public class ResAvatarMapTable : tsf4g_csharp_interface
{
	public int  iResID;
	public int  iAvatarCount;
	public int[]  AvatarIDs;

	public static readonly uint  BASEVERSION = 1;
	public static readonly uint  CURRVERSION = 1;

	public ResAvatarMapTable()
	{
		// Ten slots to match the fixed loop in load.
		AvatarIDs = new int[10];
	}

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer ||  0 == buffer.GetLength( 0) || size > buffer.GetLength( 0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = load(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
	{
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION>cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = srcBuf.readInt32(ref iResID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Like the count in ResAvatarType, this value is only stored; the loop below reads all ten
		// ids regardless, so a count of 4 still consumes ten values.
		iRet = srcBuf.readInt32(ref iAvatarCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Restores ten slots if a caller assigned a shorter array, so readInt32 never receives an
		// out-of-range element.
		if ( AvatarIDs.Length < 10 )
		{
			AvatarIDs = new int[10];
		}
		for (int i=0; i<10; ++i)
		{
			iRet = srcBuf.readInt32(ref AvatarIDs[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		
		return iRet;
	}

};
}
