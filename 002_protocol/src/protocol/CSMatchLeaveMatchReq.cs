/*
 * Holds the request to leave a match, whose only content is a single reserved signed byte; pack
 * and unpack write or read it through a TdrWriteBuf or TdrReadBuf, with the byte[] overloads
 * checking the buffer and delegating to the buffer overloads.
 */
namespace protocol
{
public class CSMatchLeaveMatchReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSMatchLeaveMatchReq ()
	{
	}

	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// With CURRVERSION equal to BASEVERSION there are no versioned fields, so every accepted cut
	/// version yields the same single Int8 layout.
	/// </summary>
	public static readonly uint CURRVERSION = 1;

	public  tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet=pack(ref destBuf, cutVer);
		if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// Here both 0 and any value above 1 collapse to 1, so the cutVer argument has no effect on
		// what is written.
		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
 
		}

		// The reserved byte is written even though the message carries no other data, so the
		// packed body is never empty.
		ret = destBuf.writeInt8( this.chReserve);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}

		return ret;
	}

	public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet =unpack(ref srcBuf, cutVer);
		// usedSize is assigned even when unpack returns an error, whereas pack only sets it on
		// success.
		usedSize = srcBuf.getUsedSize();
		return iRet;

	}

	public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
 
		}

		ret = srcBuf.readInt8(ref chReserve);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}

		return ret;
	}

	public sbyte chReserve;	/*this is no use 增加版本 1 可用版本 1*/

}
} // namespace protocol
