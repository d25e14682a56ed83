/*
 * Serializes a count-prefixed list of up to ten CrusadeHisRec entries. Packing writes bHisCnt as
 * one byte, then packs each of the first bHisCnt entries through CrusadeHisRec.pack on the same
 * TdrWriteBuf. Unpacking reads the byte, checks it against 10, replaces astHisRecList with a fresh
 * array of exactly that many entries, and unpacks each entry in turn. The byte-array overloads
 * wrap a caller's array in a TDR buffer and delegate to the buffer overloads.
 */
namespace protocol
{
	public class CrusadeHisRecList : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public byte bHisCnt;
		/// <summary>
		/// Only the first bHisCnt entries are sent, so when packing the array may be longer than
		/// the count but not shorter.
		/// </summary>
		public CrusadeHisRec[] astHisRecList;

		public CrusadeHisRecList ()
		{
			// Ten slots are preallocated so callers can fill entries and set bHisCnt without
			// allocating. After unpack the array has exactly bHisCnt slots, so adding entries then
			// needs a new array.
			this.astHisRecList = new CrusadeHisRec[10];
			for (int i=0; i<10; ++i)
				astHisRecList[i] = new CrusadeHisRec();
		}
	
		public static  readonly uint BASEVERSION = 1;
		public static  readonly uint CURRVERSION = 1;
		
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = srcBuf.getBeginPtr();
				usedSize = srcBuf.getUsedSize();
			}
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer )
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			iRet = destBuf.writeUInt8(bHisCnt);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			// These checks run after the count byte has been written. For example, a count of 11
			// returns TDR_ERR_REFER_SURPASS_COUNT with that byte already in destBuf.
			if (10 < bHisCnt)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (astHisRecList.Length < bHisCnt)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i=0; i<bHisCnt; ++i)
			{
				// Each entry receives the same cutVer, which is 1 after clamping here. With
				// bHisCnt 3, the output is the count byte followed by three Int32 progress values.
				iRet = astHisRecList[i].pack(ref destBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer )
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			iRet = srcBuf.readUInt8(ref bHisCnt);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			if (10 < bHisCnt)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The array is replaced rather than reused, so earlier entries are discarded and the
			// length always equals bHisCnt, including an empty array for a count of 0.
			astHisRecList = new CrusadeHisRec[bHisCnt];
			for (int i=0; i<bHisCnt; ++i)
			{
				astHisRecList[i] = new CrusadeHisRec();
			}
			
			for (int i=0; i<bHisCnt; ++i)
			{
				iRet = astHisRecList[i].unpack(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			
			return iRet;
		}
	}
}
