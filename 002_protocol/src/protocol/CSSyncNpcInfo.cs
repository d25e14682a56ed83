/*
 * Encodes a variable-length list of up to 64 SyncNpcData entries, followed by four scalar fields
 * that were added in later versions. pack writes the count, then that many entries, then each
 * trailing field whose version is no greater than cutVer. unpack reads in the same order, rebuilds
 * the array to the decoded count, and zeroes each field that the version excludes. Because cutVer
 * is clamped to CURRVERSION 524 and passed to every entry, the entries and the trailing fields
 * follow one version.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
	[Serializable]
	public class CSSyncNpcInfo: tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iNpcCount;
		/// <summary>
		/// Starts at 64 filled slots so that any count from 0 to 64 can be packed without
		/// allocating.
		/// </summary>
		public SyncNpcData[] astSyncNpcData = new SyncNpcData[64];
		public uint dwCurTime;
		public int iSubLevel;
		public uint dwIrritableTime;
		public uint dwBossTotalTime;
		public CSSyncNpcInfo()
		{
			for (int i = 0; i < 64; ++i)
			{
					astSyncNpcData[i] = new SyncNpcData();
			}
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 524;
		/// <summary>
		/// The version at which each trailing field first appears; a field is present when cutVer
		/// is at least this value.
		/// </summary>
		public static readonly uint VERSION_dwCurTime = 210;
		public static readonly uint VERSION_iSubLevel = 213;
		public static readonly uint VERSION_dwIrritableTime = 477;
		public static readonly uint VERSION_dwBossTotalTime = 487;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if ((int)TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ( (0 == cutVer) || (CURRVERSION < cutVer) )
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeInt32(iNpcCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// The count is written before it is checked, so a rejected count still leaves four
			// bytes in the writer.
			if (0 > iNpcCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			// A count above 64 is refused even if the array were larger.
			if (64 < iNpcCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Needed because unpack replaces the array with one exactly iNpcCount long. Raising
			// iNpcCount afterwards without growing the array fails here instead of indexing past
			// the end.
			if (astSyncNpcData.Length < iNpcCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i1 = 0; i1 < iNpcCount; ++i1)
			{
				iRet = astSyncNpcData[i1].pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			// Example: cutVer 213 writes dwCurTime (210) and iSubLevel (213) but not
			// dwIrritableTime (477) or dwBossTotalTime (487); cutVer 0 becomes 524 and writes all
			// four.
			if (VERSION_dwCurTime <= cutVer)
			{
				iRet = destBuf.writeUInt32(dwCurTime);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			if (VERSION_iSubLevel <= cutVer)
			{
				iRet = destBuf.writeInt32(iSubLevel);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			if (VERSION_dwIrritableTime <= cutVer)
			{
				iRet = destBuf.writeUInt32(dwIrritableTime);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			if (VERSION_dwBossTotalTime <= cutVer)
			{
				iRet = destBuf.writeUInt32(dwBossTotalTime);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			return iRet;
		}
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if ( (0 == cutVer) || (CURRVERSION < cutVer) )
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref iNpcCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// These checks keep the allocation below within 0 to 64 entries, whatever count
			// arrives on the wire.
			if (0 > iNpcCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (64 < iNpcCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Replaces the 64-slot array with one sized to the count, so after unpack Length
			// equals iNpcCount; a count of 0 leaves an empty array.
			astSyncNpcData = new SyncNpcData[iNpcCount];
			for (int i = 0; i < iNpcCount; ++i)
			{
				astSyncNpcData[i] = new SyncNpcData();
			}
			for (int i1 = 0; i1 < iNpcCount; ++i1)
			{
				iRet = astSyncNpcData[i1].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			// Must use the same cutVer as the sender; otherwise fields are read from the wrong
			// offsets.
			if (VERSION_dwCurTime <= cutVer)
			{
				iRet = srcBuf.readUInt32(ref dwCurTime);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				// A field absent at this version is reset to 0 instead of keeping a value from an
				// earlier unpack.
				dwCurTime = 0;
			}
			if (VERSION_iSubLevel <= cutVer)
			{
				iRet = srcBuf.readInt32(ref iSubLevel);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iSubLevel = 0;
			}
			if (VERSION_dwIrritableTime <= cutVer)
			{
				iRet = srcBuf.readUInt32(ref dwIrritableTime);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				dwIrritableTime = 0;
			}
			if (VERSION_dwBossTotalTime <= cutVer)
			{
				iRet = srcBuf.readUInt32(ref dwBossTotalTime);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				dwBossTotalTime = 0;
			}

			return iRet;
		}
	}
}
