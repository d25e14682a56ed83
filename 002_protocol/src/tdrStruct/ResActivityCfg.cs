/*
 * Classes here decode fixed-layout configuration records from a binary buffer into public fields.
 * Each class pairs static version and string-length constants with two `load` overloads. The
 * byte-array overload checks the array, wraps it in a `TdrReadBuf` and delegates to the buffer
 * overload, then reports how many bytes were consumed. The buffer overload sets the version, reads
 * each field in declaration order and stops at the first non-success status. `ResChampionshipCfg`
 * loads eight `ChampionshipAward` records from the same `TdrReadBuf`, so the nested records follow
 * its scalar fields.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	/// <summary>
	/// Record whose four numeric fields come first, followed by eleven strings. The order of the
	/// reads in `load`, not the order of these declarations, decides which bytes fill which field.
	/// </summary>
	public class ResBossIntroInfoCfg : tsf4g_csharp_interface
	{
		public int iBossID;
		public int iBossIndex;
		public int iEnemyType;
		public float fTypingSpeed;
		public string szBossName;
		public string szSkill01;
		public string szSkill02;
		public string szSkill03;
		public string szSkill04;
		public string szSkill05;
		public string szSolution01;
		public string szSolution02;
		public string szSolution03;
		public string szSolution04;
		public string szSolution05;

		/// <summary>
		/// These two constants bound the version the loader accepts. A `cutVer` outside that range
		/// is first pulled back to `CURRVERSION` and then compared with `BASEVERSION`.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Each `LENGTH_` constant is cast to `int` and passed as the size argument of the matching
		/// `readFKString` call. Changing one changes how that string is read from the buffer.
		/// </summary>
		public static readonly uint LENGTH_szBossName = 512;
		public static readonly uint LENGTH_szSkill01 = 512;
		public static readonly uint LENGTH_szSkill02 = 512;
		public static readonly uint LENGTH_szSkill03 = 512;
		public static readonly uint LENGTH_szSkill04 = 512;
		public static readonly uint LENGTH_szSkill05 = 512;
		public static readonly uint LENGTH_szSolution01 = 512;
		public static readonly uint LENGTH_szSolution02 = 512;
		public static readonly uint LENGTH_szSolution03 = 512;
		public static readonly uint LENGTH_szSolution04 = 512;
		public static readonly uint LENGTH_szSolution05 = 512;

		public ResBossIntroInfoCfg()
		{
		}

		/// <summary>
		/// Does no work and always reports success. String fields stay null and numeric fields stay
		/// zero until a `load` fills them.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		/// <summary>
		/// Entry point for raw bytes. `size` is handed to `TdrReadBuf` as the readable amount, and
		/// `usedSize` receives what the reader consumed.
		/// </summary>
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Rejects a null or zero-length array, or a `size` larger than the array, before any
			// reader is created. In that case `usedSize` is left untouched.
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = load(ref srcBuf, cutVer);
			// Assigned whether or not `ret` is an error, so after a failure it reports how far
			// reading got rather than a full record.
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Reads from a reader that may already be partway through a larger buffer. A parent record
		/// can call this overload to decode nested records in sequence.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			// Called before any read, so every read below runs with the reader's endian handling
			// switched off.
			srcBuf.disableEndian();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			// A `cutVer` of 0 means use the current version, and anything above `CURRVERSION` is
			// capped. With both constants at 1, inputs 0, 1 and 9 all become 1.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			// Only versions below `BASEVERSION` are refused, and in that case no field is touched.
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Each read returns a status, and the first failure ends the load at once. Fields read
			// before it keep their new values, while later fields keep whatever they held.
			ret = srcBuf.readInt32(ref iBossID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iBossIndex);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iEnemyType);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFloat(ref fTypingSpeed);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			// The strings are read one after another in name, skill, then solution order, each
			// with its own length constant.
			ret = srcBuf.readFKString(ref szBossName, (int)LENGTH_szBossName);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szSkill01, (int)LENGTH_szSkill01);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szSkill02, (int)LENGTH_szSkill02);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szSkill03, (int)LENGTH_szSkill03);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szSkill04, (int)LENGTH_szSkill04);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szSkill05, (int)LENGTH_szSkill05);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szSolution01, (int)LENGTH_szSolution01);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szSolution02, (int)LENGTH_szSolution02);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szSolution03, (int)LENGTH_szSolution03);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szSolution04, (int)LENGTH_szSolution04);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szSolution05, (int)LENGTH_szSolution05);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			// This point is reached only when every read succeeded, so `ret` is `TDR_NO_ERROR`.
			return ret;
		}
	}

	/// <summary>
	/// Record of three `int32` identifiers followed by two strings, each read with a length of 25.
	/// </summary>
	public class ResLmtFreeLansInfoCfg : tsf4g_csharp_interface
	{
		public int iLansInstID;
		public int iLansResID;
		public int iLansRevID;
		public string szLimitTimeFreeStartTime;
		public string szLimitTimeFreeEndTime;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint LENGTH_szLimitTimeFreeStartTime = 25;
		public static readonly uint LENGTH_szLimitTimeFreeEndTime = 25;

		public ResLmtFreeLansInfoCfg()
		{
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		/// <summary>
		/// Same wrapper pattern as the other records: it validates the array, loads through a fresh
		/// `TdrReadBuf`, and copies the consumed size back even on failure.
		/// </summary>
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Reads three integers, then the start string, then the end string. A failure on the end
		/// string leaves the start string already replaced.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			// Same version handling as the other records: 0 or values above 1 become 1.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref iLansInstID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iLansResID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iLansRevID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szLimitTimeFreeStartTime, (int)LENGTH_szLimitTimeFreeStartTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szLimitTimeFreeEndTime, (int)LENGTH_szLimitTimeFreeEndTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			return ret;
		}
	}

	/// <summary>
	/// Record made only of three `int32` values. `iDesc` is read as an integer like the other two.
	/// </summary>
	public class ResChargeCardCfg : tsf4g_csharp_interface
	{
		public int iID;
		public int iValue;
		public int iDesc;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public ResChargeCardCfg()
		{
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		/// <summary>
		/// Rejects a null or empty array, or an oversized `size`, before reading.
		/// </summary>
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Reads `iID`, `iValue` and `iDesc` in that order after the version check.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref iID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iValue);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iDesc);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			return ret;
		}
	}

	/// <summary>
	/// Record of four `int32` values, read in the order `iID`, `iDayBegin`, `iDayEnd`,
	/// `iMailLifeCycle`.
	/// </summary>
	public class ResChargeCardRemindCfg : tsf4g_csharp_interface
	{
		public int iID;
		public int iDayBegin;
		public int iDayEnd;
		public int iMailLifeCycle;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public ResChargeCardRemindCfg()
		{
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// The buffer overload normalizes `cutVer` and then reads the four integers, returning the
		/// first failing status.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref iID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iDayBegin);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iDayEnd);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iMailLifeCycle);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			return ret;
		}
	}

	/// <summary>
	/// Four-integer record. It can be loaded on its own, and it is also loaded eight times in a row
	/// inside `ResChampionshipCfg`.
	/// </summary>
	public class ChampionshipAward : tsf4g_csharp_interface
	{
		public int iResID;
		public int iResNum;
		public int iRevID;
		public int iPropriety;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public ChampionshipAward()
		{
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// When called from `ResChampionshipCfg`, `cutVer` has already been normalized there and
		/// the same reader is passed in. This call's `disableEndian` therefore repeats the parent's
		/// call on that reader.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref iResID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iResNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iRevID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iPropriety);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			return ret;
		}
	}

	/// <summary>
	/// Record of scalar fields and strings followed by a block of eight `ChampionshipAward`
	/// entries, all read from one reader.
	/// </summary>
	public class ResChampionshipCfg : tsf4g_csharp_interface
	{
		public int iID;
		public string szName;
		public int iIsOpen;
		public string szDayOpenTime;
		public string szDayCloseTime;
		public int iNeedResType;
		public int iNeedResNum;
		public int iNeedItemId;
		public int iNeedItemNum;
		public int iChampAwardType;
		public int iChampAwardNum;
		public int iAwardNum;
		/// <summary>
		/// Fixed at eight slots by the constructor and by `load`. `iAwardNum` is stored separately
		/// and does not resize this array.
		/// </summary>
		public ChampionshipAward[] astAwards;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint LENGTH_szName = 64;
		public static readonly uint LENGTH_szDayOpenTime = 32;
		public static readonly uint LENGTH_szDayCloseTime = 32;

		/// <summary>
		/// Fills every slot up front so that `load` can call `load` on each element without
		/// creating it first.
		/// </summary>
		public ResChampionshipCfg()
		{
			astAwards = new ChampionshipAward[8];
			for (int i = 0; i < 8; i++)
			{
				astAwards[i] = new ChampionshipAward();
			}
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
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
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref iID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			// `szName` sits between `iID` and `iIsOpen` in the read order. Its length constant is
			// 64, and the two time strings use 32.
			ret = srcBuf.readFKString(ref szName, (int)LENGTH_szName);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iIsOpen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szDayOpenTime, (int)LENGTH_szDayOpenTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szDayCloseTime, (int)LENGTH_szDayCloseTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iNeedResType);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iNeedResNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iNeedItemId);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iNeedItemNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iChampAwardType);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iChampAwardNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			// `iAwardNum` is only stored. The loop below reads all eight awards whatever value it
			// holds, e.g. 3 still reads eight.
			ret = srcBuf.readInt32(ref iAwardNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			// If the array was replaced with a shorter one, e.g. length 3, it is rebuilt with
			// eight new elements and the old ones are dropped. A longer array is kept, and slots
			// past index 7 are not loaded.
			if (astAwards.Length < 8)
			{
				astAwards = new ChampionshipAward[8];
				for (int i = 0; i < 8; i++)
				{
					astAwards[i] = new ChampionshipAward();
				}
			}
			// Each award consumes its four integers from the shared reader in turn. If award k
			// fails, awards 0 through k−1 are already loaded and the error is returned.
			for (int i = 0; i < 8; i++)
			{
				ret = astAwards[i].load(ref srcBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			}

			return ret;
		}
	}

	/// <summary>
	/// Record of three integers followed by a title string of length 64 and a content string of
	/// length 128.
	/// </summary>
	public class ResExpAdditionCfg : tsf4g_csharp_interface
	{
		public int iBeginLevel;
		public int iEndLevel;
		public int iAddRate;
		public string szTitle;
		public string szContent;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint LENGTH_szTitle = 64;
		public static readonly uint LENGTH_szContent = 128;

		public ResExpAdditionCfg()
		{
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Reads `iBeginLevel`, `iEndLevel` and `iAddRate`, then the two strings, stopping at the
		/// first failure.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref iBeginLevel);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iEndLevel);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iAddRate);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szTitle, (int)LENGTH_szTitle);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szContent, (int)LENGTH_szContent);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			return ret;
		}
	}

	/// <summary>
	/// Record of five `int32` values with no strings, read in declaration order.
	/// </summary>
	public class ResNewyearActivityDesc : tsf4g_csharp_interface
	{
		public int iID;
		public int iGiftsSeat;
		public int iGiftsNeed;
		public int iDropPacketID;
		public int iRewardType;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public ResNewyearActivityDesc()
		{
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// After the version check, the five integers are read in sequence and the first
		/// non-success status is returned.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref iID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iGiftsSeat);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iGiftsNeed);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iDropPacketID);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iRewardType);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			return ret;
		}
	}

	/// <summary>
	/// Record of an integer, a 64-length string, then another integer, so the string sits between
	/// the two numbers in the read order.
	/// </summary>
	public class ResAlarmTimesRankGlobalCfg : tsf4g_csharp_interface
	{
		public int iId;
		public string szBeginTime;
		public int iCycle;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint LENGTH_szBeginTime = 64;

		public ResAlarmTimesRankGlobalCfg()
		{
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Reads `iId`, `szBeginTime` and `iCycle` in that order. A failure on `szBeginTime` leaves
		/// `iCycle` unchanged.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref iId);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readFKString(ref szBeginTime, (int)LENGTH_szBeginTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			ret = srcBuf.readInt32(ref iCycle);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			return ret;
		}
	}
}
