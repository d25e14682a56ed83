/*
 * Serializes a request carrying a single 64-bit round ID. The byte-array pack and unpack check the
 * array, wrap it in a TDR write or read buffer and hand off to the buffer overloads. Those
 * overloads check the cut version and then write or read ullRoundID. No field here depends on the
 * version, so every accepted cut version gives the same one-field layout.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSMttResultReq : tsf4g_csharp_interface
{
	public ulong ullRoundID;

	public CSMttResultReq()
	{
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	 public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	/// <summary>
	/// Returns the invalid-parameter error when size exceeds the array. buffer and usedSize are
	/// updated only when packing succeeds, so on failure usedSize keeps the caller's value.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( buffer==null || buffer.GetLength(0)==0 || size>buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf=new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet=this.pack(ref destBuf,cutVer);

		if( iRet == TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer=destBuf.getBeginPtr();
			usedSize=destBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// A cut version of 0, or one newer than this type knows, is treated as CURRVERSION; for
		// example, 5 becomes 1.
		if( cutVer==0 || CURRVERSION<cutVer ) { cutVer = CURRVERSION; }
		if( BASEVERSION > cutVer ) { return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; }


		ret = destBuf.writeUInt64(this.ullRoundID);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }


		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( buffer==null || buffer.GetLength(0)==0 || size>buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf=new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet=this.unpack(ref srcBuf,cutVer);
		// Unlike pack, usedSize is assigned even when unpacking fails.
		usedSize=srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if( cutVer==0 || CURRVERSION<cutVer ) { cutVer = CURRVERSION; }
		if( BASEVERSION > cutVer ) { return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; }


		ret = srcBuf.readUInt64(ref this.ullRoundID);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }


		return ret;
	}
}

}
