/*
 * Encodes and decodes six message classes about switching between covers and destroying a widget,
 * each writing its public fields to a TdrWriteBuf and reading them back from a TdrReadBuf in one
 * fixed order. Every class has a version window: BASEVERSION, CURRVERSION and, for fields added
 * later, a VERSION_ constant, and the caller's cutVer decides which of those later fields take
 * part. The byte-array overloads of pack and unpack check the array, wrap it in a buffer and
 * delegate to the buffer overloads. Any step that returns an error ends the call at once.
 */
using System;

using tsf4g_tdr_csharp;
namespace protocol
{public class CSMatchSwitchCoverWithPosStartReq: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// The nested position is allocated up front because unpack calls either stPlayerPos.unpack or
	/// stPlayerPos.construct for every cutVer, and pack calls stPlayerPos.pack from cutVer 496, all
	/// without a null check; setting it to null makes those calls throw a NullReferenceException.
	/// </summary>
	public CSMatchSwitchCoverWithPosStartReq()
	{
		stPlayerPos = new CSVector3s();
	}
	/// <summary>
	/// BASEVERSION is the lowest cutVer accepted; CURRVERSION is the newest layout and the value
	/// that a cutVer of 0 or above it is replaced with.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 616;
	public int iSrcCoverID;
	public int iTargetCoverID;
	public byte bDisPercent;
	/// <summary>
	/// From here each field is gated: it is written and read only when its VERSION_ constant is at
	/// most the effective cutVer.
	/// </summary>
	public uint dwPreMoveRotationTime; /*cut begin to switch to newer version*/
	/// <summary>
	/// Both rotation times share version 293, so they are present together or not at all; at cutVer
	/// 300 they are included, while stPlayerPos and dwMoveTime (496) and iLeftPostiveIndex (616)
	/// are left out.
	/// </summary>
	public static readonly uint VERSION_dwPreMoveRotationTime = 293;
	public uint dwPostMoveRotationTime;
	public static readonly uint VERSION_dwPostMoveRotationTime = 293;
	public CSVector3s stPlayerPos;
	public static readonly uint VERSION_stPlayerPos = 496;
	public uint dwMoveTime;
	public static readonly uint VERSION_dwMoveTime = 496;
	public int iLeftPostiveIndex;
	/// <summary>
	/// Gated at 616, which equals CURRVERSION, so only a cutVer of 0 or at least 616 carries it.
	/// </summary>
	public static readonly uint VERSION_iLeftPostiveIndex = 616;
/*cut end to CURRVERSION*/
	public TdrError.ErrorType construct()
	{
		// construct changes no field and returns TDR_NO_ERROR; starting values come from the
		// constructor and the field defaults.
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;



		return ret;
	}


