/*
 * Serializes room-list updates and weapon-info messages to and from byte buffers with the tsf4g
 * TDR read and write buffers. Each class has two levels of pack and unpack. The buffer-level call
 * checks the array, wraps it in a TdrWriteBuf or TdrReadBuf and reports the bytes used. The
 * stream-level overload clamps the cut version and writes or reads the fields in declaration
 * order. CSRoomUpdateRoomListNoitfy carries a counted array of CSUpdateRoomListData; each entry
 * writes its change type, and CSRoomChangeData uses that type to choose which single payload
 * follows. The weapon messages nest a WeaponDetail, which is packed with the same clamped cut
 * version.
 */
using System;

namespace protocol
{
/**************************************************************/

// CSRoomChangeData
// 用于更新房间更新数据的联合体
public class CSRoomChangeData
{
	/// <summary>
	/// Payload slots. Only the slot that matches the selector passed to select, construct, pack or
	/// unpack is touched, so every other slot keeps whatever value it already had.
	/// </summary>
	public CSSimpleRoomInfo	stAddRoomData;
	public CSSimpleRoomInfo	stUpdateRoomData;
	public ulong	ullDeleteRoomData;
	public int	iChangeMapIdData;
	public sbyte	chChangeRoomTypeData;
	public sbyte	chChangePlayerNumData;
	public sbyte	chChangePasswordData;
	public sbyte	chChangeRoomStateData;
	public ManualRoomNameInfo stChangeRoomName;

/// <summary>
/// cutVer is checked against these bounds. A value of 0, or any value above CURRVERSION, becomes
/// CURRVERSION.
/// </summary>
public static readonly uint BASEVERSION = 1;
public static readonly uint CURRVERSION = 659;

/// <summary>
/// For selectors 1, 2 and 9 this returns the structured payload, creating it on first use so later
/// calls get the same object. For the scalar selectors 3 to 8 and any unknown value it returns
/// null, which makes the caller fall through to its own switch.
/// </summary>
public tsf4g_csharp_interface select(Int64 selector)
{
	switch(selector) {
		case 1:	// CS_ROOM_UPDATE_ADD_ROOM
			if (stAddRoomData == null) {
				stAddRoomData = new CSSimpleRoomInfo();
			}
			return stAddRoomData;
		case 2:	// CS_ROOM_UPDATE_UPDATE_ROOM
			if (stUpdateRoomData == null) {
				stUpdateRoomData = new CSSimpleRoomInfo();
			}
			return stUpdateRoomData;
		case 9:	// CS_ROOM_UPDATE_CHANGE_ROOM_NAME
			if (stChangeRoomName == null) {
				stChangeRoomName = new ManualRoomNameInfo();
			}
			return stChangeRoomName;
	}
	return null;
}

/// <summary>
/// Structured selectors delegate to the nested object's construct. Scalar selectors zero only their
/// own field. An unknown selector changes nothing and still returns TDR_NO_ERROR.
/// </summary>
public tsf4g_tdr_csharp.TdrError.ErrorType construct(Int64 selector)
{
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	// select can allocate the payload object here, so construct also leaves a non-null slot behind
	// for selectors 1, 2 and 9.
	tsf4g_csharp_interface ins = select(selector);
	if (ins != null) {
		return ins.construct();
	}

	switch(selector) {
		case 3:	// CS_ROOM_UPDATE_DEL_ROOM
			ullDeleteRoomData = 0;
			break;
		case 4:	// CS_ROOM_UPDATE_MAP
			iChangeMapIdData = 0;
			break;
		case 5:	// CS_ROOM_UPDATE_ROOMTYPE
			chChangeRoomTypeData = 0;
			break;
		case 6:	// CS_ROOM_UPDATE_PLAYERNUM
			chChangePlayerNumData = 0;
			break;
		case 7:	// CS_ROOM_UPDATE_PASSWORD
			chChangePasswordData = 0;
			break;
		case 8:	// CS_ROOM_UPDATE_ROOMSTATE
			chChangeRoomStateData = 0;
			break;
	}
	return iRet;
}

/// <summary>
/// Rejects an empty array or a size larger than the array, then packs into a TdrWriteBuf over the
/// first size bytes. On failure, buffer and usedSize keep the values the caller passed in.
/// </summary>
public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
{
	if(buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	}

	tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(selector, ref destBuf, cutVer);
	if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
	{
		// buffer is reassigned from the write buffer's start pointer, and usedSize becomes the
		// number of bytes written for the chosen payload only.
		buffer = destBuf.getBeginPtr();
		usedSize = destBuf.getUsedSize();
	}

	return iRet;
}

public tsf4g_tdr_csharp.TdrError.ErrorType pack(Int64 selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
{
    // For example, a cutVer of 0 or 700 becomes 659, while 300 is kept and passed on to the nested
    // payload's pack.
    if (0 == cutVer || CURRVERSION < cutVer) {
        cutVer = CURRVERSION;
    } else if (BASEVERSION > cutVer) {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		tsf4g_csharp_interface ins = select(selector);
		if (ins != null) {
			return ins.pack(ref destBuf, cutVer);
		}

		// Scalar payloads: selector 3 writes a UInt64, selector 4 an Int32, and selectors 5 to 8
		// one signed byte each. An unrecognised selector writes nothing and returns TDR_NO_ERROR.
		switch(selector) {
			case 3:	// CS_ROOM_UPDATE_DEL_ROOM
				iRet = destBuf.writeUInt64(ullDeleteRoomData);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				break;
			case 4:	// CS_ROOM_UPDATE_MAP
				iRet = destBuf.writeInt32(iChangeMapIdData);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				break;
			case 5:	// CS_ROOM_UPDATE_ROOMTYPE
				iRet = destBuf.writeInt8(chChangeRoomTypeData);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				break;
			case 6:	// CS_ROOM_UPDATE_PLAYERNUM
				iRet = destBuf.writeInt8(chChangePlayerNumData);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				break;
			case 7:	// CS_ROOM_UPDATE_PASSWORD
				iRet = destBuf.writeInt8(chChangePasswordData);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				break;
			case 8:	// CS_ROOM_UPDATE_ROOMSTATE
				iRet = destBuf.writeInt8(chChangeRoomStateData);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				break;
		}
		return iRet;
	}

	/// <summary>
	/// Unlike pack, this sets usedSize whether or not unpacking succeeded.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(selector, ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	/// <summary>
	/// The selector must be the one used when packing. The stream does not record which payload
	/// follows, so a different selector would read a different number of bytes into a different
	/// field.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(Int64 selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
	{
    if (0 == cutVer || CURRVERSION < cutVer) {
        cutVer = CURRVERSION;
    } else if (BASEVERSION > cutVer) {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		tsf4g_csharp_interface ins = select(selector);
		if (ins != null) {
			return ins.unpack(ref srcBuf, cutVer);
		}

		// Each case reads into the field for its selector. A failed read returns at once, leaving
		// that field in whatever state the read left it.
		switch(selector) {
			case 3:	// CS_ROOM_UPDATE_DEL_ROOM
				iRet = srcBuf.readUInt64(ref ullDeleteRoomData);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				break;
			case 4:	// CS_ROOM_UPDATE_MAP
				iRet = srcBuf.readInt32(ref iChangeMapIdData);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				break;
			case 5:	// CS_ROOM_UPDATE_ROOMTYPE
				iRet = srcBuf.readInt8(ref chChangeRoomTypeData);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				break;
			case 6:	// CS_ROOM_UPDATE_PLAYERNUM
				iRet = srcBuf.readInt8(ref chChangePlayerNumData);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				break;
			case 7:	// CS_ROOM_UPDATE_PASSWORD
				iRet = srcBuf.readInt8(ref chChangePasswordData);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				break;
			case 8:	// CS_ROOM_UPDATE_ROOMSTATE
				iRet = srcBuf.readInt8(ref chChangeRoomStateData);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				break;
		}

		return iRet;
	}
}

/**************************************************************/

// CSUpdateRoomListData
// 房间列表更新信息：对删除或更改的ID的记录

 
public class CSUpdateRoomListData : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	/// <summary>
	/// Identifies the room this update entry refers to; written first on the wire.
	/// </summary>
	public ulong	ullRoomId;
	/// <summary>
	/// Written just before stChangeData and used as its selector, so it must name the payload slot
	/// that was filled in.
	/// </summary>
	public sbyte	chChangeType;
	/// <summary>
	/// Created in the constructor, so pack and unpack can call it without a null check.
	/// </summary>
	public CSRoomChangeData	stChangeData;
	
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 659;
	
	public CSUpdateRoomListData()
	{
		stChangeData = new CSRoomChangeData();
	}
	
	/// <summary>
	/// Performs no initialisation; all fields keep their current values.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}
	
	/// <summary>
	/// Same wrapper as in CSRoomChangeData, but it also treats a null buffer as an invalid
	/// parameter.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

    	    if (0 == cutVer || CURRVERSION < cutVer) {
        	    cutVer = CURRVERSION;
    	    } else if (BASEVERSION > cutVer) {
        	    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    	    }
		
		// The wire order is room id, then change type, then payload. For example, change type 4
		// gives 8 + 1 + 4 = 13 bytes.
		iRet = destBuf.writeUInt64(ullRoomId);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = destBuf.writeInt8(chChangeType);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		{
			// The sbyte is widened to the Int64 selector type. A negative type stays negative,
			// matches no case, and so adds no payload bytes.
			Int64 chChangeTypeTmp = chChangeType;
			iRet = stChangeData.pack(chChangeTypeTmp, ref destBuf, cutVer);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

   	    if (0 == cutVer || CURRVERSION < cutVer) {
   	        cutVer = CURRVERSION;
   	    } else if (BASEVERSION > cutVer) {
   	        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
   	    }
		
		// The change type has to be read before the payload, because it decides which field and
		// how many bytes stChangeData.unpack consumes.
		iRet = srcBuf.readUInt64(ref ullRoomId);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = srcBuf.readInt8(ref chChangeType);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		{
			// The value just read becomes the selector, so any type without a case leaves the
			// entry with no payload and no error.
			Int64 chChangeTypeTmp = chChangeType;
			iRet = stChangeData.unpack(chChangeTypeTmp, ref srcBuf, cutVer);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}

		return iRet;
	}
}

/**************************************************************/

// CSRoomUpdateRoomListNoitfy
// 房间列表更新信息： S2C 房间列表更新

 
public class CSRoomUpdateRoomListNoitfy : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	/// <summary>
	/// Number of entries actually sent. Both pack and unpack accept only values from 0 to 16.
	/// </summary>
	public int	iUpdateDataCount;
	/// <summary>
	/// Only the first iUpdateDataCount entries are serialized; any entries beyond that are ignored.
	/// </summary>
	public CSUpdateRoomListData[]	astUpdateDataList;
	
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 659;
	
	public CSRoomUpdateRoomListNoitfy()
	{
		// Preallocates 16 entries so a sender can fill them by index before setting
		// iUpdateDataCount and packing.
		astUpdateDataList = new CSUpdateRoomListData[16];
		for (int i=0; i<16; ++i)
		{
			astUpdateDataList[i] = new CSUpdateRoomListData();
		}
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

    	    if (0 == cutVer || CURRVERSION < cutVer) {
        	    cutVer = CURRVERSION;
    	    } else if (BASEVERSION > cutVer) {
        	    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    	    }
		
		// The count is written before it is range-checked, so a rejected count still leaves its
		// four bytes in destBuf.
		iRet = destBuf.writeInt32(iUpdateDataCount);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		// A negative count gives TDR_ERR_MINUS_REFER_VALUE, and a count above 16 gives
		// TDR_ERR_REFER_SURPASS_COUNT.
		if (0 > iUpdateDataCount) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (16 < iUpdateDataCount)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// The array can be shorter than 16 after unpack replaces it. For example, if a 3-entry
		// message was unpacked and the count is then set to 5, this returns
		// TDR_ERR_VAR_ARRAY_CONFLICT.
		if(astUpdateDataList.Length < iUpdateDataCount)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
			
		// Entries are packed in array order, and the first failing entry stops the loop.
		for (int i=0; i < iUpdateDataCount; ++i)
		{
			iRet = astUpdateDataList[i].pack(ref destBuf, cutVer);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

   	    if (0 == cutVer || CURRVERSION < cutVer) {
   	        cutVer = CURRVERSION;
   	    } else if (BASEVERSION > cutVer) {
   	        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
   	    }
		
		// The count is validated before any allocation, so a corrupt value cannot size the array
		// beyond 16.
		iRet = srcBuf.readInt32(ref iUpdateDataCount);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		if (0 > iUpdateDataCount) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (16 < iUpdateDataCount)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
			// The array is replaced with exactly iUpdateDataCount fresh entries. After unpacking
			// three entries, its length is 3 and the sixteen preallocated entries are gone.
			astUpdateDataList = new CSUpdateRoomListData[iUpdateDataCount];
		for (int i=0; i<iUpdateDataCount; ++i)
		{
			astUpdateDataList[i] = new CSUpdateRoomListData();
		}
			
		// Entries are read back in the order they were packed. If one fails, the entries after it
		// stay freshly constructed.
		for (int i=0; i < iUpdateDataCount; ++i)
		{
			iRet = astUpdateDataList[i].unpack(ref srcBuf, cutVer);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}

		return iRet;
	}
}

/**************************************************************/

// CSRoomUpdateWeaponInfoReq
// 更新武器信息 C2S

 
public class CSRoomUpdateWeaponInfoReq : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	/// <summary>
	/// Created in the constructor; its pack and unpack are the whole body of this message.
	/// </summary>
	public WeaponDetail	 stMainWeapon;
	
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// This upper bound is lower than the room-list one. For example, a cutVer of 600 is clamped to
	/// 497 before WeaponDetail sees it.
	/// </summary>
	public static readonly uint CURRVERSION = 497;
	
	public CSRoomUpdateWeaponInfoReq()
	{
		stMainWeapon = new WeaponDetail();
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

    	    if (0 == cutVer || CURRVERSION < cutVer) {
        	    cutVer = CURRVERSION;
    	    } else if (BASEVERSION > cutVer) {
        	    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    	    }
		
		// Serializes the weapon with the clamped cut version, so the nested type gets at most 497.
		iRet = stMainWeapon.pack( ref destBuf, cutVer);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

   	    if (0 == cutVer || CURRVERSION < cutVer) {
   	        cutVer = CURRVERSION;
   	    } else if (BASEVERSION > cutVer) {
   	        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
   	    }
		
		// The result of WeaponDetail's unpack is returned as is; this message adds no bytes of its
		// own.
		iRet = stMainWeapon.unpack( ref srcBuf, cutVer );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}
}

/**************************************************************/

// CSRoomUpdateWeaponInfoRsp
// 更新武器信息 S2C

 
public class CSRoomUpdateWeaponInfoRsp : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	/// <summary>
	/// Single unsigned byte. It is the only content of this response, so a packed message is
	/// exactly one byte.
	/// </summary>
	public byte	bReserve;
	
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Both bounds are 1, so any cutVer passed in ends up as 1.
	/// </summary>
	public static readonly uint CURRVERSION = 1;
	
