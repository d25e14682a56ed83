/*
 * Defines five records (a task with up to three award entries, a notification wrapping one task, a
 * role's daily and main-line task lists, a login award, and a bounty battle state) that TDR packs
 * into a byte stream and unpacks from it. Each class has a byte-array pack/unpack wrapper that
 * checks the buffer, builds a TdrWriteBuf or TdrReadBuf and calls a stream overload. The stream
 * overload writes or reads the fields in a fixed order. Nested records are passed the same buffer
 * by ref, so all of them advance one shared cursor. A cut version decides which fields are
 * present, so the packing and unpacking sides must use the same cut version. Each count field
 * comes before its array and sets how many elements are written or read.
 */
using tsf4g_tdr_csharp;

namespace protocol{
/// <summary>
/// Wire order: nID, then nType from version 45, then the totals, the two flags and the award count,
/// then that many TaskAwardDesc entries, then start and end times from version 18 and nSubType from
/// version 590.
/// </summary>
public class OneTask : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// Preallocates three award slots so that pack can index up to the maximum count of three;
	/// unpack replaces this array with one sized to the decoded count.
	/// </summary>
	public OneTask()
	{
		astAwardForTask = new TaskAwardDesc[3];
        for (int i = 0; i < 3; ++i)
        {
	        astAwardForTask[i] = new TaskAwardDesc();
        }
	}
	public static readonly uint BASEVERSION = 1 ;
	/// <summary>
	/// In both pack and unpack, a cut version of 0 or above 590 is replaced by 590.
	/// </summary>
	public static readonly uint CURRVERSION = 590 ;
    public short nID;
    public short nType;
	public int iTotalNum;
	public int iProgresssNum;
    public sbyte chGetAwardFlag;
    public sbyte chIsComplete;
	/// <summary>
	/// Number of astAwardForTask entries that go on the wire; pack and unpack accept only 0 to 3,
	/// and pack also requires it not to exceed the array length.
	/// </summary>
	public int iAwardTypeNum;
	public TaskAwardDesc[] astAwardForTask;
    public uint dwStartTime;
    public uint dwEndTime;
    public short nSubType;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		return terr;
	}
	
	/// <summary>
	/// Fails with an error code if the buffer is null or empty, or if size exceeds the array
	/// length, and then encodes into the first size bytes. buffer and usedSize are only assigned
	/// when packing succeeds, so after a failure usedSize keeps whatever the caller passed in.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, 
		int size, 
		ref int usedSize, 
		uint cutVer )
	{
		if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		
		TdrError.ErrorType terr = pack(ref destBuf, cutVer);
		
		if( terr == TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return terr;
	}

	/// <summary>
	/// Each write is checked and the first error is returned at once, so on failure the stream
	/// holds only the fields written before it.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, 
		uint cutVer )
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		// Clamping example: cutVer 0 or 600 becomes 590, so every field is written. cutVer 30
		// stays 30: nType (45) and nSubType (590) are skipped, while both times (18) are written.
		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = destBuf.writeInt16(nID);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		
		// nType is written only when the cut version is 45 or higher; unpack applies the same
		// test, so the two sides agree on the layout.
		if(VERSION_nType <= cutVer)
		{
			terr = destBuf.writeInt16(nType);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		}
		
		terr = destBuf.writeInt32(iTotalNum);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = destBuf.writeInt32(iProgresssNum);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = destBuf.writeInt8(chGetAwardFlag);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = destBuf.writeInt8(chIsComplete);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		// The count is written before it is checked, so a count outside 0..3 returns an error
		// after its four bytes are already in the stream.
		terr = destBuf.writeInt32(iAwardTypeNum);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}

		if(0 > iAwardTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(3 < iAwardTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Catches an array that is shorter than the count. For example, after an unpack with count
		// 1 the array has length 1, so setting iAwardTypeNum to 2 and packing returns this error.
		if(astAwardForTask.Length < iAwardTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

				
		// Only the first iAwardTypeNum entries are encoded; any extra preallocated slots are
		// ignored. Each entry gets the same cutVer.
		for (int iIndexastAwardForTask = 0; iIndexastAwardForTask < iAwardTypeNum; ++ iIndexastAwardForTask)
		{
				
			terr = astAwardForTask[iIndexastAwardForTask].pack(ref destBuf, cutVer);

					if( terr != TdrError.ErrorType.TDR_NO_ERROR )
					{
						return terr;
					}
		}
		
		// Size example for a task with no awards: at version 590 the fields take
		// 2+2+4+4+1+1+4+4+4+2 = 28 bytes. At cut version 30, nType and nSubType drop out and it
		// takes 24 bytes.
		if(VERSION_dwStartTime <= cutVer)
		{
			terr = destBuf.writeUInt32(dwStartTime);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		}
		
		if(VERSION_dwEndTime <= cutVer)
		{
			terr = destBuf.writeUInt32(dwEndTime);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		}
		
		if(VERSION_nSubType <= cutVer)
		{
			terr = destBuf.writeInt16(nSubType);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		}

		return terr;
	}
	
	/// <summary>
	/// A field tagged with one of these values is on the wire only when the effective cut version
	/// is at least that value.
	/// </summary>
	public static readonly uint VERSION_nType = 45 ;
	public static readonly uint VERSION_dwStartTime = 18 ;
	public static readonly uint VERSION_dwEndTime = 18 ;
	public static readonly uint VERSION_nSubType = 590 ;
	/// <summary>
	/// usedSize is set even when decoding fails, so it reports how many bytes were consumed up to
	/// the failure.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		
		return terr;
	}

	/// <summary>
	/// Reads fields in the same order and under the same version tests as pack. Stopping at the
	/// first error leaves the fields read earlier updated and the later fields unchanged.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readInt16(ref nID);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
				
		if(cutVer >= VERSION_nType)
		{
			terr = srcBuf.readInt16(ref nType);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		}
		else
		{
			// A field that is absent at this cut version is reset to 0, so no value left over from
			// an earlier decode survives.
			nType = 0;
		}
		
		terr = srcBuf.readInt32(ref iTotalNum);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = srcBuf.readInt32(ref iProgresssNum);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = srcBuf.readInt8(ref chGetAwardFlag);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = srcBuf.readInt8(ref chIsComplete);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = srcBuf.readInt32(ref iAwardTypeNum);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}

		// The count is checked before any allocation, so a negative or too-large count from the
		// stream never decides the array size.
		if(0 > iAwardTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(3 < iAwardTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Replaces the array with exactly iAwardTypeNum fresh entries, so after a successful
		// decode the Length equals the count. A count of 0 gives an empty array, not the three
		// slots made by the constructor.
		astAwardForTask = new TaskAwardDesc[iAwardTypeNum];
     	for (int iastAwardForTask = 0; iastAwardForTask < iAwardTypeNum; ++ iastAwardForTask)
     	{
     		astAwardForTask[iastAwardForTask] = new TaskAwardDesc();
	  	}

				
		// If a nested unpack fails, this entry and the entries after it stay default-constructed,
		// and the time and subtype fields are not reached.
		for (int iIndexastAwardForTask = 0; iIndexastAwardForTask < iAwardTypeNum; ++ iIndexastAwardForTask)
		{
				
			terr = astAwardForTask[iIndexastAwardForTask].unpack(ref srcBuf, cutVer);

					if( terr != TdrError.ErrorType.TDR_NO_ERROR )
					{
						return terr;
					}
		}
		
		if(cutVer >= VERSION_dwStartTime)
		{
			terr = srcBuf.readUInt32(ref dwStartTime);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		}
		else
		{
			dwStartTime = 0;
		}
		
		if(cutVer >= VERSION_dwEndTime)
		{
			terr = srcBuf.readUInt32(ref dwEndTime);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		}
		else
		{
			dwEndTime = 0;
		}
		
		if(cutVer >= VERSION_nSubType)
		{
			terr = srcBuf.readInt16(ref nSubType);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		}
		else
		{
			nSubType = 0;
		}

		return terr;
	}
	

}