	/// <summary>
	/// Rejects a null or empty array, or a size larger than the array, before anything is written,
	/// and then hands the array and size to a TdrWriteBuf.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			// On success buffer is reassigned from getBeginPtr and usedSize gets the written
			// count, so callers should use the returned reference; on any error both ref arguments
			// keep their old values.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	/// <summary>
	/// This method writes only field values, with no tags or lengths between them, so the order
	/// below is the wire layout and must match unpack step for step.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 means the newest layout, and any value above CURRVERSION is capped to it:
		// both 0 and 9999 become 616, while 500 stays 500.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}


		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The first three fields are written in every version; a failed write returns its error at
		// once and the rest are skipped.
		ret = destBuf.writeInt32(iSrcCoverID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		ret = destBuf.writeInt32(iTargetCoverID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		ret = destBuf.writeUInt8(bDisPercent);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		// Each gated block compares its constant with the effective cutVer; for example cutVer 496
		// writes both rotation times, stPlayerPos and dwMoveTime but not iLeftPostiveIndex.
		if (VERSION_dwPreMoveRotationTime <= cutVer)
		{
			ret = destBuf.writeUInt32(dwPreMoveRotationTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_dwPostMoveRotationTime <= cutVer)
		{
			ret = destBuf.writeUInt32(dwPostMoveRotationTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_stPlayerPos <= cutVer)
		{
			// The already normalized cutVer is passed on, so the nested position is packed for the
			// same version as this message.
			ret = stPlayerPos.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_dwMoveTime <= cutVer)
		{
			ret = destBuf.writeUInt32(dwMoveTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_iLeftPostiveIndex <= cutVer)
		{
			ret = destBuf.writeInt32(iLeftPostiveIndex);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}

		// Reaching here means every step returned TDR_NO_ERROR, so ret holds that value.
		return ret;
	}


	/// <summary>
	/// Same argument checks as the pack overload, but buffer is never reassigned.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		// usedSize is set whether or not decoding succeeded, so after an error it holds the
		// reader's used size at the point where reading stopped.
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	/// <summary>
	/// The caller must pass the cutVer that was used to pack, because a different value moves where
	/// each later field starts: decoding data packed at 300 with cutVer 616 would read the position
	/// from bytes that belong to other fields.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}


		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt32(ref iSrcCoverID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;

		}
		ret = srcBuf.readInt32(ref iTargetCoverID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;

		}
		ret = srcBuf.readUInt8(ref bDisPercent);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;

		}
		if (VERSION_dwPreMoveRotationTime <= cutVer)
		{
			ret = srcBuf.readUInt32(ref dwPreMoveRotationTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			// A field newer than cutVer is reset to zero instead of being left as is, so an object
			// reused across messages never keeps a value from an earlier, newer decode.
			dwPreMoveRotationTime = 0;
		}
		if (VERSION_dwPostMoveRotationTime <= cutVer)
		{
			ret = srcBuf.readUInt32(ref dwPostMoveRotationTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			dwPostMoveRotationTime = 0;
		}
		if (VERSION_stPlayerPos <= cutVer)
		{
			ret = stPlayerPos.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			// Older layouts carry no bytes for the position, so construct is called on it instead
			// of unpack, and its result is checked like a read.
			ret = stPlayerPos.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_dwMoveTime <= cutVer)
		{
			ret = srcBuf.readUInt32(ref dwMoveTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			dwMoveTime = 0;
		}
		if (VERSION_iLeftPostiveIndex <= cutVer)
		{
			ret = srcBuf.readInt32(ref iLeftPostiveIndex);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			iLeftPostiveIndex = 0;
		}

		return ret;
	}
	/* cut end*/
}
/// <summary>
/// iTargetCoverID is present in every version, and the other four fields all arrive at 496, which
/// is also CURRVERSION: a cutVer from 1 to 495 gives a one-field message, while 0 or 496 and above
/// gives all five.
/// </summary>
public class CSMatchSwitchCoverStartNotify: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSMatchSwitchCoverStartNotify()
	{
		// Allocated here because unpack calls construct or unpack on stPlayerPos whatever the
		// cutVer.
		stPlayerPos = new CSVector3s();
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 496;
	public int iTargetCoverID;
	public uint dwPreMoveRotationTime; /*cut begin to switch to newer version*/
	public static readonly uint VERSION_dwPreMoveRotationTime = 496;
	public uint dwPostMoveRotationTime;
	public static readonly uint VERSION_dwPostMoveRotationTime = 496;
	public CSVector3s stPlayerPos;
	public static readonly uint VERSION_stPlayerPos = 496;
	public uint dwMoveTime;
	public static readonly uint VERSION_dwMoveTime = 496;
/*cut end to CURRVERSION*/
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;



		return ret;
	}


	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		// As in the other classes, buffer and usedSize change only when packing succeeds.
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}


		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeInt32(iTargetCoverID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		// Unlike the request with position, no field here is gated below 496, so the four blocks
		// below are taken together or skipped together.
		if (VERSION_dwPreMoveRotationTime <= cutVer)
		{
			ret = destBuf.writeUInt32(dwPreMoveRotationTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_dwPostMoveRotationTime <= cutVer)
		{
			ret = destBuf.writeUInt32(dwPostMoveRotationTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_stPlayerPos <= cutVer)
		{
			ret = stPlayerPos.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_dwMoveTime <= cutVer)
		{
			ret = destBuf.writeUInt32(dwMoveTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}

		return ret;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		// usedSize is written even when unpack fails.
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}


		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt32(ref iTargetCoverID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;

		}
		if (VERSION_dwPreMoveRotationTime <= cutVer)
		{
			ret = srcBuf.readUInt32(ref dwPreMoveRotationTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			// Zeroed for versions before 496 so a reused object does not keep an old value.
			dwPreMoveRotationTime = 0;
		}
		if (VERSION_dwPostMoveRotationTime <= cutVer)
		{
			ret = srcBuf.readUInt32(ref dwPostMoveRotationTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			dwPostMoveRotationTime = 0;
		}
		if (VERSION_stPlayerPos <= cutVer)
		{
			ret = stPlayerPos.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			// Before 496 the position has no bytes, so construct is called on it instead.
			ret = stPlayerPos.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_dwMoveTime <= cutVer)
		{
			ret = srcBuf.readUInt32(ref dwMoveTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			dwMoveTime = 0;
		}

		return ret;
	}
	/* cut end*/
}
/// <summary>
/// Same fields and order as CSMatchSwitchCoverWithPosStartReq, but the rotation times are gated at
/// 496 instead of 293, so for any cutVer from 293 to 495 the request includes them and this notify
/// does not.
/// </summary>
public class CSMatchSwitchCoverWithPosStartNotify: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSMatchSwitchCoverWithPosStartNotify()
	{
		// Needed for the same reason as in the request: unpack uses stPlayerPos for every cutVer.
		stPlayerPos = new CSVector3s();
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 616;
	public int iSrcCoverID;
	public int iTargetCoverID;
	public byte bDisPercent;
	public uint dwPreMoveRotationTime; /*cut begin to switch to newer version*/
	public static readonly uint VERSION_dwPreMoveRotationTime = 496;
	public uint dwPostMoveRotationTime;
	public static readonly uint VERSION_dwPostMoveRotationTime = 496;
	public CSVector3s stPlayerPos;
	public static readonly uint VERSION_stPlayerPos = 496;
	public uint dwMoveTime;
	public static readonly uint VERSION_dwMoveTime = 496;
	public int iLeftPostiveIndex;
	public static readonly uint VERSION_iLeftPostiveIndex = 616;
/*cut end to CURRVERSION*/
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;



		return ret;
	}


	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		// For example, cutVer 500 stays 500 and packs every field except iLeftPostiveIndex; 0
		// becomes 616 and packs all of them.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}


		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeInt32(iSrcCoverID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		ret = destBuf.writeInt32(iTargetCoverID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		ret = destBuf.writeUInt8(bDisPercent);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		if (VERSION_dwPreMoveRotationTime <= cutVer)
		{
			ret = destBuf.writeUInt32(dwPreMoveRotationTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_dwPostMoveRotationTime <= cutVer)
		{
			ret = destBuf.writeUInt32(dwPostMoveRotationTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_stPlayerPos <= cutVer)
		{
			// The nested position is packed with this message's normalized cutVer.
			ret = stPlayerPos.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_dwMoveTime <= cutVer)
		{
			ret = destBuf.writeUInt32(dwMoveTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_iLeftPostiveIndex <= cutVer)
		{
			ret = destBuf.writeInt32(iLeftPostiveIndex);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}

		return ret;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		// Set even on failure, as in the other unpack overloads.
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}


		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt32(ref iSrcCoverID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;

		}
		ret = srcBuf.readInt32(ref iTargetCoverID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;

		}
		ret = srcBuf.readUInt8(ref bDisPercent);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;

		}
		if (VERSION_dwPreMoveRotationTime <= cutVer)
		{
			ret = srcBuf.readUInt32(ref dwPreMoveRotationTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			// At cutVer below 496 both rotation times read as zero, even though the request
			// carries them from 293.
			dwPreMoveRotationTime = 0;
		}
		if (VERSION_dwPostMoveRotationTime <= cutVer)
		{
			ret = srcBuf.readUInt32(ref dwPostMoveRotationTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			dwPostMoveRotationTime = 0;
		}
		if (VERSION_stPlayerPos <= cutVer)
		{
			ret = stPlayerPos.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			ret = stPlayerPos.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_dwMoveTime <= cutVer)
		{
			ret = srcBuf.readUInt32(ref dwMoveTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			dwMoveTime = 0;
		}
		// iLeftPostiveIndex is read only when cutVer normalizes to 616, and is zeroed otherwise.
		if (VERSION_iLeftPostiveIndex <= cutVer)
		{
			ret = srcBuf.readInt32(ref iLeftPostiveIndex);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			iLeftPostiveIndex = 0;
		}

		return ret;
	}
	/* cut end*/
}
/// <summary>
/// BASEVERSION and CURRVERSION are both 1, so every cutVer normalizes to 1 and the message is
/// always just iTargetCoverID, with no gated fields and no constructor.
/// </summary>
public class CSMatchSwitchCoverEndReq: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public int iTargetCoverID;
/*cut end to CURRVERSION*/
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;



		return ret;
	}


	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}


		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The only field, written for every cutVer.
		ret = destBuf.writeInt32(iTargetCoverID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		// usedSize is assigned even when the read fails.
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}


		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt32(ref iTargetCoverID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;

		}

		return ret;
	}
	/* cut end*/
}
/// <summary>
/// Same single-field layout as CSMatchSwitchCoverEndReq, so for the same iTargetCoverID both
/// classes produce the same bytes.
/// </summary>
public class CSMatchSwitchCoverEndNotify: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public int iTargetCoverID;
/*cut end to CURRVERSION*/
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;



		return ret;
	}


	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}


		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The only field, written for every cutVer.
		ret = destBuf.writeInt32(iTargetCoverID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		// usedSize is assigned even when the read fails.
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}


		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt32(ref iTargetCoverID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;

		}

		return ret;
	}
	/* cut end*/
}
/// <summary>
/// iWidgetID is always present; chDmgType and iLastHitDamage both start at 278, which is
/// CURRVERSION, so cutVer 100 packs only the widget ID, while 0 or 278 packs all three.
/// </summary>
public class CSMatchDestroyWidgetReq: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// There are no reference-type fields, so the constructor has nothing to allocate.
	/// </summary>
	public CSMatchDestroyWidgetReq()
	{
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 278;
	public int iWidgetID;
	/// <summary>
	/// chDmgType is signed and goes through writeInt8 and readInt8, so its range is -128 to 127.
	/// </summary>
	public sbyte chDmgType;
	public static readonly uint VERSION_chDmgType = 278;
	public int iLastHitDamage;
	public static readonly uint VERSION_iLastHitDamage = 278;
/*cut end to CURRVERSION*/
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;



		return ret;
	}


	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}


		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeInt32(iWidgetID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		// Both damage fields share version 278 and are written together or not at all.
		if (VERSION_chDmgType <= cutVer)
		{
			ret = destBuf.writeInt8(chDmgType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_iLastHitDamage <= cutVer)
		{
			ret = destBuf.writeInt32(iLastHitDamage);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}

		return ret;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}


		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt32(ref iWidgetID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;

		}
		if (VERSION_chDmgType <= cutVer)
		{
			ret = srcBuf.readInt8(ref chDmgType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			// Zeroed when cutVer is below 278, along with iLastHitDamage, so a reused object does
			// not keep damage from an earlier message.
			chDmgType = 0;
		}
		if (VERSION_iLastHitDamage <= cutVer)
		{
			ret = srcBuf.readInt32(ref iLastHitDamage);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			iLastHitDamage = 0;
		}

		// ret is TDR_NO_ERROR here, because every failed step has already returned.
		return ret;
	}
	/* cut end*/
}
}
