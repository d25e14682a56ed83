/*
 * Decodes one record, a 32-bit integer followed by a string read with a fixed length of 128, from
 * a TDR read buffer into two public fields. The byte-array load checks its arguments, wraps the
 * array in a TdrReadBuf and hands off to the buffer load, which clamps the cut version and then
 * reads the two fields in order.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResDifficultLevel : tsf4g_csharp_interface
	{
		public ResDifficultLevel()
		{
		}
	
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
	
		public  TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref byte[]buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
	
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType ret = load(ref srcBuf,cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref TdrReadBuf srcBuf,
			uint cutVer)
		{
			srcBuf.disableEndian();
	
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			// A cut version of 0 or above CURRVERSION becomes CURRVERSION, so 0, 1 and 5 all end
			// as 1; the BASEVERSION check then compares 1 with 1 and passes.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			//iLevelId
			ret = srcBuf.readInt32(ref iLevelId);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//szMapPrefab
			//calc
			int iLenOfszMapPrefab = 128;
			// The literal 128 here is separate from LENGTH_szMapPrefab, so the two must be changed
			// together.
			ret = srcBuf.readFKString(ref szMapPrefab,iLenOfszMapPrefab);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			return ret;
		}
	
		public static readonly uint LENGTH_szMapPrefab = 128;
	
		public int iLevelId;
		public string szMapPrefab;
	}
}