/// <summary>
/// Wire form is the notify-type byte followed directly by the full encoding of one task.
/// </summary>
public class OneTaskNotiy : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public OneTaskNotiy()
	{
		// unpack decodes into this existing object instead of creating a new one, so it must be
		// non-null before unpack is called.
		stTaskToNotify = new OneTask();
	}
	public static readonly uint BASEVERSION = 1 ;
	public static readonly uint CURRVERSION = 590 ;
    public byte bNotifyType;
    public OneTask stTaskToNotify;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		return terr;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, 
		int size, 
		ref int usedSize, 
		uint cutVer )
	{
		if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		
		TdrError.ErrorType terr = pack(ref destBuf, cutVer);
		
		if( terr == TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return terr;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, 
		uint cutVer )
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = destBuf.writeUInt8(bNotifyType);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		
							
			
		// Passes the clamped cutVer down, so the task's own version-gated fields follow the same
		// cut as this record.
		terr = stTaskToNotify.pack(ref destBuf, cutVer);

				if( terr != TdrError.ErrorType.TDR_NO_ERROR )
				{
					return terr;
				}

		return terr;
	}
	
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		
		return terr;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readUInt8(ref bNotifyType);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
						
		// Decodes in place into stTaskToNotify; its award array is rebuilt by OneTask.unpack.
		terr = stTaskToNotify.unpack(ref srcBuf, cutVer);

				if( terr != TdrError.ErrorType.TDR_NO_ERROR )
				{
					return terr;
				}

		return terr;
	}
	

}

