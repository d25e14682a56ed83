/*
 * Packs and unpacks three signed 32-bit values in a fixed order through the TDR buffers, using the
 * same wrapper and worker pattern and the same cut-version clamping as GuildDetail.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
	public class GuildGrowth:tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Both versions are 1, so every cut version resolves to 1 and no field is version-gated;
		/// the packed form is always the same three values.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		
		public Int32 iRank;
		public Int32 iLiveness;
		public Int32 iDailyLiveness;
		
		public GuildGrowth()
		{
		}
		
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		
		/// <summary>
		/// buffer and usedSize are updated only when the worker succeeds.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return  TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = this.pack(ref destBuf,cutVer);
			if(ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,  uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if(cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if(BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			ret = destBuf.writeInt32(iRank);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = destBuf.writeInt32(iLiveness);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = destBuf.writeInt32(iDailyLiveness);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			return ret;
		}
		
		/// <summary>
		/// usedSize reports the bytes consumed even when a read fails partway.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer,int size, ref int usedSize, uint cutVer)
		{
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return  TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = this.unpack(ref srcBuf,cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if(cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if(BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			// Reads in the order pack writes; if a later read fails, the fields already read keep
			// their new values.
			ret = srcBuf.readInt32(ref iRank);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
		
			ret = srcBuf.readInt32(ref iLiveness);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
		
			ret = srcBuf.readInt32(ref iDailyLiveness);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
			return ret;
		}
	}
}
