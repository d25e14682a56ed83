/*
 * Holds one mail payload as a tagged union. The caller passes a selector that picks the single
 * member to build, write or read, and the selector itself is never written to the wire. Selectors
 * 1, 7, 12, 13, 17, 21, 22 and 29 map to nested structures that select creates on demand and that
 * then encode themselves. Selectors 2, 3 and 4 map to plain integer fields handled inline. The
 * buffer-level pack and unpack wrap a TdrWriteBuf or TdrReadBuf around the array and forward to
 * the stream-level overloads, which clamp the cut version before dispatching.
 */
using tsf4g_tdr_csharp;

namespace protocol 
{
	public class MailData{
		public FriendBaseInfo stFriendPresentVigor;
		public int iActivityID;
		public byte bNotuse1;
		public byte bNotuse2;
		public PvpMailData stPvpMailData;
		public PvpAntiCheatData stPvpAntiCheatData;
		public SeasonMailData stSeasonMailData;
		public MultiPveMailData stPveSysMailData;
		public MultiPveEndNotify stMultiPveEndNotify;
		public MttHistoryData stMttHistoryData;
		public PvpEndNotify stPvpEndNotify;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 682;
		public static readonly uint VERSION_stPvpMailData = 6;
		public static readonly uint VERSION_stPvpAntiCheatData = 84;
		public static readonly uint VERSION_stPveSysMailData = 160;


		/// <summary>
		/// Returns the nested member for a structure selector, allocating it first if the field is
		/// null, so pack on a fresh instance writes a default-constructed member instead of
		/// failing; scalar selectors 2 to 4 and any unknown value give null, which sends callers to
		/// their switch fallbacks.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch(selector)
			{
				case 17:
					if (null == this.stPveSysMailData)
					{
						this.stPveSysMailData = new MultiPveMailData();
					}
					return this.stPveSysMailData;
				case 1:
					if (null == this.stFriendPresentVigor)
					{
						this.stFriendPresentVigor = new FriendBaseInfo();
					}
					return this.stFriendPresentVigor;
				case 21:
					if (null == this.stMultiPveEndNotify)
					{
						this.stMultiPveEndNotify = new MultiPveEndNotify();
					}
					return this.stMultiPveEndNotify;
				case 22:
					if (null == this.stMttHistoryData)
					{
						this.stMttHistoryData = new MttHistoryData();
					}
					return this.stMttHistoryData;
				case 7:
					if (null == this.stPvpMailData)
					{
						this.stPvpMailData = new PvpMailData();
					}
					return this.stPvpMailData;
				case 29:
					if (null == this.stPvpEndNotify)
					{
						this.stPvpEndNotify = new PvpEndNotify();
					}
					return this.stPvpEndNotify;
				case 12:
					if (null == this.stPvpAntiCheatData)
					{
						this.stPvpAntiCheatData = new PvpAntiCheatData();
					}
					return this.stPvpAntiCheatData;
				case 13:
					if (null == this.stSeasonMailData)
					{
						this.stSeasonMailData = new SeasonMailData();
					}
					return this.stSeasonMailData;

			}
		
			return null;
		}

		/// <summary>
		/// Resets the chosen member: structure selectors defer to that member's own construct,
		/// selectors 2 to 4 zero their field, and any other selector changes nothing and still
		/// reports no error.
		/// </summary>
		public TdrError.ErrorType construct(long selector)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface selected = select(selector);
			if (null != selected)
			{
				return selected.construct();
			}
			switch(selector)
			{
				case 2:
					this.iActivityID = 0;
					break;
				case 3:
					this.bNotuse1 = 0;
					break;
				case 4:
					this.bNotuse2 = 0;
					break;
			}

			return ret;
		}

		/// <summary>
		/// On success the caller's buffer is replaced by the write buffer's begin pointer and
		/// usedSize receives the byte count, for example 4 for selector 2 or 1 for selector 3; on
		/// failure both are left as they were.
		/// </summary>
		public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType ret = this.pack(selector, ref destBuf, cutVer);

			if(TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}

		public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			// A cut version of 0 or above CURRVERSION becomes 682, so passing 0 means the newest
			// layout; a value such as 100 stays 100 and is handed unchanged to the nested member.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface selected = select(selector);
			if (null != selected)
			{
				return selected.pack(ref destBuf, cutVer);
			}

			// Selectors outside 2 to 4 reach no case, so nothing is written and TDR_NO_ERROR is
			// returned.
			switch(selector)
			{
				case 2:
					ret = destBuf.writeInt32(iActivityID);
					if (TdrError.ErrorType.TDR_NO_ERROR != ret)
					{
						return ret;
					}
					break;
				case 3:
					ret = destBuf.writeUInt8(bNotuse1);
					if (TdrError.ErrorType.TDR_NO_ERROR != ret)
					{
						return ret;
					}
					break;
				case 4:
					ret = destBuf.writeUInt8(bNotuse2);
					if (TdrError.ErrorType.TDR_NO_ERROR != ret)
					{
						return ret;
					}
					break;
			}
		
			return ret;
		}

		public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = this.unpack(selector, ref srcBuf, cutVer);

			// usedSize is set even when unpack fails, giving the read position at the point it
			// stopped.
			usedSize = srcBuf.getUsedSize();

			return ret;
		}

		public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
		{
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface selected = select(selector);
			if (null != selected)
			{
				return selected.unpack(ref srcBuf, cutVer);
			}

			switch(selector)
			{
				case 2:
					ret = srcBuf.readInt32(ref iActivityID);
					if (TdrError.ErrorType.TDR_NO_ERROR != ret)
					{
						return ret;
					}
					break;
				case 3:
					ret = srcBuf.readUInt8(ref bNotuse1);
					if (TdrError.ErrorType.TDR_NO_ERROR != ret)
					{
						return ret;
					}
					break;
				case 4:
					ret = srcBuf.readUInt8(ref bNotuse2);
					if (TdrError.ErrorType.TDR_NO_ERROR != ret)
					{
						return ret;
					}
					break;
			}
		
			return ret;
		}

	}
}
