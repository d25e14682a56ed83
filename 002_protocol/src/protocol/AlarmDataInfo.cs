/*
 * Converts an alarm record to and from TDR binary form, one field after another in a fixed order:
 * first the nested common alarm info, then the accept, left and next-alarm times, then the finish
 * speed. The byte-array overloads check the array, wrap it in a TDR buffer and pass it to the
 * buffer overloads, which do the field work. Both directions first settle the version that decides
 * whether the finish speed is included. Any failed step returns its error at once.
 */
namespace protocol
{




public class AlarmDataInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// The nested info is created here because pack and unpack call into it without a null check.
	/// </summary>
	public AlarmDataInfo ()
	{
		stAlarmComm = new protocol.AlarmCommInfo();
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 678;
	public static readonly uint VERSION_iAlarmFinishSpeed = 678;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// On failure buffer and usedSize keep their old values. On success usedSize is the number of
	/// bytes written.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, 
		ref int usedSize, uint cutVer )
	{
		if( buffer == null
		|| buffer.GetLength(0) == 0
		|| size > buffer.GetLength(0) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrWriteBuf destBuf 
			= new tsf4g_tdr_csharp.TdrWriteBuf( ref buffer, size );
		tsf4g_tdr_csharp.TdrError.ErrorType iRet 
			= pack( ref destBuf, cutVer );
		if( iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer )
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		// For example, cutVer 0 or 900 becomes 678, and 600 stays 600.
		if( cutVer == 0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		if( BASEVERSION > cutVer )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// The same cutVer is passed down so that the nested record drops its own fields by the
		// same version.
		iRet = stAlarmComm.pack(ref destBuf, cutVer);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeUInt32 ( dwAcceptTime );
		if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
		{
			return iRet;
		}
		
		iRet = destBuf.writeUInt32 ( dwLeftTime );
		if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
		{
			return iRet;
		}
		
		iRet = destBuf.writeUInt32 ( dwNextAlarmTime );
		if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
		{
			return iRet;
		}
		
		// With cutVer 600 the record ends after the three time fields.
		if (VERSION_iAlarmFinishSpeed <= cutVer)
		{
			iRet = destBuf.writeInt32 ( iAlarmFinishSpeed );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
			{
				return iRet;
			}
			
		} 
		
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, 
		ref int usedSize, uint cutVer )
	{
		if( buffer == null
		|| buffer.GetLength(0) == 0
		|| size > buffer.GetLength(0) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf 
			= new tsf4g_tdr_csharp.TdrReadBuf( ref buffer, size );
		tsf4g_tdr_csharp.TdrError.ErrorType iRet 
			= unpack( ref srcBuf, cutVer );
		// Unlike pack, usedSize is set even when unpack fails, so it shows how far reading got.
		usedSize = srcBuf.getUsedSize();
		
		return iRet;
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer )
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if( cutVer == 0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		if( BASEVERSION > cutVer )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// Fields must be read in the same order pack wrote them, or every later value is misread.
		iRet = stAlarmComm.unpack(ref srcBuf, cutVer);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readUInt32 ( ref dwAcceptTime );
		if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
		{
			return iRet;
		}
		
		iRet = srcBuf.readUInt32 ( ref dwLeftTime );
		if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
		{
			return iRet;
		}
		
		iRet = srcBuf.readUInt32 ( ref dwNextAlarmTime );
		if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
		{
			return iRet;
		}
		
		if (VERSION_iAlarmFinishSpeed <= cutVer)
		{
			iRet = srcBuf.readInt32 ( ref iAlarmFinishSpeed );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR )
			{
				return iRet;
			}
			
		} 
		else
		{
			// Older data carries no speed, so the field is reset instead of keeping a value from
			// an earlier unpack.
			iAlarmFinishSpeed = 0;
		}
		
		return iRet;
	}

public AlarmCommInfo	stAlarmComm;
public uint	dwAcceptTime;
public uint	dwLeftTime;
public uint	dwNextAlarmTime;
public int	iAlarmFinishSpeed;};
}