/// <summary>
/// Wire order: accept time, then the daily count and that many tasks, then the main-line count and
/// that many tasks.
/// </summary>
public class RoleTask : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public RoleTask()
	{
		// Preallocates 40 daily and 40 main-line tasks, each with its own three award slots, so
		// pack can index up to the maximum count.
		astDailyTasks = new OneTask[40];
        for (int i = 0; i < 40; ++i)
        {
	        astDailyTasks[i] = new OneTask();
        }
		astMainLineTasks = new OneTask[40];
        for (int i = 0; i < 40; ++i)
        {
	        astMainLineTasks[i] = new OneTask();
        }
	}
	public static readonly uint BASEVERSION = 1 ;
	public static readonly uint CURRVERSION = 590 ;
    public uint dwAcceptTime;
    /// <summary>
    /// A signed byte, so it can hold -128..127; pack and unpack accept only 0..40.
    /// </summary>
    public sbyte chDailyTaskNum;
	public OneTask[] astDailyTasks;
    public sbyte chMainTaskNum;
	public OneTask[] astMainLineTasks;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		return terr;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, 
		int size, 
		ref int usedSize, 
		uint cutVer )
	{
		if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		
		TdrError.ErrorType terr = pack(ref destBuf, cutVer);
		
		if( terr == TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return terr;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, 
		uint cutVer )
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = destBuf.writeUInt32(dwAcceptTime);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = destBuf.writeInt8(chDailyTaskNum);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}

		// Both bounds are checked after the count byte is written, so a failing count has already
		// added one byte to the stream.
		if(0 > chDailyTaskNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(40 < chDailyTaskNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Returns an error if a decode has left a shorter array than the count now set. For
		// example, after unpacking 3 tasks, setting the count to 5 and packing returns this error.
		if(astDailyTasks.Length < chDailyTaskNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

				
		// Example: two daily tasks with no awards at version 590 add 2 × 28 bytes after the count
		// byte.
		for (int iIndexastDailyTasks = 0; iIndexastDailyTasks < chDailyTaskNum; ++ iIndexastDailyTasks)
		{
				
			terr = astDailyTasks[iIndexastDailyTasks].pack(ref destBuf, cutVer);

					if( terr != TdrError.ErrorType.TDR_NO_ERROR )
					{
						return terr;
					}
		}
		// The main-line count comes straight after the last daily task, so a reader reaches it
		// only after decoding every daily entry.
		terr = destBuf.writeInt8(chMainTaskNum);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}

		if(0 > chMainTaskNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(40 < chMainTaskNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if(astMainLineTasks.Length < chMainTaskNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

				
		for (int iIndexastMainLineTasks = 0; iIndexastMainLineTasks < chMainTaskNum; ++ iIndexastMainLineTasks)
		{
				
			terr = astMainLineTasks[iIndexastMainLineTasks].pack(ref destBuf, cutVer);

					if( terr != TdrError.ErrorType.TDR_NO_ERROR )
					{
						return terr;
					}
		}

		return terr;
	}
	
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		
		return terr;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readUInt32(ref dwAcceptTime);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = srcBuf.readInt8(ref chDailyTaskNum);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}

		if(0 > chDailyTaskNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(40 < chDailyTaskNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The daily array is rebuilt to exactly chDailyTaskNum entries, replacing the 40 from the
		// constructor.
		astDailyTasks = new OneTask[chDailyTaskNum];
     	for (int iastDailyTasks = 0; iastDailyTasks < chDailyTaskNum; ++ iastDailyTasks)
     	{
     		astDailyTasks[iastDailyTasks] = new OneTask();
	  	}

				
		for (int iIndexastDailyTasks = 0; iIndexastDailyTasks < chDailyTaskNum; ++ iIndexastDailyTasks)
		{
				
			// If one entry fails, the error is returned at once; the main-line fields are not read
			// and keep their previous values.
			terr = astDailyTasks[iIndexastDailyTasks].unpack(ref srcBuf, cutVer);

					if( terr != TdrError.ErrorType.TDR_NO_ERROR )
					{
						return terr;
					}
		}
		terr = srcBuf.readInt8(ref chMainTaskNum);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}

		if(0 > chMainTaskNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if(40 < chMainTaskNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Same rebuild as the daily list: after success the array length equals chMainTaskNum.
		astMainLineTasks = new OneTask[chMainTaskNum];
     	for (int iastMainLineTasks = 0; iastMainLineTasks < chMainTaskNum; ++ iastMainLineTasks)
     	{
     		astMainLineTasks[iastMainLineTasks] = new OneTask();
	  	}

				
		for (int iIndexastMainLineTasks = 0; iIndexastMainLineTasks < chMainTaskNum; ++ iIndexastMainLineTasks)
		{
				
			terr = astMainLineTasks[iIndexastMainLineTasks].unpack(ref srcBuf, cutVer);

					if( terr != TdrError.ErrorType.TDR_NO_ERROR )
					{
						return terr;
					}
		}

		return terr;
	}
	

}

/// <summary>
/// Fixed 5-byte record: a 32-bit time followed by one byte, with no optional fields.
/// </summary>
public class LoginAward : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public LoginAward()
	{
	}
	public static readonly uint BASEVERSION = 1 ;
	/// <summary>
	/// With CURRVERSION 1, any cut version of 0 or above 1 becomes 1, and the layout never changes.
	/// </summary>
	public static readonly uint CURRVERSION = 1 ;
    public uint dwLastGetAwardTime;
    public byte bAwardIndex;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		return terr;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, 
		int size, 
		ref int usedSize, 
		uint cutVer )
	{
		if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		
		TdrError.ErrorType terr = pack(ref destBuf, cutVer);
		
		if( terr == TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return terr;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, 
		uint cutVer )
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = destBuf.writeUInt32(dwLastGetAwardTime);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		// The second and final field; a success leaves exactly 5 bytes more in the buffer.
		terr = destBuf.writeUInt8(bAwardIndex);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}

		return terr;
	}
	
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		
		return terr;
	}

	/// <summary>
	/// Reads the two fields in the same order as pack; if the second read fails, the time has
	/// already been updated.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readUInt32(ref dwLastGetAwardTime);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = srcBuf.readUInt8(ref bAwardIndex);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}

		return terr;
	}
	

}

