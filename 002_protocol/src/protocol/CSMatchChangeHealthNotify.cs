/*
 * Serializes a variable-length list of up to 8 CSHealthChangeData records, prefixed by a 32-bit
 * count, to and from a TDR buffer. The byte[] overloads wrap the array and delegate to the buffer
 * overloads. Those overloads clamp cutVer and pass that clamped value to each element's own pack
 * or unpack. Only the first iDataCount entries go on the wire. After construction the array can
 * hold more slots than that, but after an unpack it holds exactly iDataCount.
 */
namespace protocol
{
	public class CSMatchChangeHealthNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 463;

		public int iDataCount;
		/// <summary>
		/// The array holds 8 slots at construction, and unpack replaces it with an array sized to
		/// the decoded count.
		/// </summary>
		public CSHealthChangeData[] astDataList = new CSHealthChangeData[8];

		/// <summary>
		/// Every slot is filled so that pack can call into any of the first iDataCount entries
		/// without meeting a null.
		/// </summary>
		public CSMatchChangeHealthNotify()
		{
			for(int i=0; i<8; i++)
			{
				astDataList[i] = new CSHealthChangeData();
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

			// The count is written before it is range-checked, so a rejected count is already in
			// destBuf when the error below returns.
			ret = destBuf.writeInt32(iDataCount);
			if(!ret.Equals(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return ret;
			}

			if (0 > iDataCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (8 < iDataCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// This check is needed because unpack shrinks the array: after unpacking 3 records,
			// setting iDataCount to 5 and packing returns TDR_ERR_VAR_ARRAY_CONFLICT instead of
			// indexing past the end.
			if (astDataList.Length < iDataCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < iDataCount;i ++ )
			{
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

			// The count is checked before it sizes the new array, so a negative or oversized value
			// from the wire never reaches the allocation.
			if (0 > iDataCount)
			{
				   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (8 < iDataCount)
			{
				   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

           	// A count of 0 gives an empty array and skips both loops. If an element fails to
           	// unpack, the array has already been replaced, and the entries after it stay freshly
           	// constructed.
           	astDataList = new CSHealthChangeData[iDataCount];
			for (int j = 0; j < iDataCount; j++ )
			{
				astDataList[j] = new CSHealthChangeData();
			}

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
