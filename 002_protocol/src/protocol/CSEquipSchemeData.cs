// GENERATE BEGIN

namespace protocol
{
public class CSEquipSchemeDataRsp
{
	public CSEquipSchemeDataRsp () 
	{
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 447;
	public static readonly uint VERSION_stEquipSchemeSetRsp = 383;
	public static readonly uint VERSION_stEquipSchemeUnlockRsp = 447;

	public tsf4g_tdr_csharp. TdrError.ErrorType construct( long selector )
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface obj = select(selector);
		if (obj != null)
		{
			return obj.construct();
		}
		return ret;
	}
	
	public tsf4g_csharp_interface select( long selector )
	{
		long caseValue = selector;
		if( caseValue < 1 || caseValue > 4)
		{
			return null;
		}

		switch( caseValue )
		{
		case 1:
		{
			if(stEquipSchemeQueryRsp == null)
			{
				stEquipSchemeQueryRsp = new CSEquipSchemeQueryRsp();
			}
			return stEquipSchemeQueryRsp;
		}
		case 2:
		{
			if(stEquipSchemeUpdateRsp == null)
			{
				stEquipSchemeUpdateRsp = new CSEquipSchemeUpdateRsp();
			}
			return stEquipSchemeUpdateRsp;
		}
		case 3:
		{
			if(stEquipSchemeSetRsp == null)
			{
				stEquipSchemeSetRsp = new CSEquipSchemeSetRsp();
			}
			return stEquipSchemeSetRsp;
		}
		case 4:
		{
			if(stEquipSchemeUnlockRsp == null)
			{
				stEquipSchemeUnlockRsp = new CSEquipSchemeUnlockRsp();
			}
			return stEquipSchemeUnlockRsp;
		}

		}

		return null;
	}

