/*
 * Reads and writes a fixed block of 13 UseCountInfo records over the TDR buffers, one after
 * another in array order. The constructor fills all 13 slots, so pack and unpack can index them
 * directly. Each loop hands the normalized version to every element and stops at the first element
 * that does not return TDR_NO_ERROR. The byte[] overloads check the caller's array, wrap it in a
 * TdrWriteBuf or TdrReadBuf, and delegate to the buffer overloads.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class ActorUseCountInfo:tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable , tsf4g_tdr_csharp.IUnpackable 
	{
		public ActorUseCountInfo ()
		{
			// The array must keep at least 13 non-null entries, because pack and unpack index
			// slots 0 through 12 without checking length or null.
			astActorUseCountInfo = new UseCountInfo[13];
			for( int i=0;i < 13; ++i)
			{
				astActorUseCountInfo[i] = new UseCountInfo();
			}
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Rejects a null or empty array, and a size larger than the array, before any buffer
			// is built.
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf hostWriteBuf = new TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref hostWriteBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				// The caller's buffer and usedSize change only on success; on any error both keep
				// the values the caller passed in.
				buffer   = hostWriteBuf.getBeginPtr();
				usedSize = hostWriteBuf.getUsedSize();
			}
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// With CURRVERSION at 1, every cutVer ends up as 1 here. Both 0 and anything above 1
			// are replaced, so a caller asking for 152 still passes 1 down to each element.
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			for ( int i=0;i < 13; ++i)
			{
				ret = astActorUseCountInfo[i].pack(ref destBuf, cutVer);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrReadBuf hostReadBuf;
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			hostReadBuf = new TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref hostReadBuf, cutVer);
			// usedSize is reported even when unpack fails, unlike pack, which leaves it alone on
			// error.
			usedSize = hostReadBuf.getUsedSize();
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			for ( int i=0;i < 13; ++i)
			{
				// Elements are filled in place. If element 5 fails, elements 0 to 4 already hold
				// new data and elements 5 to 12 keep their earlier values.
				ret = astActorUseCountInfo[i].unpack(ref srcBuf, cutVer);
				if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			return ret;
		}


		public UseCountInfo[] astActorUseCountInfo;
	}
}