	public CSRoomUpdateWeaponInfoRsp()
	{
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

    	    if (0 == cutVer || CURRVERSION < cutVer) {
        	    cutVer = CURRVERSION;
    	    } else if (BASEVERSION > cutVer) {
        	    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    	    }
		
		// The byte is written unchanged; its value is not checked.
		iRet = destBuf.writeUInt8(bReserve);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

   	    if (0 == cutVer || CURRVERSION < cutVer) {
   	        cutVer = CURRVERSION;
   	    } else if (BASEVERSION > cutVer) {
   	        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
   	    }
		
		// Reads the single byte back. If the buffer is empty, the read returns its error code.
		iRet = srcBuf.readUInt8(ref bReserve);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}
}

/**************************************************************/

// CSRoomUpdateWeaponInfoNotify
// 武器信息更新 S2C 主动通知

 
public class CSRoomUpdateWeaponInfoNotify : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
	/// <summary>
	/// Written before the weapon, eight bytes wide, naming the role whose weapon changed.
	/// </summary>
	public ulong	ullRoleId;
	public WeaponDetail	 stMainWeapon;
	
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 497;
	
	public CSRoomUpdateWeaponInfoNotify()
	{
		stMainWeapon = new WeaponDetail();
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

    	    // Same bound as the request, so a cutVer of 659 from a caller is clamped to 497 here.
    	    if (0 == cutVer || CURRVERSION < cutVer) {
        	    cutVer = CURRVERSION;
    	    } else if (BASEVERSION > cutVer) {
        	    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    	    }
		
		// The wire order is role id, then weapon. unpack reads the same order, so the two must
		// change together.
		iRet = destBuf.writeUInt64(ullRoleId);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = stMainWeapon.pack( ref destBuf, cutVer);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

   	    if (0 == cutVer || CURRVERSION < cutVer) {
   	        cutVer = CURRVERSION;
   	    } else if (BASEVERSION > cutVer) {
   	        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
   	    }
		
		// The role id is read first, so a short buffer fails here before any weapon data is
		// touched.
		iRet = srcBuf.readUInt64(ref ullRoleId);
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
			
		iRet = stMainWeapon.unpack( ref srcBuf, cutVer );
		if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}
}

}
