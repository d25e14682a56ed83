/*
 * Serialises a position plus a 16-bit target id, in that fixed order, through the TDR pack and
 * unpack pair. The array overloads validate the buffer and hand off to the buffer overloads, which
 * normalise cutVer, delegate the position to CSVector3s with the same cutVer and writer or reader,
 * then handle wTargetId. The first failing step's error code is returned at once.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSNewSkillPawnTransportData : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSNewSkillPawnTransportData()
	{
		// The nested position is created here because pack and unpack call into it directly rather
		// than allocating one.
		stTransportPosition = new CSVector3s();
	}
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	#region pack
	public TdrError.ErrorType pack(
	ref byte[] buffer
	, int size 
	, ref int usedSize 
	, UInt32 cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size); 
		TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// 0 or a version above CURRVERSION becomes CURRVERSION, and the normalised value is the
		// one passed on to the nested position.
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
				
		// The position goes first; unpack reads in the same order, so reordering these two steps
		// on only one side would break decoding.
		iRet = stTransportPosition.pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// Written only after the position succeeds; if the position fails, the target id is
		// skipped.
		iRet = destBuf.writeUInt16(wTargetId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	
	}
	
	#endregion

	
	#region unpack
	public TdrError.ErrorType unpack(
	ref byte[] buffer
	, int size 
	, ref int usedSize 
	, UInt32 cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	

		
		
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
				
		// Fills the existing position object in place instead of replacing it.
		iRet = stTransportPosition.unpack(ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readUInt16(ref wTargetId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	
	}
	
	#endregion

	public CSVector3s stTransportPosition ; ///Vector3s类型，表示游戏内的坐标类型
	/// <summary>
	/// The last field on the wire, after the position.
	/// </summary>
	public UInt16 wTargetId ; ///目标的ID

}

}
