/*
 * Serializes a request built from iReserve, a PlayListDetail, iArmerSchemeID and an
 * ArmerEquipScheme, in that order. Field versions 399 and 464 gate the later members. The nested
 * objects are handled by their own pack, unpack and construct calls, which receive the same
 * clamped cutVer and share the one TdrWriteBuf or TdrReadBuf. The byte-array overloads validate
 * and wrap the caller's buffer first.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	//自选模式队长点击开始
	public class CSRoomMasterStartGameReq :  tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iReserve;
		public protocol.PlayListDetail stPlayListDetail;
		public int iArmerSchemeID;
		public protocol.ArmerEquipScheme stArmerEquipScheme;

		/// <summary>
		/// Both nested objects are allocated here because pack, unpack and construct call them
		/// without null checks, so assigning null to either field would make those calls throw.
		/// </summary>
		public CSRoomMasterStartGameReq()
		{
			stPlayListDetail = new protocol.PlayListDetail();
			stArmerEquipScheme = new protocol.ArmerEquipScheme();
		}

		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// CURRVERSION 464 is the newest field version, so cutVer 0 or anything above 464 becomes
		/// 464 and includes every member.
		/// </summary>
		public static readonly uint CURRVERSION = 464;
		public static readonly uint VERSION_stPlayListDetail = 399;
		public static readonly uint VERSION_iArmerSchemeID = 464;
		public static readonly uint VERSION_stArmerEquipScheme = 464;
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

						iRet = destBuf.writeInt32(iReserve);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
						if (VERSION_stPlayListDetail <= cutVer)
			{
			// The nested object writes into the same destBuf, so its output sits between iReserve
			// and iArmerSchemeID.
			iRet = stPlayListDetail.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
						// Example: cutVer 400 writes iReserve and stPlayListDetail but skips both
						// 464 members, while cutVer 300 writes iReserve alone.
						if (VERSION_iArmerSchemeID <= cutVer)
			{
			iRet = destBuf.writeInt32(iArmerSchemeID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
						if (VERSION_stArmerEquipScheme <= cutVer)
			{
			iRet = stArmerEquipScheme.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}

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

						iRet = srcBuf.readInt32(ref iReserve);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
						if (VERSION_stPlayListDetail <= cutVer)
			{
			iRet = stPlayListDetail.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
			// When the layout predates stPlayListDetail, construct() is called on the existing
			// object instead of reading from the stream, and any error it returns ends unpack.
			iRet= stPlayListDetail.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)					
			{						
				return iRet;					
			}				
			}
						if (VERSION_iArmerSchemeID <= cutVer)
			{
			iRet = srcBuf.readInt32(ref iArmerSchemeID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
						// With cutVer 400, unpack zeroes iArmerSchemeID here and calls
						// stArmerEquipScheme.construct() in the next block.
						iArmerSchemeID = 0;
			}
						if (VERSION_stArmerEquipScheme <= cutVer)
			{
			iRet = stArmerEquipScheme.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
			iRet= stArmerEquipScheme.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)					
			{						
				return iRet;					
			}				
			}

			// A failure inside a nested unpack is returned unchanged, and the outer fields after
			// it are not read.
			return iRet;
		}
	}
}
