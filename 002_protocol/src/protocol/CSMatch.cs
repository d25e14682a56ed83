/*
 * Defines the wire messages for firing and aiming in a match: a stop-fire request and notify, a
 * face-direction request and notify, a per-character face-direction record, and a batch of up to
 * ten such records. Each class packs its fields in a fixed order into a TdrWriteBuf and reads them
 * back in the same order from a TdrReadBuf. The byte-array overloads check the array, wrap it in a
 * buffer and hand off to the buffer overload. A cutVer of 0, or one above CURRVERSION, is clamped
 * to CURRVERSION. Each field whose version constant exceeds cutVer is left out of the bytes, so
 * both ends must agree on cutVer for the layout to line up.
 */
namespace protocol
{
using System;
using tsf4g_tdr_csharp;

/// <summary>
/// Stop-fire request, encoded in this order: face direction vector, ammo count, weapon resource id,
/// weapon instance id (Int32 each), kickback (Int16) and shots-fired (one byte). All fields after
/// the vector are version-gated.
/// </summary>
public class CSMatchStopFireReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// Only the nested vector needs allocating, because pack and unpack call into it directly; the
	/// numeric fields start at zero.
	/// </summary>
	public CSMatchStopFireReq()
	{
		stFaceDirection = new CSVector3s();
	}
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// CURRVERSION matches the newest field version, 685, so packing with cutVer 0 writes every
	/// field.
	/// </summary>
	public static readonly uint CURRVERSION = 685;
	/// <summary>
	/// A field is on the wire only when its version constant is at most cutVer. With cutVer 400,
	/// the ammo, resource and instance ids are written, while kickback (676) and shots-fired (685)
	/// are skipped, which leaves 12 bytes after the vector.
	/// </summary>
	public static readonly uint VERSION_iShootAmmoCount = 400;
	public static readonly uint VERSION_iWeaponResId = 400;
	public static readonly uint VERSION_iWeaponInstId = 400;
	public static readonly uint VERSION_nWeaponKickback = 676;
	public static readonly uint VERSION_bWeaponShotsFired = 685;
	public CSVector3s stFaceDirection;
	public Int32 iShootAmmoCount;
	public Int32 iWeaponResId;
	public Int32 iWeaponInstId;
	public Int16 nWeaponKickback;
	public byte bWeaponShotsFired;
	/// <summary>
	/// Leaves the fields as they are and reports success.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// Rejects a null array, an empty array, or a size larger than the array. buffer and usedSize
	/// are written back only on success, so after a failed pack usedSize keeps whatever the caller
	/// passed in.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (uint)buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if(iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			// usedSize is the byte count the write buffer reports after the whole message has been
			// written.
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Clamping examples: cutVer 0 becomes 685, 900 becomes 685, and 500 stays 500.
		if(0 == cutVer || CURRVERSION < cutVer)
		{
		    cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
		    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// The same clamped cutVer goes to the nested vector, so its own version gating follows the
		// same value.
		iRet = stFaceDirection.pack(ref destBuf, cutVer);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		// Every write returns the first error at once, so destBuf may already hold the earlier
		// fields of a message that failed.
		if (VERSION_iShootAmmoCount <= cutVer)
		{
			iRet = destBuf.writeInt32(iShootAmmoCount);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		if (VERSION_iWeaponResId <= cutVer)
		{
			iRet = destBuf.writeInt32(iWeaponResId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		if (VERSION_iWeaponInstId <= cutVer)
		{
			iRet = destBuf.writeInt32(iWeaponInstId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		if (VERSION_nWeaponKickback <= cutVer)
		{
			iRet = destBuf.writeInt16(nWeaponKickback);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		if (VERSION_bWeaponShotsFired <= cutVer)
		{
			iRet = destBuf.writeUInt8(bWeaponShotsFired);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		return iRet;
	}
	/// <summary>
	/// Unlike pack, usedSize is set even when unpacking fails, giving the bytes consumed up to the
	/// point of the error.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (uint)buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
		    cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
		    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = stFaceDirection.unpack(ref srcBuf, cutVer);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		// Reads mirror the pack order exactly, and any reordering here must match pack. Fields
		// beyond cutVer are zeroed, so an object reused across unpacks does not keep values from
		// an earlier, newer message.
		if (VERSION_iShootAmmoCount <= cutVer)
		{
			iRet = srcBuf.readInt32(ref iShootAmmoCount);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		else
		{
			iShootAmmoCount = 0;
		}
		if (VERSION_iWeaponResId <= cutVer)
		{
			iRet = srcBuf.readInt32(ref iWeaponResId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		else
		{
			iWeaponResId = 0;
		}
		if (VERSION_iWeaponInstId <= cutVer)
		{
			iRet = srcBuf.readInt32(ref iWeaponInstId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		else
		{
			iWeaponInstId = 0;
		}
		if (VERSION_nWeaponKickback <= cutVer)
		{
			iRet = srcBuf.readInt16(ref nWeaponKickback);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		else
		{
			nWeaponKickback = 0;
		}
		if (VERSION_bWeaponShotsFired <= cutVer)
		{
			iRet = srcBuf.readUInt8(ref bWeaponShotsFired);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		else
		{
			bWeaponShotsFired = 0;
		}
		return iRet;
	}
}
/// <summary>
/// Stop-fire notify carries only the face direction vector. With CURRVERSION 1 it has no gated
/// fields, and any cutVer passed in is clamped to 1 before reaching the vector.
/// </summary>
public class CSMatchStopFireNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSMatchStopFireNotify()
	{
		stFaceDirection = new CSVector3s();
	}
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Because CURRVERSION is 1, cutVer 0 or any larger value becomes 1 here.
	/// </summary>
	public static readonly uint CURRVERSION = 1;
	public CSVector3s stFaceDirection;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (uint)buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if(iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
		    cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
		    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = stFaceDirection.pack(ref destBuf, cutVer);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		return iRet;
	}
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (uint)buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
		    cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
		    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = stFaceDirection.unpack(ref srcBuf, cutVer);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		return iRet;
	}
}
/// <summary>
/// Face-direction request: a face vector, followed by an aim position that is present only when
/// cutVer is at least 400.
/// </summary>
public class CSMatchFaceDirectionReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSMatchFaceDirectionReq()
	{
		// Both vectors are allocated up front because unpack either reads into stAimPosition or
		// calls construct on it.
		stFaceDirection = new CSVector3s();
		stAimPosition = new CSVector3s();
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 400;
	public static readonly uint VERSION_stAimPosition = 400;
	public CSVector3s stFaceDirection;
	public CSVector3s stAimPosition;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (uint)buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if(iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	/// <summary>
	/// Packing is the face vector first, then the aim position if the version allows it. cutVer 300
	/// writes only the face vector.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
		    cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
		    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = stFaceDirection.pack(ref destBuf, cutVer);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		// The aim position is written only from version 400 on. Below that, the receiver takes its
		// value from construct rather than from the bytes.
		if (VERSION_stAimPosition <= cutVer)
		{
			iRet = stAimPosition.pack(ref destBuf, cutVer);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		return iRet;
	}
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (uint)buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
		    cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
		    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = stFaceDirection.unpack(ref srcBuf, cutVer);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		// The branch must match pack's condition, or the reader would take the next message's
		// bytes as the aim position.
		if (VERSION_stAimPosition <= cutVer)
		{
			iRet = stAimPosition.unpack(ref srcBuf, cutVer);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		else
		{
			// When the aim position is not in the bytes, construct on the vector resets it instead
			// of assigning zero, and any error it reports stops the unpack.
			iRet = stAimPosition.construct();
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		return iRet;
	}
}
/// <summary>
/// Face-direction notify has the same fields, version gate and byte layout as the request, so one
/// side's bytes decode with the other's code when cutVer agrees.
/// </summary>
public class CSMatchFaceDirectionNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSMatchFaceDirectionNotify()
	{
		stFaceDirection = new CSVector3s();
		stAimPosition = new CSVector3s();
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 400;
	public static readonly uint VERSION_stAimPosition = 400;
	public CSVector3s stFaceDirection;
	public CSVector3s stAimPosition;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (uint)buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if(iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
		    cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
		    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = stFaceDirection.pack(ref destBuf, cutVer);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		if (VERSION_stAimPosition <= cutVer)
		{
			iRet = stAimPosition.pack(ref destBuf, cutVer);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		return iRet;
	}
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (uint)buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	/// <summary>
	/// Same read order and version handling as the request's unpack. Below version 400 the aim
	/// position comes from construct.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
		    cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
		    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = stFaceDirection.unpack(ref srcBuf, cutVer);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		if (VERSION_stAimPosition <= cutVer)
		{
			iRet = stAimPosition.unpack(ref srcBuf, cutVer);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		else
		{
			iRet = stAimPosition.construct();
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		return iRet;
	}
}
/// <summary>
/// One character's facing: a 16-bit character id, then the face vector, then the aim position. No
/// field is gated and CURRVERSION is 1, so the nested vectors always receive cutVer 1.
/// </summary>
public class CSMatchFaceDirectionData : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSMatchFaceDirectionData()
	{
		stFaceDirection = new CSVector3s();
		stAimPosition = new CSVector3s();
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public ushort wCharacterId;
	public CSVector3s stFaceDirection;
	public CSVector3s stAimPosition;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (uint)buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if(iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	/// <summary>
	/// The write order is id, face vector, aim vector, and unpack reads in the same order. There is
	/// no version check per field, so the layout is fixed for every accepted cutVer.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
		    cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
		    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = destBuf.writeUInt16(wCharacterId);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		iRet = stFaceDirection.pack(ref destBuf, cutVer);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		iRet = stAimPosition.pack(ref destBuf, cutVer);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		return iRet;
	}
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (uint)buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
		    cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
		    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// The character id comes first, which lets the batch notify read records back to back with
		// no separators.
		iRet = srcBuf.readUInt16(ref wCharacterId);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		iRet = stFaceDirection.unpack(ref srcBuf, cutVer);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		iRet = stAimPosition.unpack(ref srcBuf, cutVer);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		return iRet;
	}
}
/// <summary>
/// Batch of face-direction records: an Int32 count followed by that many records packed back to
/// back, with a capacity of ten.
/// </summary>
public class CSMatchBatchFaceDirectionNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSMatchBatchFaceDirectionNotify()
	{
		// The constructor preallocates all ten slots, so a sender can fill astDataList[i] and set
		// iDataCount without allocating anything.
		astDataList = new CSMatchFaceDirectionData[10];
		for (int i=0; i<10; ++i)
		{
			astDataList[i] = new CSMatchFaceDirectionData();
		}
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Number of valid leading entries in astDataList. It must be between 0 and 10 and no larger
	/// than the array's current length.
	/// </summary>
	public Int32 iDataCount;
	public CSMatchFaceDirectionData[] astDataList;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (uint)buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if(iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
		    cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer)
		{
		    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// The count is written before it is range-checked, so a rejected count still leaves its
		// four bytes in destBuf.
		iRet = destBuf.writeInt32(iDataCount);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		// Counts must lie in 0 to 10. A count of -1 gives the minus-value error and 11 gives the
		// surpass-count error, before any record is written.
		if(iDataCount < 0)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if(iDataCount > 10)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// The array can be shorter than ten after an unpack has resized it. For example, if it
		// holds 3 entries and iDataCount is set to 5, packing fails with the array-conflict error.
		if(astDataList.Length < iDataCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		// Only the first iDataCount entries are sent. Slots past the count are ignored even if
		// they hold data.
		for (int i=0; i<iDataCount; ++i)
		{
			iRet = astDataList[i].pack(ref destBuf, cutVer);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		return iRet;
	}
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if(buffer == null || (uint)buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
		    cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
		    return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// The count is read first and checked against the same 0 to 10 range as pack, before any
		// allocation, so a bad count cannot size the array.
		iRet = srcBuf.readInt32(ref iDataCount);
		if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return iRet;
		}
		if(iDataCount < 0)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if(iDataCount > 10)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// The array is replaced by one of exactly iDataCount entries, which drops the ten
		// preallocated slots. A count of 3 gives a length-3 array, and a zero count gives an empty
		// one.
		astDataList = new CSMatchFaceDirectionData[iDataCount];
		// Every entry is allocated before any record is read, so each one has its nested vectors
		// ready for its own unpack.
		for (int i=0; i < iDataCount; ++i)
		{
			astDataList[i] = new CSMatchFaceDirectionData();
		}
		for (int i=0; i<iDataCount; ++i)
		{
			// Records are read in order with the batch's clamped cutVer of 1. If one fails, the
			// error is returned and the later entries stay freshly constructed.
			iRet = astDataList[i].unpack(ref srcBuf, cutVer);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
		}
		return iRet;
	}
}

} // protocol
