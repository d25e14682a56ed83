/*
 * Serializes seven Int32 fields. iMapID belongs to the base layout and the other six are gated at
 * version 371. The stream pack writes iMapID and then writes each later field only when its
 * VERSION_ constant is at most the clamped cutVer. The stream unpack reads in the same order and
 * sets every skipped field to 0. The byte-array overloads only validate the buffer, wrap it and
 * delegate.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	//服务器广播队长点击开始
	public class CSRoomMasterStartGameNotify :  tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iMapID;
		public int iRoomType;
		public int iWinScore;
		public int iCoverId;
		public int iTeamNum;
		public int iMatchSubType;
		public int iReserve3;

		public CSRoomMasterStartGameNotify()
		{
		}

		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// CURRVERSION equals the highest field version, 371, so cutVer 0 or anything above 371
		/// yields the full layout.
		/// </summary>
		public static readonly uint CURRVERSION = 371;
		public static readonly uint VERSION_iRoomType = 371;
		public static readonly uint VERSION_iWinScore = 371;
		public static readonly uint VERSION_iCoverId = 371;
		public static readonly uint VERSION_iTeamNum = 371;
		public static readonly uint VERSION_iMatchSubType = 371;
		public static readonly uint VERSION_iReserve3 = 371;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

						iRet = destBuf.writeInt32(iMapID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
						// Each gate tests the clamped cutVer: cutVer 200 writes only iMapID, while
						// 0, 371 or 999 write all seven values in declaration order.
						if (VERSION_iRoomType <= cutVer)
			{
			iRet = destBuf.writeInt32(iRoomType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
						if (VERSION_iWinScore <= cutVer)
			{
			iRet = destBuf.writeInt32(iWinScore);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
						if (VERSION_iCoverId <= cutVer)
			{
			iRet = destBuf.writeInt32(iCoverId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
						if (VERSION_iTeamNum <= cutVer)
			{
			iRet = destBuf.writeInt32(iTeamNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
						if (VERSION_iMatchSubType <= cutVer)
			{
			iRet = destBuf.writeInt32(iMatchSubType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
						if (VERSION_iReserve3 <= cutVer)
			{
			iRet = destBuf.writeInt32(iReserve3);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}

			// Any failed write returns at once with its error, and the byte-array pack then
			// updates neither buffer nor usedSize.
			return iRet;

		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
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

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

						// Reads must follow the same field order and version gates as pack, with
						// both sides using the same cutVer. For example, data packed at cutVer 200
						// holds only iMapID, so unpacking it at 371 would try to read six more
						// values.
						iRet = srcBuf.readInt32(ref iMapID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
						if (VERSION_iRoomType <= cutVer)
			{
			iRet = srcBuf.readInt32(ref iRoomType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
						// Zeroing fields absent from an older layout stops a reused instance from
						// keeping values from a previous message; with cutVer 200, all six later
						// fields end as 0.
						iRoomType = 0;
			}
						if (VERSION_iWinScore <= cutVer)
			{
			iRet = srcBuf.readInt32(ref iWinScore);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
						iWinScore = 0;
			}
						if (VERSION_iCoverId <= cutVer)
			{
			iRet = srcBuf.readInt32(ref iCoverId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
						iCoverId = 0;
			}
						if (VERSION_iTeamNum <= cutVer)
			{
			iRet = srcBuf.readInt32(ref iTeamNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
						iTeamNum = 0;
			}
						if (VERSION_iMatchSubType <= cutVer)
			{
			iRet = srcBuf.readInt32(ref iMatchSubType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
						iMatchSubType = 0;
			}
						if (VERSION_iReserve3 <= cutVer)
			{
			iRet = srcBuf.readInt32(ref iReserve3);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
						iReserve3 = 0;
			}

			// On an early error return, fields before the failing one hold new values, while later
			// ones are not touched.
			return iRet;
		}
	}
}
