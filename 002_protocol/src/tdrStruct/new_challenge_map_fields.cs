/*
 * Decodes five TDR record types, one flat record of five integers and two containers with their
 * element types. The containers' constructors fill fixed arrays of seven StageInfo and twenty
 * LevelMapInfo objects in advance; their loads read two integers, then call each element's buffer
 * load in turn on the same TdrReadBuf with the already clamped cut version. Each load returns the
 * first failing read's error at once, leaving the fields read before it updated and the rest
 * unchanged.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	/// <summary>
	/// Flat record of five 32-bit integers with no nested records.
	/// </summary>
	public class ResNewChallegeTotalLevel : tsf4g_csharp_interface
	{
		public ResNewChallegeTotalLevel()
		{
		}
	
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
	
		public  TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref byte[]buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			// Null, empty or oversized-size input is rejected before a TdrReadBuf is built;
			// usedSize is then not assigned.
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
	
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType ret = load(ref srcBuf,cutVer);
			// Set from the buffer whether or not the inner load succeeded.
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref TdrReadBuf srcBuf,
			uint cutVer)
		{
			srcBuf.disableEndian();
	
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			// Cut versions 0 and anything above 1 become 1; with BASEVERSION also 1 the following
			// check cannot fail.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			//iLevelSeq
			ret = srcBuf.readInt32(ref iLevelSeq);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iFakeMapID
			ret = srcBuf.readInt32(ref iFakeMapID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iChlgCoin
			ret = srcBuf.readInt32(ref iChlgCoin);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iSuperEliteMin
			ret = srcBuf.readInt32(ref iSuperEliteMin);
			// iSuperEliteMin and iSuperEliteMax are read as separate values; no ordering between
			// them is checked here.
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iSuperEliteMax
			ret = srcBuf.readInt32(ref iSuperEliteMax);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			return ret;
		}
	
		public int iLevelSeq;
		public int iFakeMapID;
		public int iChlgCoin;
		public int iSuperEliteMin;
		public int iSuperEliteMax;
	}
	/// <summary>
	/// Element record of three 32-bit integers, decoded in place from its parent's buffer when used
	/// inside ResNewChallegeMapCfg.
	/// </summary>
	public class StageInfo : tsf4g_csharp_interface
	{
		public StageInfo()
		{
		}
	
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
	
		public  TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref byte[]buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
	
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType ret = load(ref srcBuf,cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref TdrReadBuf srcBuf,
			uint cutVer)
		{
			// When called from ResNewChallegeMapCfg this repeats disableEndian on the shared
			// buffer and receives a cut version already clamped to 1, so the clamp below changes
			// nothing.
			srcBuf.disableEndian();
	
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			//iPlayerMaxLvl
			ret = srcBuf.readInt32(ref iPlayerMaxLvl);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iLvelBaseLvl
			ret = srcBuf.readInt32(ref iLvelBaseLvl);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iMapPoolID
			ret = srcBuf.readInt32(ref iMapPoolID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			return ret;
		}
	
		public int iPlayerMaxLvl;
		public int iLvelBaseLvl;
		public int iMapPoolID;
	}
	/// <summary>
	/// Container of two integers followed by a fixed block of seven StageInfo records.
	/// </summary>
	public class ResNewChallegeMapCfg : tsf4g_csharp_interface
	{
		public ResNewChallegeMapCfg()
		{
			// Every one of the 7 slots gets an object here because load calls load on each element
			// directly; a null slot or a shorter array put in later would make load throw.
			astStageInfo = new StageInfo[7];
			for(int iStageInfoIdx = 0; iStageInfoIdx < 7; ++iStageInfoIdx)
			{
				astStageInfo[iStageInfoIdx] = new StageInfo();
		    }
		}
	
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
	
		public  TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref byte[]buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
	
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType ret = load(ref srcBuf,cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref TdrReadBuf srcBuf,
			uint cutVer)
		{
			srcBuf.disableEndian();
	
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			//iFakeMapID
			ret = srcBuf.readInt32(ref iFakeMapID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iStageNum
			ret = srcBuf.readInt32(ref iStageNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//astStageInfo
			for(int iStageInfoIdx = 0; iStageInfoIdx < 7; ++iStageInfoIdx)
			{
				// srcBuf is passed by ref, so each stage continues where the previous one stopped;
				// a failure in stage 4 returns with stages 0 to 3 updated and stages 4 to 6
				// holding older values.
				ret = astStageInfo[iStageInfoIdx].load(ref srcBuf,cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
				    return ret;
				}
		    }
		
			return ret;
		}
	
		public int iFakeMapID;
		public int iStageNum;
		public StageInfo[] astStageInfo = null;
	}
	/// <summary>
	/// Element record of three 32-bit integers and one signed byte, read in that order.
	/// </summary>
	public class LevelMapInfo : tsf4g_csharp_interface
	{
		public LevelMapInfo()
		{
		}
	
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
	
		public  TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref byte[]buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
	
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType ret = load(ref srcBuf,cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref TdrReadBuf srcBuf,
			uint cutVer)
		{
			srcBuf.disableEndian();
	
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			//iMapID
			ret = srcBuf.readInt32(ref iMapID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iBotBaseID
			ret = srcBuf.readInt32(ref iBotBaseID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iProbability
			ret = srcBuf.readInt32(ref iProbability);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//chSpecial
			ret = srcBuf.readInt8(ref chSpecial);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			return ret;
		}
	
		public int iMapID;
		public int iBotBaseID;
		public int iProbability;
		public SByte chSpecial;
	}
	public class ResNewChallegeMapPoolCfg : tsf4g_csharp_interface
	{
		public ResNewChallegeMapPoolCfg()
		{
			// All 20 slots are filled because load calls load on every element without a null
			// check.
			astLevelMapInfo = new LevelMapInfo[20];
			for(int iLevelMapInfoIdx = 0; iLevelMapInfoIdx < 20; ++iLevelMapInfoIdx)
			{
				astLevelMapInfo[iLevelMapInfoIdx] = new LevelMapInfo();
		    }
		}
	
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
	
		public  TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref byte[]buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
	
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType ret = load(ref srcBuf,cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref TdrReadBuf srcBuf,
			uint cutVer)
		{
			srcBuf.disableEndian();
	
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			//iMapPoolID
			ret = srcBuf.readInt32(ref iMapPoolID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iLevelNum
			ret = srcBuf.readInt32(ref iLevelNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//astLevelMapInfo
			for(int iLevelMapInfoIdx = 0; iLevelMapInfoIdx < 20; ++iLevelMapInfoIdx)
			{
				// Each element reads from the same buffer position the previous element left, so
				// the twenty records must lie back to back in the data.
				ret = astLevelMapInfo[iLevelMapInfoIdx].load(ref srcBuf,cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
				    return ret;
				}
		    }
		
			return ret;
		}
	
		public int iMapPoolID;
		public int iLevelNum;
		public LevelMapInfo[] astLevelMapInfo = null;
	}
}
