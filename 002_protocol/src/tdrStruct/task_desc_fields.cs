/*
 * Decodes a task description record, a string read with length 200 followed by seven 32-bit
 * integers, and a container of a level id followed by exactly ten such records. The container's
 * constructor creates all ten ResTaskDesc objects so that its buffer load can call each one's load
 * in sequence on the shared TdrReadBuf. The first failing read ends decoding with its error,
 * leaving tasks after the failing one as they were.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResTaskDesc : tsf4g_csharp_interface
	{
		public ResTaskDesc()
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
			// Null or empty arrays and a size past the array's end are refused before any reading
			// starts.
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
	
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType ret = load(ref srcBuf,cutVer);
			// Reports the consumed size even after a failed inner load.
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref TdrReadBuf srcBuf,
			uint cutVer)
		{
			srcBuf.disableEndian();
	
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			// Any cut version of 0 or above 1 is clamped to 1, so the BASEVERSION test of 1 always
			// passes.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			//szDesc
			//calc
			int iLenOfszDesc = 200;
			ret = srcBuf.readFKString(ref szDesc,iLenOfszDesc);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iType
			ret = srcBuf.readInt32(ref iType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iParam1
			ret = srcBuf.readInt32(ref iParam1);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iParam2
			ret = srcBuf.readInt32(ref iParam2);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iScore
			ret = srcBuf.readInt32(ref iScore);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iExp
			ret = srcBuf.readInt32(ref iExp);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iGold
			ret = srcBuf.readInt32(ref iGold);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iCondType
			ret = srcBuf.readInt32(ref iCondType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			return ret;
		}
	
		/// <summary>
		/// Equal to the literal length used in load, which does not read this constant.
		/// </summary>
		public static readonly uint LENGTH_szDesc = 200;
	
		public string szDesc;
		public int iType;
		public int iParam1;
		public int iParam2;
		public int iScore;
		public int iExp;
		public int iGold;
		public int iCondType;
	}
	/// <summary>
	/// Container of a level id and a fixed block of ten task records.
	/// </summary>
	public class ResSubLevelTaskDesc : tsf4g_csharp_interface
	{
		public ResSubLevelTaskDesc()
		{
			// All ten slots are created up front because load calls load on each element directly
			// and would throw on a null entry.
			astTasks = new ResTaskDesc[10];
			for(int iTasksIdx = 0; iTasksIdx < 10; ++iTasksIdx)
			{
				astTasks[iTasksIdx] = new ResTaskDesc();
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
		
			//iLevelID
			ret = srcBuf.readInt32(ref iLevelID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//astTasks
			for(int iTasksIdx = 0; iTasksIdx < 10; ++iTasksIdx)
			{
				// srcBuf is passed by ref so each task starts where the previous one ended; the
				// cut version handed down is already clamped.
				ret = astTasks[iTasksIdx].load(ref srcBuf,cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
				    return ret;
				}
		    }
		
			return ret;
		}
	
		public int iLevelID;
		public ResTaskDesc[] astTasks = null;
	}
}
