/*
 * Serializes a list of up to 12 CSHpChangeData records, prefixed by a 32-bit count, to and from a
 * TDR buffer. The byte[] overloads wrap the array and delegate to the buffer overloads, which
 * clamp cutVer and hand the clamped value to every element. CURRVERSION here is 634, the same
 * version at which CSHpChangeData adds chIsHeadShot. So a cutVer of 0 makes every packed element
 * carry the flag, while a cutVer such as 600 drops it from every element.
 */
namespace protocol
{
	public class CSMatchChangeHpNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 634;

		public int iDataCount;
		/// <summary>
		/// The array starts with 12 slots. Unpack swaps in an array of exactly the decoded count,
		/// and pack guards against that shorter array with its length check.
		/// </summary>
		public CSHpChangeData[] astDataList = new CSHpChangeData[12];

		public CSMatchChangeHpNotify()
		{
			for(int i=0; i<12; i++)
			{
				astDataList[i] = new CSHpChangeData();
			}
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
			if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return ret;
			}

			/*get the used size in dest buf*/
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();

			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			/*init*/
			if((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// iDataCount is written first and range-checked after, so on TDR_ERR_MINUS_REFER_VALUE
			// or TDR_ERR_REFER_SURPASS_COUNT the count is already in destBuf.
			ret = destBuf.writeInt32(iDataCount);
			if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return ret;
			}

			if (0 > iDataCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (12 < iDataCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Example: after unpacking 4 records the array has length 4, so packing with
			// iDataCount raised to 6 stops here with TDR_ERR_VAR_ARRAY_CONFLICT.
			if (astDataList.Length < iDataCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < iDataCount;i ++ )
			{
				// Each element receives the clamped cutVer, not the caller's raw value: a caller
				// passing 0 gets 634 here, and the element keeps it at 634.
				ret = astDataList[i].pack(ref destBuf, cutVer);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			}
			return ret;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);

			/*get the used size in dest buf*/
			usedSize = srcBuf.getUsedSize();

			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			/*init*/
			if((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref iDataCount);
			if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return ret;
			}

			if (0 > iDataCount)
			{
				   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (12 < iDataCount)
			{
				   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

           	// Entries are built fresh, so nothing carries over from the earlier array. With a
           	// count of 0 the list is empty and no element is read.
           	astDataList = new CSHpChangeData[iDataCount];
			for (int j = 0; j < iDataCount; j++ )
			{
				astDataList[j] = new CSHpChangeData();
			}

			// Records are read back to back with no length per record, so each one must be decoded
			// with the cutVer it was packed with.
			for (int i = 0; i < iDataCount;i ++ )
			{
				ret = astDataList[i].unpack(ref srcBuf, cutVer);
				if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return ret;
				}
			}

			return ret;
		}
	}
}
