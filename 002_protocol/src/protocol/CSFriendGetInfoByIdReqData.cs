/*
 * Holds a list of up to 64 unsigned 64-bit ids and a one-byte flag, and converts them to and from
 * the TDR wire layout. The byte-array pack and unpack wrap the caller's array in a TdrWriteBuf or
 * TdrReadBuf and pass it to the buffer overloads. Those write or read a 32-bit count, then that
 * many ids, then the flag. Pack and unpack keep the same field order, so a change to one needs the
 * same change to the other.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSFriendGetInfoByIdReqData : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Number of leading FriendIdList entries that go on the wire; pack and unpack accept only
		/// 0 to 64.
		/// </summary>
		public int iRoleNum;
		public ulong[] FriendIdList;
		public byte bIsInnerFriend;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSFriendGetInfoByIdReqData()
		{
			// Allocates the 64-entry maximum so a sender can fill ids by index before setting
			// iRoleNum. Unpack later replaces this array with one of exactly the received length.
			FriendIdList = new ulong[64];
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
			// buffer and usedSize change only on success; after an error they keep the values the
			// caller passed in.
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
			// A cutVer of 0 or above CURRVERSION becomes CURRVERSION. With both versions at 1,
			// every call goes on at version 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = destBuf.writeInt32(this.iRoleNum);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iRoleNum < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iRoleNum > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Catches a count larger than the array actually held. For example, iRoleNum 5 with a
			// 3-element array returns this error before the loop would index past the end.
			if (this.FriendIdList.Length < (int)this.iRoleNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// With iRoleNum 3, the message takes 4 + 3 × 8 + 1 = 29 bytes.
			for (int i = 0; i < (int)this.iRoleNum; i++)
			{
				tdr_error = destBuf.writeUInt64(this.FriendIdList[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = destBuf.writeUInt8(this.bIsInnerFriend);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// usedSize is set even when unpacking fails, so it reports how far reading got.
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
			tdr_error = srcBuf.readInt32(ref this.iRoleNum);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iRoleNum < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iRoleNum > 64)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Allocated only after the count passes the range checks, so at most 64 slots are
			// requested; the array length then equals iRoleNum.
			this.FriendIdList = new ulong[(int)this.iRoleNum];
			for (int i = 0; i < (int)this.iRoleNum; i++)
			{
				tdr_error = srcBuf.readUInt64(ref this.FriendIdList[i]);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = srcBuf.readUInt8(ref this.bIsInnerFriend);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}
	}
}
