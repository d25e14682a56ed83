/*
 * Decodes drop configuration records from a TDR read buffer, each class offering the same pair of
 * loads. The byte-array form checks the buffer, wraps it in a TdrReadBuf and reports how much was
 * used. The reader form clamps the cut version and reads fields in declared order, which is the
 * wire layout. ResGoblinsDropCfg and ResShakeDropCfgInfo hold fixed arrays of GoblinsDropInfo and
 * ShakeDropIDInfo and pass the same reader and clamped version down, so nested reads continue
 * where the parent stopped. All array lengths come from constant loop bounds, not from any count
 * field read earlier.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct{
/// <summary>
/// Three integers followed by ten loot ids and ten show entries, 23 int32 values in all.
/// </summary>
public class ResChlgDropInfo : tsf4g_csharp_interface
{
	public int  iLevelId;
	public int  iDropNum;
	public int  iDropNumMax;
	public int[]  LootIds;
	public int[]  LootShowList;

	/// <summary>
	/// Both arrays are sized 10 for the fixed loops in load. Load does not reallocate them, so a
	/// replacement array must still have at least ten slots.
	/// </summary>
	public ResChlgDropInfo()
	{
		LootIds = new int[10];
		LootShowList = new int[10];
	}
	public static readonly uint  BASEVERSION = 1;
	public static readonly uint  CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Rejects a null or empty array, or a size beyond its length, with usedSize left as passed. In
	/// every other case usedSize comes from the reader after the nested load, including when that
	/// load fails partway.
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
		// Every reader-based load in this file makes this call before anything else, including
		// nested element loads.
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Clamping example: a requested version of 0 or 3 becomes CURRVERSION (1) and is then
		// checked against BASEVERSION.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION>cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = srcBuf.readInt32(ref iLevelId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iDropNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iDropNumMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// iDropNum and iDropNumMax do not bound this loop: all ten slots are filled from the
		// buffer whatever those fields hold.
		for (int i=0; i<10; ++i)
		{
			iRet = srcBuf.readInt32(ref LootIds[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		for (int i=0; i<10; ++i)
		{
			iRet = srcBuf.readInt32(ref LootShowList[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		
		return iRet;
	}

};

/// <summary>
/// Six int32 values: id, weight, drop number and three random drop ids. Four of these form the
/// array in ResGoblinsDropCfg.
/// </summary>
public class GoblinsDropInfo : tsf4g_csharp_interface
{
	public int  iGoblinID;
	public int  iWeight;
	public int  iDropNum;
	public int[]  RandDropID;

	public GoblinsDropInfo()
	{
		RandDropID = new int[3];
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
		iRet = srcBuf.readInt32(ref iGoblinID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iWeight);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iDropNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Three ids are read into the slots built by the constructor; the loop assumes the array
		// still has at least three entries.
		for (int i=0; i<3; ++i)
		{
			iRet = srcBuf.readInt32(ref RandDropID[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		
		return iRet;
	}

};

/// <summary>
/// Three integers followed by four GoblinsDropInfo records, 3 + 4 × 6 = 27 int32 values in all.
/// </summary>
public class ResGoblinsDropCfg : tsf4g_csharp_interface
{
	public int  iType;
	public int  iMinGoblinCount;
	public int  iMixGoblinCount;
	public GoblinsDropInfo[]  astGoblinsDropInfo;

	public ResGoblinsDropCfg()
	{
		// Creates all four elements up front, because load calls into each one and allocates
		// nothing.
		astGoblinsDropInfo = new GoblinsDropInfo[4];
		for( int i=0; i<4; ++i )
			astGoblinsDropInfo[i] = new GoblinsDropInfo();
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
		iRet = srcBuf.readInt32(ref iType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iMinGoblinCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iMixGoblinCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Elements share the parent's reader, so element i begins right after element i-1's last
		// value. A failure in element 2 leaves elements 0 and 1 updated and element 3 unchanged.
		for (int i=0; i<4; ++i)
		{
			iRet = astGoblinsDropInfo[i].load(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		
		return iRet;
	}

};

/// <summary>
/// Two integers followed by ten loot ids and ten show ids, 22 int32 values in all.
/// </summary>
public class ResMultiPveDropInfo : tsf4g_csharp_interface
{
	public int  iLevelId;
	public int  iDropNum;
	public int[]  LootIds;
	public int[]  DropShowIds;

	public ResMultiPveDropInfo()
	{
		LootIds = new int[10];
		DropShowIds = new int[10];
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
		iRet = srcBuf.readInt32(ref iLevelId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iDropNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// iDropNum is stored only. Ten loot ids are read regardless of its value.
		for (int i=0; i<10; ++i)
		{
			iRet = srcBuf.readInt32(ref LootIds[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		// The ten show ids follow directly after the tenth loot id, matching the constructor's
		// array sizes.
		for (int i=0; i<10; ++i)
		{
			iRet = srcBuf.readInt32(ref DropShowIds[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		
		return iRet;
	}

};

/// <summary>
/// A loot id paired with its weight, two int32 values. Three of these sit inside
/// ResShakeDropCfgInfo.
/// </summary>
public class ShakeDropIDInfo : tsf4g_csharp_interface
{
	public int  iLootId;
	public int  iLootIdWeight;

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
		iRet = srcBuf.readInt32(ref iLootId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iLootIdWeight);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;
	}

};

/// <summary>
/// Three integers, three ShakeDropIDInfo pairs and six show ids, 3 + 3 × 2 + 6 = 15 int32 values in
/// all.
/// </summary>
public class ResShakeDropCfgInfo : tsf4g_csharp_interface
{
	public int  iShakeKey;
	public int  iDiamondNumMin;
	public int  iDiamondNumMax;
	public ShakeDropIDInfo[]  astLootIdList;
	public int[]  DropShowIds;

	public ResShakeDropCfgInfo()
	{
		// Elements are created here because load calls into each of the three directly.
		astLootIdList = new ShakeDropIDInfo[3];
		for( int i=0; i<3; ++i )
			astLootIdList[i] = new ShakeDropIDInfo();
		// Six slots, not the ten used by the other drop records; the loop in load reads exactly
		// six.
		DropShowIds = new int[6];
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
		iRet = srcBuf.readInt32(ref iShakeKey);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iDiamondNumMin);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref iDiamondNumMax);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The three weighted pairs are read in order through the shared reader, each consuming its
		// id and weight before the next begins.
		for (int i=0; i<3; ++i)
		{
			iRet = astLootIdList[i].load(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		// The show ids come after all three pairs, so their position depends on each
		// ShakeDropIDInfo consuming exactly two values.
		for (int i=0; i<6; ++i)
		{
			iRet = srcBuf.readInt32(ref DropShowIds[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		
		return iRet;
	}

};
}