	/// <summary>
	/// Checks the caller's array, wraps its first size bytes in a writer and hands off to the
	/// stream overload with the same selector. buffer and usedSize are changed only when packing
	/// succeeds; after an error the caller's reference and count stay as they were.
	/// </summary>
	public tsf4g_tdr_csharp. TdrError.ErrorType pack( long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		// Rejects an empty array and a size larger than the array, e.g. size 64 against a 32-byte
		// array. A size smaller than the array is accepted, and only that many bytes are given to
		// the writer.
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp. TdrWriteBuf destBuf = new tsf4g_tdr_csharp. TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp. TdrError.ErrorType ret = pack(selector, ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			// buffer takes whatever array the writer reports as its start, which is why it is
			// passed by ref.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;
	}
	
	/// <summary>
	/// Clamps the cut version and then lets the chosen member decide what it writes for that
	/// version. Examples: cutVer 0 or 900 becomes 447, while cutVer 383 is kept and passed down
	/// unchanged.
	/// </summary>
	public tsf4g_tdr_csharp. TdrError.ErrorType pack( long selector, ref tsf4g_tdr_csharp. TdrWriteBuf destBuf, uint cutVer )
	{
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;

		// A selector that maps to no member writes zero bytes and still returns success, so the
		// caller gets a valid but empty body.
		tsf4g_csharp_interface obj = select(selector);
		if (obj != null)
		{
			return obj.pack(ref destBuf, cutVer);
		}

		return ret;
	}

	/// <summary>
	/// Unlike pack, usedSize is set whatever the result, so after a failed decode it gives the
	/// reader's used size at the point of failure.
	/// </summary>
	public tsf4g_tdr_csharp. TdrError.ErrorType unpack( long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp. TdrReadBuf srcBuf = new tsf4g_tdr_csharp. TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp. TdrError.ErrorType ret = unpack(selector, ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
	
	/// <summary>
	/// No selector is read from the stream, so the caller must pass the same selector the sender
	/// packed with, or the bytes are decoded as the wrong kind of body.
	/// </summary>
	public tsf4g_tdr_csharp. TdrError.ErrorType unpack( long selector, ref tsf4g_tdr_csharp. TdrReadBuf srcBuf, uint cutVer )
	{
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;

		tsf4g_csharp_interface obj = select(selector);
		if (obj != null)
		{
			// Decodes into the object select returned, so an existing member is overwritten in
			// place rather than replaced.
			return obj.unpack(ref srcBuf, cutVer);
		}

		return ret;
	}

// GENERATE BEGIN

	public CSEquipSchemeQueryRsp stEquipSchemeQueryRsp;

	/// <summary>
	/// Created by select for selector 2. Like the other members, it is null until that selector is
	/// first used.
	/// </summary>
	public CSEquipSchemeUpdateRsp stEquipSchemeUpdateRsp;

	/// <summary>
	/// Created by select for selector 3.
	/// </summary>
	public CSEquipSchemeSetRsp stEquipSchemeSetRsp;

	/// <summary>
	/// Created by select for selector 4.
	/// </summary>
	public CSEquipSchemeUnlockRsp stEquipSchemeUnlockRsp;

// GENERATE END

};

/// <summary>
/// Notification counterpart of the response holder, with one possible body. Only selector 4 maps to
/// a member. Both version limits are 1, so any cutVer is clamped to 1 before it reaches that
/// member.
/// </summary>
public class CSEquipSchemeDataNotify
{
	public CSEquipSchemeDataNotify () 
	{
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	/// <summary>
	/// Creates the unlock member on demand through select and runs its construct. Any selector
	/// other than 4 creates nothing and returns success.
	/// </summary>
	public tsf4g_tdr_csharp. TdrError.ErrorType construct( long selector )
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface obj = select(selector);
		if (obj != null)
		{
			return obj.construct();
		}
		return ret;
	}
	
	/// <summary>
	/// Only 4 passes. For example, selector 1 returns null, so pack writes nothing and unpack reads
	/// nothing, and both report success.
	/// </summary>
	public tsf4g_csharp_interface select( long selector )
	{
		long caseValue = selector;
		if( caseValue != 4)
		{
			return null;
		}

		switch( caseValue )
		{
		case 4:
		{
			if(stEquipSchemeUnlockNotify == null)
			{
				stEquipSchemeUnlockNotify = new CSEquipSchemeUnlockNotify();
			}
			return stEquipSchemeUnlockNotify;
		}

		}

		return null;
	}

	/// <summary>
	/// Same contract as the response holder: buffer and usedSize are replaced only when packing
	/// succeeds.
	/// </summary>
	public tsf4g_tdr_csharp. TdrError.ErrorType pack( long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp. TdrWriteBuf destBuf = new tsf4g_tdr_csharp. TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp. TdrError.ErrorType ret = pack(selector, ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;
	}
	
	/// <summary>
	/// With BASEVERSION and CURRVERSION both 1, a cutVer of 0, 1 or 447 ends up as 1 here.
	/// </summary>
	public tsf4g_tdr_csharp. TdrError.ErrorType pack( long selector, ref tsf4g_tdr_csharp. TdrWriteBuf destBuf, uint cutVer )
	{
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;

		tsf4g_csharp_interface obj = select(selector);
		if (obj != null)
		{
			return obj.pack(ref destBuf, cutVer);
		}

		return ret;
	}

	/// <summary>
	/// usedSize is written even when decoding fails.
	/// </summary>
	public tsf4g_tdr_csharp. TdrError.ErrorType unpack( long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp. TdrReadBuf srcBuf = new tsf4g_tdr_csharp. TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp. TdrError.ErrorType ret = unpack(selector, ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
	
	/// <summary>
	/// The selector must come from the same operation byte the sender used, because this method
	/// reads no selector of its own.
	/// </summary>
	public tsf4g_tdr_csharp. TdrError.ErrorType unpack( long selector, ref tsf4g_tdr_csharp. TdrReadBuf srcBuf, uint cutVer )
	{
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;

		tsf4g_csharp_interface obj = select(selector);
		if (obj != null)
		{
			return obj.unpack(ref srcBuf, cutVer);
		}

		return ret;
	}

// GENERATE BEGIN

	public CSEquipSchemeUnlockNotify stEquipSchemeUnlockNotify;

// GENERATE END

};

/// <summary>
/// Request envelope made of a signed operation byte followed by the request body chosen by that
/// byte. The constructor creates the body holder so that pack and unpack can call it without a null
/// check. construct leaves both fields untouched.
/// </summary>
public class CSEquipSchemeGameReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSEquipSchemeGameReq () 
	{
		stEquipSchemeDataReq = new CSEquipSchemeDataReq();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 447;

	/// <summary>
	/// Only reports success and resets nothing, so a reused instance keeps its previous chOperation
	/// and body.
	/// </summary>
	public tsf4g_tdr_csharp. TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	public tsf4g_tdr_csharp. TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		// Unlike the holder classes, this overload tests for a null array and reports it as an
		// invalid-buffer error.
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp. TdrWriteBuf destBuf = new tsf4g_tdr_csharp. TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp. TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;
	}
	
	public tsf4g_tdr_csharp. TdrError.ErrorType pack( ref tsf4g_tdr_csharp. TdrWriteBuf destBuf, uint cutVer )
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The operation byte goes out before the body because the reader needs it to pick which
		// body to decode.
		ret = destBuf.writeInt8(chOperation);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		// Widening sbyte to long keeps the sign, so an operation byte of -1 becomes selector -1,
		// not 255.
		long selector1 = chOperation;
		ret = stEquipSchemeDataReq.pack( selector1, ref destBuf, cutVer);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			
	
		return ret;
	}

	/// <summary>
	/// usedSize is set whether or not decoding succeeds.
	/// </summary>
	public tsf4g_tdr_csharp. TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp. TdrReadBuf srcBuf = new tsf4g_tdr_csharp. TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp. TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
	
	public tsf4g_tdr_csharp. TdrError.ErrorType unpack( ref tsf4g_tdr_csharp. TdrReadBuf srcBuf, uint cutVer )
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Reading chOperation first sets the field that chooses the body. A failed read returns
		// before the body holder is touched.
		ret = srcBuf.readInt8(ref chOperation);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		// The selector is the value just read, so the body is decoded as the kind the sender
		// announced.
		long selector1 = chOperation;
		ret = stEquipSchemeDataReq.unpack( selector1, ref srcBuf, cutVer);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			
		return ret;
	}

// GENERATE BEGIN

	public sbyte chOperation;

	public CSEquipSchemeDataReq stEquipSchemeDataReq;

// GENERATE END

};

/// <summary>
/// Response envelope laid out as a 32-bit iEno, then the operation byte, then the response body
/// picked by that byte. Example: chOperation 3 gives 4 + 1 header bytes followed by whatever
/// stEquipSchemeSetRsp writes, and chOperation 7 gives the 5 header bytes alone.
/// </summary>
public class CSEquipSchemeGameRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSEquipSchemeGameRsp () 
	{
		// Only the holder is created here. Its members appear when select first asks for them
		// during pack, unpack or construct.
		stEquipSchemeDataRsp = new CSEquipSchemeDataRsp();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 447;

	public tsf4g_tdr_csharp. TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	public tsf4g_tdr_csharp. TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp. TdrWriteBuf destBuf = new tsf4g_tdr_csharp. TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp. TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;
	}
	
	public tsf4g_tdr_csharp. TdrError.ErrorType pack( ref tsf4g_tdr_csharp. TdrWriteBuf destBuf, uint cutVer )
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// iEno is written first and unpack reads it first. Changing the order on one side only
		// shifts every later field.
		ret = destBuf.writeInt32(iEno);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		ret = destBuf.writeInt8(chOperation);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		// The selector is the field just written, so the body always matches the byte the reader
		// will see.
		long selector1 = chOperation;
		ret = stEquipSchemeDataRsp.pack( selector1, ref destBuf, cutVer);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			
	
		return ret;
	}

	/// <summary>
	/// usedSize is updated even on failure, unlike the pack overload.
	/// </summary>
	public tsf4g_tdr_csharp. TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp. TdrReadBuf srcBuf = new tsf4g_tdr_csharp. TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp. TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
	
	public tsf4g_tdr_csharp. TdrError.ErrorType unpack( ref tsf4g_tdr_csharp. TdrReadBuf srcBuf, uint cutVer )
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// A failed read of iEno stops decoding before chOperation is read, so chOperation keeps
		// its old value.
		ret = srcBuf.readInt32(ref iEno);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		ret = srcBuf.readInt8(ref chOperation);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		// After this call, chOperation holds the received value and the matching member holds the
		// decoded body. Members for other selectors keep whatever they held before.
		long selector1 = chOperation;
		ret = stEquipSchemeDataRsp.unpack( selector1, ref srcBuf, cutVer);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			
		return ret;
	}

// GENERATE BEGIN