/// <summary>
/// Fixed record with no version gating: 4+8+2+1+4+4+4+1 = 28 bytes in declaration order.
/// </summary>
public class BountyBattleInfo : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public BountyBattleInfo()
	{
	}
	public static readonly uint BASEVERSION = 1 ;
	public static readonly uint CURRVERSION = 1 ;
    public uint dwLastRefreshTime;
    public ulong ullUnFinishedEnemyID;
    public ushort wSearchCntBeforeAttack;
    public byte bFinishedCntToday;
    public uint dwUnFinishedGold;
    public uint dwUnFinishedOil;
    public uint dwUnFinishedBlackCrystal;
    public byte bUnFinishedBuildRate;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		return terr;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, 
		int size, 
		ref int usedSize, 
		uint cutVer )
	{
		// The same buffer checks as the other wrappers: the call fails when size exceeds the array
		// length, and a size of 0 on a non-empty array is passed on to TdrWriteBuf.
		if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		
		TdrError.ErrorType terr = pack(ref destBuf, cutVer);
		
		if( terr == TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return terr;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, 
		uint cutVer )
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = destBuf.writeUInt32(dwLastRefreshTime);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		// The 64-bit identifier comes second, so a reader must use the same field order for the
		// following offsets to line up.
		terr = destBuf.writeUInt64(ullUnFinishedEnemyID);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = destBuf.writeUInt16(wSearchCntBeforeAttack);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = destBuf.writeUInt8(bFinishedCntToday);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = destBuf.writeUInt32(dwUnFinishedGold);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = destBuf.writeUInt32(dwUnFinishedOil);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = destBuf.writeUInt32(dwUnFinishedBlackCrystal);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = destBuf.writeUInt8(bUnFinishedBuildRate);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}

		return terr;
	}
	
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		
		return terr;
	}

	/// <summary>
	/// Mirrors pack field by field; a failure partway leaves the fields already read updated and
	/// the rest unchanged.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readUInt32(ref dwLastRefreshTime);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = srcBuf.readUInt64(ref ullUnFinishedEnemyID);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = srcBuf.readUInt16(ref wSearchCntBeforeAttack);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = srcBuf.readUInt8(ref bFinishedCntToday);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = srcBuf.readUInt32(ref dwUnFinishedGold);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = srcBuf.readUInt32(ref dwUnFinishedOil);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = srcBuf.readUInt32(ref dwUnFinishedBlackCrystal);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}
		terr = srcBuf.readUInt8(ref bUnFinishedBuildRate);

			if( terr != TdrError.ErrorType.TDR_NO_ERROR )
			{
				return terr;
			}

		return terr;
	}
	

}
}
