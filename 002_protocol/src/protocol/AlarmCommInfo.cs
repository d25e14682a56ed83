/*
 * Serializes an alarm record and its variable-length task list to and from the TDR binary format.
 * The buffer-level pack and unpack wrap a byte array in a TdrWriteBuf or TdrReadBuf and hand it to
 * the stream-level overloads. Those write or read three UInt32 fields, two bytes and then bTaskNum
 * OneTask entries, in one fixed order. Pack and unpack must keep that order identical, and the
 * count must come before the tasks because unpack uses it to size the list before reading them.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
#region AlarmCommInfo
    public class AlarmCommInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 590;

        public UInt32 dwAlarmID; /*报警ID*/
        public UInt32 dwCreateTime;/*列表创建时间*/
        public UInt32 dwLifeTime; /*列表存在时间*/
        public byte bAlarmType;
        public byte bTaskNum;/*任务个数*/
		/// <summary>
		/// Only the first bTaskNum entries go on the wire; the array length and the count are
		/// separate, and slots past the count are ignored by pack.
		/// </summary>
		public OneTask[] astTaskList;/*报警任务列表,最多10个*/

		
		//  construct for cs
		public AlarmCommInfo()
		{
			// Ten entries are preallocated, so a newly built object can be packed with any count
			// from 0 to 10 without the caller filling the array first.
			astTaskList = new OneTask[10];
			for (int i = 0; i < 10; ++i)
			{
				astTaskList[i] = new OneTask();
			}
		}

		//// construct
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		#region Pack
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
		{
			// A null or empty array, or a size larger than the array, is rejected before any
			// writer is created.
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			// buffer and usedSize change only when the stream-level pack returns 0, so on failure
			// usedSize keeps whatever value the caller passed in.
			if (0 == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0, or one above CURRVERSION, selects the newest layout: both 0 and 1000
			// become 590 here and are passed on to every OneTask.
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = destBuf.writeUInt32(dwAlarmID);
			if (0 != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt32(dwCreateTime);
			if (0 != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt32(dwLifeTime);
			if (0 != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt8(bAlarmType);
			if (0 != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt8(bTaskNum);
			if (0 != iRet)
			{
				return iRet;
			}

			// Counts from 0 to 10 are accepted; unpack refuses the same out-of-range values, so a
			// packed record always has a count unpack will take.
			if (10 < bTaskNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// This catches an array shorter than the count, for example after an unpack with a
			// count of 2 shrank the array and bTaskNum was then raised to 5.
			if (astTaskList.Length < (bTaskNum))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			for (int i1 = 0; i1 < bTaskNum; ++i1)
			{
				iRet = astTaskList[i1].pack(ref destBuf, cutVer);
				if (0 != iRet)
				{
					return iRet;
				}
			}
			
			return iRet;
		}
		#endregion


		#region Unpack
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// usedSize is set even when unpacking fails, and reports how far the reader got.
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}
		
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = srcBuf.readUInt32(ref dwAlarmID);
			if (0 != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt32(ref dwCreateTime);
			if (0 != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt32(ref dwLifeTime);
			if (0 != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt8(ref bAlarmType);
			if (0 != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt8(ref bTaskNum);
			if (0 != iRet)
			{
				return iRet;
			}

			if (10 < bTaskNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

            // The list is rebuilt with exactly bTaskNum new entries, so reading a count of 3
            // leaves an array of length 3, not 10.
            astTaskList = new OneTask[(int)bTaskNum];
			for (int i = 0; i < (bTaskNum); ++i)
			{
				astTaskList[i] = new OneTask();
			}

			for (int i1 = 0; i1 < bTaskNum; ++i1)
			{
				iRet = astTaskList[i1].unpack(ref srcBuf, cutVer);
				if (0 != iRet)
				{
					return iRet;
				}
			}
			
			return iRet;
		}
		#endregion
	}
#endregion
}