	public int iEno;

	/// <summary>
	/// Shared by the wire and the body holder. Its value picks which CSEquipSchemeDataRsp member is
	/// packed or filled.
	/// </summary>
	public sbyte chOperation;

	public CSEquipSchemeDataRsp stEquipSchemeDataRsp;

// GENERATE END

};

/// <summary>
/// Notification envelope with an operation byte followed by a body from CSEquipSchemeDataNotify.
/// Only chOperation 4 carries a body, so any other value puts a single byte on the wire.
/// </summary>
public class CSEquipSchemeGameNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSEquipSchemeGameNotify () 
	{
		// Created up front, so pack and unpack can use the holder directly. The unlock member
		// inside it is still created lazily.
		stEquipSchemeDataNotify = new CSEquipSchemeDataNotify();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public tsf4g_tdr_csharp. TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	public tsf4g_tdr_csharp. TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp. TdrWriteBuf destBuf = new tsf4g_tdr_csharp. TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp. TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;
	}
	
	/// <summary>
	/// cutVer is clamped to 1 here, so the body holder always receives 1.
	/// </summary>
	public tsf4g_tdr_csharp. TdrError.ErrorType pack( ref tsf4g_tdr_csharp. TdrWriteBuf destBuf, uint cutVer )
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The operation byte must come before the body, since unpack uses it to choose the body.
		ret = destBuf.writeInt8(chOperation);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		long selector1 = chOperation;
		ret = stEquipSchemeDataNotify.pack( selector1, ref destBuf, cutVer);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			
	
