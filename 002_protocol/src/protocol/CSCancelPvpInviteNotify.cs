/*
 * Defines a message that carries a result code and a friend id, and converts it to and from the
 * TDR binary format. The byte-array overloads of pack and unpack wrap the array in a TdrWriteBuf
 * or TdrReadBuf and hand off to the buffer overloads. Both buffer overloads handle iResult as a
 * 4-byte signed integer and then ullFriendId as an 8-byte unsigned integer, in that fixed order.
 */
using tsf4g_tdr_csharp;

#region METALINE
//<METALINE>
//	<class version="1" name="CSCancelPvpInviteNotify">
//		<entry name="iResult" type="int32" defaultvalue="0" />
//		<entry name="ullFriendId" type="uint64" defaultvalue="0" />
//	</class>
//</METALINE>
#endregion

namespace protocol
{
	public class CSCancelPvpInviteNotify : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iResult;
		public ulong ullFriendId;
		public CSCancelPvpInviteNotify()
		{
		}

		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array, before wrapping it.
		/// buffer and usedSize are assigned only when packing succeeds, so on any error the
		/// caller's values stay as they were.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer,  int size,  ref int usedSize, uint cutVer)
		{
			if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,  size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if ( TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0, or one above CURRVERSION, means the newest layout. With both versions
			// at 1, every accepted cutVer packs the same two fields.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Each write is checked at once, so a failure while writing iResult leaves ullFriendId
			// unwritten.
			iRet = destBuf.writeInt32( iResult);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt64( ullFriendId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		return iRet;
		}
		/// <summary>
		/// Unlike pack, this sets usedSize even when reading fails, which shows how far the reader
		/// got.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,  size);
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet    = TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Fields are read straight into this object, so if ullFriendId fails to read, iResult
			// has already been overwritten.
			iRet = srcBuf.readInt32( ref this.iResult);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt64( ref this.ullFriendId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		return iRet;
		}
	}
}
