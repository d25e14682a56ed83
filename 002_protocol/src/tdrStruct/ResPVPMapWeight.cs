/*
 * Decodes a record of eight 32-bit integers, a map id followed by seven weights, from a TDR read
 * buffer. The byte-array load checks and wraps the array, then the buffer load clamps the cut
 * version and reads the integers in declaration order, stopping at the first failed read.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResPVPMapWeight : tsf4g_csharp_interface
	{
		public ResPVPMapWeight()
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
			// A null array, an empty array or a size beyond the array's end gives
			// TDR_ERR_INVALID_BUFFER_PARAMETER before any TdrReadBuf is created.
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
	
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType ret = load(ref srcBuf,cutVer);
			// Assigned even when the inner load fails, so the caller sees how much was consumed up
			// to the failing read.
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref TdrReadBuf srcBuf,
			uint cutVer)
		{
			srcBuf.disableEndian();
	
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			// Example: cutVer 0 or 3 is clamped to CURRVERSION 1, which then passes the
			// BASEVERSION test of 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			//iMapId
			ret = srcBuf.readInt32(ref iMapId);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iFix1v1Weight
			ret = srcBuf.readInt32(ref iFix1v1Weight);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iFix2v2Weight
			ret = srcBuf.readInt32(ref iFix2v2Weight);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iFix4v4Weight
			ret = srcBuf.readInt32(ref iFix4v4Weight);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iFreeMove1v1Weight
			ret = srcBuf.readInt32(ref iFreeMove1v1Weight);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iFreeMove2v2Weight
			ret = srcBuf.readInt32(ref iFreeMove2v2Weight);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iFreeMove3v3Weight
			ret = srcBuf.readInt32(ref iFreeMove3v3Weight);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iFreeMove5v5Weight
			ret = srcBuf.readInt32(ref iFreeMove5v5Weight);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			return ret;
		}
	
		public int iMapId;
		public int iFix1v1Weight;
		public int iFix2v2Weight;
		public int iFix4v4Weight;
		public int iFreeMove1v1Weight;
		public int iFreeMove2v2Weight;
		public int iFreeMove3v3Weight;
		public int iFreeMove5v5Weight;
	}

}
