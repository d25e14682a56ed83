/*
 * Holds two lists and three scalars, and converts them to and from the TDR wire layout. The order
 * is: a one-byte count with up to 32 CSItemEntry items, a 32-bit count with up to 32
 * PlayListDetail entries, then dwClientStartTime, iLevelId and ullFriendGid. The byte-array
 * methods wrap the caller's array and pass it to the buffer overloads, which handle each list with
 * its own count check and nested pack or unpack. Any error returns at once, so the fields after
 * the failing one are neither written nor read.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSGameStartReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// One-byte signed count of astItems; the accepted range is 0 to 32.
		/// </summary>
		public sbyte chItemCnt;
		public CSItemEntry[] astItems;
		/// <summary>
		/// Four-byte count of astPlayList, also limited to 0 to 32. The two counts are independent,
		/// so one list can be empty while the other is full.
		/// </summary>
		public int iPlayListCount;
		public PlayListDetail[] astPlayList;
		public uint dwClientStartTime;
		public int iLevelId;
		public ulong ullFriendGid;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSGameStartReq()
		{
			// Both arrays start with 32 filled slots so a sender can set entries by index before
			// packing.
			astItems = new CSItemEntry[32];
			for (int i = 0; i < 32; i++)
			{
				astItems[i] = new CSItemEntry();
			}
			astPlayList = new PlayListDetail[32];
			for (int i = 0; i < 32; i++)
			{
				astPlayList[i] = new PlayListDetail();
			}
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
			// The caller's buffer and usedSize are updated only after the whole message packed.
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
			// cutVer 0 or above CURRVERSION becomes CURRVERSION, and the nested items and
			// play-list entries receive this clamped value.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = destBuf.writeInt8(this.chItemCnt);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.chItemCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.chItemCnt > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Rejects an item count larger than the array a caller left in astItems.
			if (this.astItems.Length < (int)this.chItemCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < (int)this.chItemCnt; i++)
			{
				tdr_error = this.astItems[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// The play-list count is written only after every item packed; an item error returns
			// before it.
			tdr_error = destBuf.writeInt32(this.iPlayListCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iPlayListCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iPlayListCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The same length guard as for items, applied to astPlayList and its own count.
			if (this.astPlayList.Length < (int)this.iPlayListCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < (int)this.iPlayListCount; i++)
			{
				tdr_error = this.astPlayList[i].pack(ref destBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// The three scalars come last, after both variable lists, so their offset shifts with
			// both counts and with each entry's size.
			tdr_error = destBuf.writeUInt32(this.dwClientStartTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeInt32(this.iLevelId);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = destBuf.writeUInt64(this.ullFriendGid);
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
			// usedSize reflects the bytes consumed even when unpack returns an error.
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
			tdr_error = srcBuf.readInt8(ref this.chItemCnt);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.chItemCnt < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.chItemCnt > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// A new array sized exactly to chItemCnt. Its slots are null, so each item is created
			// in the loop before it is unpacked into.
			this.astItems = new CSItemEntry[(int)this.chItemCnt];
			for (int i = 0; i < (int)this.chItemCnt; i++)
			{
				if (this.astItems[i] == null)
				{
					this.astItems[i] = new CSItemEntry();
				}
				tdr_error = this.astItems[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			tdr_error = srcBuf.readInt32(ref this.iPlayListCount);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			if ((long)this.iPlayListCount < 0)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((long)this.iPlayListCount > 32)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The play list follows the same pattern. An error in the item list returns earlier,
			// so astPlayList then keeps its previous contents.
			this.astPlayList = new PlayListDetail[(int)this.iPlayListCount];
			for (int i = 0; i < (int)this.iPlayListCount; i++)
			{
				if (this.astPlayList[i] == null)
				{
					this.astPlayList[i] = new PlayListDetail();
				}
				tdr_error = this.astPlayList[i].unpack(ref srcBuf, cutVer);
				if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return tdr_error;
				}
			}
			// Read only after both lists succeed. A failure in either list leaves these three
			// fields unchanged.
			tdr_error = srcBuf.readUInt32(ref this.dwClientStartTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readInt32(ref this.iLevelId);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = srcBuf.readUInt64(ref this.ullFriendGid);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}
	}
}
