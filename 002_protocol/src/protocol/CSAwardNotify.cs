/*
 * Serializes and parses an award notice made of two signed integers, a count dwNum, and that many
 * ItemNode entries taken from a ten-slot array. The buffer overloads of pack and unpack check the
 * byte array, wrap it in a TdrWriteBuf or TdrReadBuf, and hand off to the stream overloads. The
 * stream overloads clamp the version, write or read the fields in declaration order, and return
 * the first error code they meet. The count and the array must agree: pack refuses a count above
 * ten or above the array length, and unpack rebuilds the array to exactly the count it read.
 */
namespace protocol 
{
	public class CSAwardNotify:tsf4g_csharp_interface
		,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
	{
		public int iType;
		public int iParam;
		public uint dwNum;
		/// <summary>
		/// Only the first dwNum entries go on the wire; after an unpack the array length equals
		/// dwNum.
		/// </summary>
		public ItemNode[] astAward;
		public CSAwardNotify()
		{
			astAward = new ItemNode[(int)(10)];
			for ( int i=0; i<10; ++i)
			{
				astAward[i] = new ItemNode();
			}
		}
		
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		#region IPackable functions
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}
		
		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array, before anything is
		/// written. On success, buffer takes the write buffer's begin pointer and usedSize takes
		/// the bytes written; on failure both keep what the caller passed.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0, or one newer than CURRVERSION, means pack at CURRVERSION; with both
			// versions at 1, every call packs version 1.
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = destBuf.writeInt32(this.iType );
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iParam );
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeUInt32(this.dwNum );
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// This check runs after the header fields are already in destBuf, so a dwNum of 11
			// returns TDR_ERR_REFER_SURPASS_COUNT after those writes.
			if (10 < dwNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}


			// This catches an array shrunk by an earlier unpack: after reading a count of 3,
			// setting dwNum to 5 and packing fails here.
			if (astAward.Length < dwNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i=0; i<dwNum; ++i)
			{
				ret = astAward[i].pack(ref destBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			return ret;
		}
		
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
			// usedSize is assigned even when unpack fails, so it shows how far reading got.
			usedSize = srcBuf.getUsedSize();
			
			return ret;
		}
		
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32(ref this.iType );
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iParam );
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readUInt32(ref this.dwNum );
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			if (10 < dwNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}


			// Replaces the ten-slot array with exactly dwNum new entries. A count of 0 leaves an
			// empty array and nothing more is read.
			astAward = new ItemNode[(int)dwNum];
			for( int i=0;i<dwNum ;++i )
			{
				astAward[i] = new ItemNode();
			}
			for (int i=0; i<dwNum; ++i)
			{
				ret = astAward[i].unpack(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			return ret;
		}
		#endregion
	}
}
