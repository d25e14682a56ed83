/*
 * Serializes a private chat request as an unsigned 64-bit ullRecverID, a 32-bit iMsgId and then
 * the nested stChatBody. The nested body packs and unpacks itself into the same buffer. The
 * byte-array overloads validate and wrap the caller's array, and the buffer overloads clamp the
 * version. Unlike the version-1 messages here, CURRVERSION is 508, so the clamped cutVer can vary
 * and is passed on to the body.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// Private chat request: the role it goes to, then the message id and chat body as the guild chat
	/// request carries them.
	/// </summary>
	public class CSChatPrivateReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public ulong ullRecverID;
		public int iMsgId;
		public ChatBody stChatBody;

		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// cutVer 0 or anything above 508 becomes 508, while 300 stays 300 and is handed to
		/// stChatBody. Since 0 is replaced first, the BASEVERSION check never fails.
		/// </summary>
		public static readonly uint CURRVERSION = 508;

		public CSChatPrivateReq()
		{
			// Created here because pack and unpack call it with no null check.
			stChatBody = new ChatBody();
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = destBuf.writeUInt64(this.ullRecverID);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt32(this.iMsgId);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// The body is the last field, so its result is returned as is.
			return stChatBody.pack(ref destBuf, cutVer);
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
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
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = srcBuf.readUInt64(ref this.ullRecverID);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt32(ref this.iMsgId);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			// Reads the receiver, the id and then the body, in the order pack writes them.
			return stChatBody.unpack(ref srcBuf, cutVer);
		}
	}
}