		return ret;
	}

	public tsf4g_tdr_csharp. TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		// The reader covers only the first size bytes of the array.
		tsf4g_tdr_csharp. TdrReadBuf srcBuf = new tsf4g_tdr_csharp. TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp. TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
	
	public tsf4g_tdr_csharp. TdrError.ErrorType unpack( ref tsf4g_tdr_csharp. TdrReadBuf srcBuf, uint cutVer )
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// On a failed read the method returns at once, and the body holder is not consulted.
		ret = srcBuf.readInt8(ref chOperation);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		long selector1 = chOperation;
		ret = stEquipSchemeDataNotify.unpack( selector1, ref srcBuf, cutVer);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			
		return ret;
	}

// GENERATE BEGIN

	public sbyte chOperation;

	/// <summary>
	/// Packed and filled through select with the operation byte as selector.
	/// </summary>
	public CSEquipSchemeDataNotify stEquipSchemeDataNotify;

// GENERATE END

};

/// <summary>
/// Flat request of four fixed-size fields and no selector. It always encodes as one byte plus three
/// 32-bit values, 1 + 4 + 4 + 4 = 13 bytes, in the order chOperation, iOpIdx, iLansID, iWeaponID.
/// </summary>
public class CSLansOptSchemeChangeReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSLansOptSchemeChangeReq () 
	{
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public tsf4g_tdr_csharp. TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	public tsf4g_tdr_csharp. TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp. TdrWriteBuf destBuf = new tsf4g_tdr_csharp. TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp. TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;
	}
	
	public tsf4g_tdr_csharp. TdrError.ErrorType pack( ref tsf4g_tdr_csharp. TdrWriteBuf destBuf, uint cutVer )
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The field order here must match unpack exactly, and each write stops the sequence at its
		// first error.
		ret = destBuf.writeInt8(chOperation);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		ret = destBuf.writeInt32(iOpIdx);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		ret = destBuf.writeInt32(iLansID);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		ret = destBuf.writeInt32(iWeaponID);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			
		return ret;
	}

	public tsf4g_tdr_csharp. TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp. TdrReadBuf srcBuf = new tsf4g_tdr_csharp. TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp. TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
	
	/// <summary>
	/// Reads into this object's own fields. If a read fails partway, earlier fields already hold
	/// new values and later ones keep their old values.
	/// </summary>
	public tsf4g_tdr_csharp. TdrError.ErrorType unpack( ref tsf4g_tdr_csharp. TdrReadBuf srcBuf, uint cutVer )
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Read order mirrors the pack order: byte first, then the three 32-bit fields.
		ret = srcBuf.readInt8(ref chOperation);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		ret = srcBuf.readInt32(ref iOpIdx);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		ret = srcBuf.readInt32(ref iLansID);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		ret = srcBuf.readInt32(ref iWeaponID);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			
		return ret;
	}

