/*
 * Acts as a tagged union for the new-year response body. A selector picks one of two members,
 * stNewyearGetGift or stNewyearGetGiftpacks, and every operation routes through select. Select
 * maps each of the two CSNewyearGetGiftURS constants to its member, creating the member on first
 * use, and returns null for any other selector. Construct, pack and unpack forward to the selected
 * member, and return success without touching the buffer when the selector matches nothing. The
 * selector itself is not stored here, so the caller must write and read it alongside.
 */
namespace protocol
{
	public class CSNewyearRspData 
	{
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
			case (long)(CSNewyearGetGiftURS.NEWYEAR_GET_GIFT):
				// Because members are created lazily, a member fetched once keeps its contents
				// across later calls with the same selector.
				if (stNewyearGetGift == null)
				{
					stNewyearGetGift = new NewyearRewardItem();
				}
				return stNewyearGetGift;

			case (long)(CSNewyearGetGiftURS.NEWYEAR_GET_GIFTPACKS_REWARD):
				if (stNewyearGetGiftpacks == null)
				{
					stNewyearGetGiftpacks = new NewyearRewardItems();
				}
				return stNewyearGetGiftpacks;

			}
			// An unknown selector gives null, and the methods below treat that as an empty body.
			return null;
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Runs the chosen member's construct; with no match it does nothing and reports success.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface tempInterface = select(selector);
			if (tempInterface != null)
			{
				ret = tempInterface.construct();
			}
			return ret;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(selector, ref hostWriteBuf, cutVer);
			if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = hostWriteBuf.getBeginPtr();
				usedSize = hostWriteBuf.getUsedSize();
			}
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			// cutVer is normalised here, and the member then applies the same clamp against its
			// own versions.
			if ((cutVer == 0) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface tempInterface = select(selector);
			if (tempInterface != null)
			{
				// The member writes its own fields; the union adds no tag or length of its own.
				return tempInterface.pack(ref destBuf, cutVer);
			}
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf hostReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(selector, ref hostReadBuf, cutVer);
			// usedSize is set whether or not the read succeeded.
			usedSize = hostReadBuf.getUsedSize();
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			if ((cutVer == 0) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface tempInterface = select(selector);
			if (tempInterface != null)
			{
				return tempInterface.unpack(ref srcBuf, cutVer);
			}
			return ret;
		}

		public NewyearRewardItem stNewyearGetGift;
		public NewyearRewardItems stNewyearGetGiftpacks;

	}
}