// GENERATE BEGIN

	public sbyte chOperation;

	public int iOpIdx;

	public int iLansID;

	public int iWeaponID;

// GENERATE END

};

/// <summary>
/// Notification with a 32-bit iEno followed by a nested LansOptInfoEx. The constructor creates the
/// nested object so pack and unpack can call it directly.
/// </summary>
public class CSLansOptSchemeChangeNtf : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSLansOptSchemeChangeNtf () 
	{
		stLansOptInfoEx = new LansOptInfoEx();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public tsf4g_tdr_csharp. TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	public tsf4g_tdr_csharp. TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp. TdrWriteBuf destBuf = new tsf4g_tdr_csharp. TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp. TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (ret == tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;
	}
	
	public tsf4g_tdr_csharp. TdrError.ErrorType pack( ref tsf4g_tdr_csharp. TdrWriteBuf destBuf, uint cutVer )
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// iEno precedes the nested struct on the wire, and unpack reads it in the same order.
		ret = destBuf.writeInt32(iEno);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		// The nested struct receives the clamped cutVer, which is always 1 here because both
		// version limits of this class are 1.
		ret = stLansOptInfoEx.pack(ref destBuf, cutVer);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			
		return ret;
	}

	public tsf4g_tdr_csharp. TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		// The reader is limited to the first size bytes, and usedSize reports what it consumed
		// even if decoding fails.
		tsf4g_tdr_csharp. TdrReadBuf srcBuf = new tsf4g_tdr_csharp. TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp. TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
	
	public tsf4g_tdr_csharp. TdrError.ErrorType unpack( ref tsf4g_tdr_csharp. TdrReadBuf srcBuf, uint cutVer )
	{
		tsf4g_tdr_csharp. TdrError.ErrorType ret = tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp. TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt32(ref iEno);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			

		// Decodes into the existing stLansOptInfoEx instance, so a reused message has it
		// overwritten in place.
		ret = stLansOptInfoEx.unpack(ref srcBuf, cutVer);
		if (ret != tsf4g_tdr_csharp. TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
			
		return ret;
	}

// GENERATE BEGIN

	public int iEno;

	/// <summary>
	/// Set in the constructor and used by both pack and unpack with no null check.
	/// </summary>
	public LansOptInfoEx stLansOptInfoEx;

// GENERATE END

};

// GENERATE END

}

// GENERATE END
