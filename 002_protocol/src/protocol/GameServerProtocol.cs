/*
 * Packs and unpacks game-session messages to and from the binary TDR format. They are a forbid
 * request, a forbid response holding a count-prefixed list of items, and a game-end request made
 * of a battle brief, a battle record and a sequence value. Every class has a byte-array
 * pack/unpack pair that checks the buffer, wraps it in a TdrWriteBuf or TdrReadBuf and hands off
 * to the buffer overload. Nested classes call that overload directly, so all fields share one
 * cursor. That overload clamps cutVer to the class's own versions, then writes or reads fields in
 * declaration order, skipping any field whose VERSION_ constant is above cutVer. Unpack must read
 * exactly what pack wrote for the same cutVer, so field order and version gates on both sides have
 * to change together.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// Message whose whole wire body is the one signed byte chType, so it packs to a single byte at
	/// any accepted cutVer.
	/// </summary>
	public class CSGameForbidReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public sbyte chType;
		public CSGameForbidReq()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Does no initialisation and always reports success; fields keep what the constructor or
		/// an earlier unpack left in them.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		/// <summary>
		/// Rejects a null or empty array and a size larger than the array, then packs into the
		/// first size bytes. buffer and usedSize are only assigned when packing succeeds, so after
		/// an error usedSize keeps the caller's earlier value.
		/// </summary>
		public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet= pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0, or one newer than CURRVERSION, selects the current layout; here both
			// 0 and 5 become 1.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeInt8(chType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}


		// ---- UnPack Procedure

		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet= unpack(ref srcBuf, cutVer);
			// Unlike pack, usedSize is assigned even when unpacking fails, giving how far the
			// reader got before the error.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt8(ref chType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}
	}

	/// <summary>
	/// Response sent as a 32-bit count followed by that many packed ForbidResItem entries, at most
	/// 200.
	/// </summary>
	public class CSGameForbidRes : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iForbidNum;
		public ForbidResItem[] astRes;
		public CSGameForbidRes()
		{
			// All 200 slots are filled with items so a caller can set iForbidNum and fill astRes
			// in place before packing.
			astRes = new ForbidResItem[200];
			for( int i = 0; i < 200; i ++  )
			{
				astRes[i] = new ForbidResItem();
			}
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet= pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeInt32(iForbidNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// The count is already on the wire when it is checked: it must lie in 0..200 and not
			// exceed astRes.Length, or packing stops with the matching error.
			if( 0 > iForbidNum )
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if( 200 < iForbidNum )
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// This can trip after an unpack, which shrinks astRes to the received count: unpacking
			// 3 items and then raising iForbidNum to 5 fails here because 3 < 5.
			if (astRes.Length < iForbidNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			// Only the first iForbidNum entries are written; later slots are ignored.
			for(int i0=0; i0< iForbidNum; ++i0) 
			{
				// Each item receives the same cutVer, so nested layouts follow the version the
				// caller chose.
				iRet = astRes[i0].pack(ref destBuf, cutVer);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}


		// ---- UnPack Procedure

		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet= unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref iForbidNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// The received count is range checked before any allocation, so a bad count never
			// sizes astRes.
			if( 0 > iForbidNum )
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if( 200 < iForbidNum )
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// astRes is replaced with exactly iForbidNum fresh items, dropping the 200-slot array
			// and earlier contents; a count of 0 leaves an empty array.
			astRes = new ForbidResItem[iForbidNum];
			for( int i = 0; i < iForbidNum; i ++  )
			{
				astRes[i] = new ForbidResItem();
			}
			for (int i0 = 0; i0 < iForbidNum; ++i0)
			{
				// If an item fails part way, the earlier items are filled and the rest stay
				// default-constructed.
				iRet = astRes[i0].unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}
	}

	/// <summary>
	/// Battle summary. It packs fixed-size fields, three task-state bytes, a count-prefixed item
	/// list of at most 8, and gold, then later fields: two timings from version 80, a kill count
	/// from 81 and a length-prefixed map name from 282.
	/// </summary>
	public class BattleBrief : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iLevelId;
		public byte bPass;
		public byte bStar;
		public int iHeadShot;
		public int iMultiKill;
		public int iScore;
		public int iGameTime;
		public sbyte[] szTaskState;
		public int iItemUseCnt;
		public PropItem[] astItems;
		public int iGold;
		public int iLoadingAndDelaySendTime;
		public int iPauseTime;
		public int iKillCount;
		public byte[] szPVEMapName;
		public BattleBrief()
		{
			// Pack and unpack index szTaskState at 0..2 directly, so it must keep at least three
			// elements.
			szTaskState = new sbyte[3];
			astItems = new PropItem[8];
			for( int i = 0; i < 8; i ++  )
			{
				astItems[i] = new PropItem();
			}
			szPVEMapName = new byte[128];
		}

		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// CURRVERSION equals VERSION_szPVEMapName, the newest field, so packing at the current
		/// version includes every field.
		/// </summary>
		public static readonly uint CURRVERSION = 282;
		public static readonly uint VERSION_iLoadingAndDelaySendTime = 80;
		public static readonly uint VERSION_iPauseTime = 80;
		public static readonly uint VERSION_iKillCount = 81;
		public static readonly uint VERSION_szPVEMapName = 282;
		/// <summary>
		/// Largest map-name count the unpacker accepts, terminator included.
		/// </summary>
		public static readonly uint LENGTH_szPVEMapName = 128;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet= pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// iLevelId through szTaskState form a fixed block written at every cutVer: 4 + 1 + 1 +
			// 4 * 4 + 3 = 25 bytes, in this order.
			iRet = destBuf.writeInt32(iLevelId);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt8(bPass);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt8(bStar);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iHeadShot);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iMultiKill);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iScore);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iGameTime);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			for(int i0=0; i0< 3; ++i0) 
			{
				iRet = destBuf.writeInt8(szTaskState[i0]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			iRet = destBuf.writeInt32(iItemUseCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// The item count obeys the same rules as in CSGameForbidRes, with a limit of 8 and
			// astItems.Length.
			if( 0 > iItemUseCnt )
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if( 8 < iItemUseCnt )
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if (astItems.Length < iItemUseCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			for(int i0=0; i0< iItemUseCnt; ++i0) 
			{
				iRet = astItems[i0].pack(ref destBuf, cutVer);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			iRet = destBuf.writeInt32(iGold);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// Version gates use the already clamped cutVer. At 80 both timing fields are written
			// but not iKillCount, at 81 iKillCount is added, and the map name needs 282.
			if (VERSION_iLoadingAndDelaySendTime <= cutVer)
			{
				iRet = destBuf.writeInt32(iLoadingAndDelaySendTime);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			if (VERSION_iPauseTime <= cutVer)
			{
				iRet = destBuf.writeInt32(iPauseTime);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			if (VERSION_iKillCount <= cutVer)
			{
				iRet = destBuf.writeInt32(iKillCount);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			if (VERSION_szPVEMapName <= cutVer)
			{
				// The map name is length-prefixed: its offset is remembered and 4 bytes reserved,
				// then the string is written and the prefix filled in afterwards.
				int szPVEMapName_iOff = destBuf.getUsedSize();
				iRet = destBuf.reserve(4);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				int szPVEMapName_iBegin = destBuf.getUsedSize();
				// The name must be under 128 bytes so that it and its terminating zero fit the
				// 128-byte field; 128 non-zero bytes are rejected.
				int szPVEMapName_iSize =     TdrTypeUtil.cstrlen(szPVEMapName);
				if (szPVEMapName_iSize >= 128)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}

				iRet = destBuf.writeCString(szPVEMapName, szPVEMapName_iSize);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

				// A zero byte is written after the characters, so the wire always carries the
				// terminator.
				iRet = destBuf.writeUInt8(0);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

				// The prefix counts characters plus terminator. For a three-character name cstrlen
				// gives 3, four bytes are written, and 4 is stored at the reserved offset.
				int szPVEMapName_iCount = destBuf.getUsedSize() - szPVEMapName_iBegin;
				iRet = destBuf.writeUInt32((uint)szPVEMapName_iCount, szPVEMapName_iOff);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

			}

			return iRet;
		}


		// ---- UnPack Procedure

		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet= unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref iLevelId);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt8(ref bPass);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt8(ref bStar);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iHeadShot);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iMultiKill);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iScore);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iGameTime);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			for (int i0 = 0; i0 < 3; ++i0)
			{
				iRet = srcBuf.readInt8(ref szTaskState[i0]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			iRet = srcBuf.readInt32(ref iItemUseCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// Range checks come before allocation, as in pack, limiting astItems to 8.
			if( 0 > iItemUseCnt )
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if( 8 < iItemUseCnt )
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// astItems becomes exactly the received count, so a later pack with a larger
			// iItemUseCnt needs a new array first.
			astItems = new PropItem[iItemUseCnt];
			for( int i = 0; i < iItemUseCnt; i ++  )
			{
				astItems[i] = new PropItem();
			}
			for (int i0 = 0; i0 < iItemUseCnt; ++i0)
			{
				iRet = astItems[i0].unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			iRet = srcBuf.readInt32(ref iGold);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// For older layouts these three fields are set to 0 instead of keeping earlier values,
			// so a reused object matches a fresh one here.
			if (VERSION_iLoadingAndDelaySendTime <= cutVer)
			{
				iRet = srcBuf.readInt32(ref iLoadingAndDelaySendTime);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
				iLoadingAndDelaySendTime = 0;
			}

			if (VERSION_iPauseTime <= cutVer)
			{
				iRet = srcBuf.readInt32(ref iPauseTime);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
				iPauseTime = 0;
			}

			if (VERSION_iKillCount <= cutVer)
			{
				iRet = srcBuf.readInt32(ref iKillCount);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
				iKillCount = 0;
			}

			// Below 282 there is no else branch, so szPVEMapName keeps whatever it held before
			// this call.
			if (VERSION_szPVEMapName <= cutVer)
			{
				
				uint szPVEMapName_iCount = 0;
				iRet = srcBuf.readUInt32(ref szPVEMapName_iCount);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				
				// The declared length must fit in the unread bytes before anything is copied.
				if (szPVEMapName_iCount > srcBuf.getLeftSize())
				{
	                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
				}
				
				// The array only grows, and only up to 128 bytes. If it is already long enough it
				// is reused, and bytes past the count keep their older contents.
				if (szPVEMapName_iCount > szPVEMapName.GetLength(0))
				{
					if (szPVEMapName_iCount <= LENGTH_szPVEMapName)
					{
						szPVEMapName = new byte[szPVEMapName_iCount];
					}
					else
					{
	                	return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
					}
				}
	
				// Even an empty name carries its terminator, so the smallest valid count is 1 and
				// 0 is rejected.
				if (szPVEMapName_iCount < 1)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
				}
	
				iRet = srcBuf.readCString(ref szPVEMapName, (int)szPVEMapName_iCount);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
								
				// The last counted byte must be the terminator.
				if (szPVEMapName[szPVEMapName_iCount-1] !=0)
				{
	               return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
				}
									
				// The first zero must also be the last counted byte: count 4 with a, b, c, 0
				// passes since 3 + 1 = 4, but count 4 with a, 0, c, 0 fails since 1 + 1 = 2.
				int szPVEMapName_iCountLocal =  TdrTypeUtil.cstrlen(szPVEMapName) + 1;   
				if (szPVEMapName_iCount != szPVEMapName_iCountLocal)
				{
	                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
				}
								
			}

			return iRet;
		}
	}

	/// <summary>
	/// Recording of one battle: level, start time, role id and event count, then iLen stream bytes
	/// (at most 153600) and, from version 69, a nested ClientSecRoundEnd.
	/// </summary>
	public class BattleRecord : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iLevel_id;
		public uint dwStart_time;
		public UInt64 ullRole_id;
		public int iEvent_cnt;
		public int iLen;
		public byte[] szEvents_stream;
		public ClientSecRoundEnd stClientSecRoundEnd;
		public BattleRecord()
		{
			// The full-size stream array exists up front so pack can fill it in place; unpack
			// replaces it.
			szEvents_stream = new byte[153600];
			stClientSecRoundEnd = new ClientSecRoundEnd();
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 681;
		public static readonly uint VERSION_stClientSecRoundEnd = 69;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet= pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeInt32(iLevel_id);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt32(dwStart_time);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt64(ullRole_id);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// iEvent_cnt is a plain value on the wire; only iLen decides how many stream bytes
			// follow.
			iRet = destBuf.writeInt32(iEvent_cnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(iLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// iLen, already written, must be in 0..153600 and no longer than szEvents_stream.
			if( 0 > iLen )
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if( 153600 < iLen )
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if (szEvents_stream.Length < iLen)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			// The stream goes out one byte per call, and the first failing write stops packing.
			for(int i0=0; i0< iLen; ++i0) 
			{
				iRet = destBuf.writeUInt8(szEvents_stream[i0]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			if (VERSION_stClientSecRoundEnd <= cutVer)
			{
				// The nested struct gets the same cutVer and applies its own version rules to it.
				iRet = stClientSecRoundEnd.pack(ref destBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}


		// ---- UnPack Procedure

		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet= unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref iLevel_id);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt32(ref dwStart_time);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt64(ref ullRole_id);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iEvent_cnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			if( 0 > iLen )
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if( 153600 < iLen )
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// szEvents_stream is replaced with an array of exactly iLen bytes.
			szEvents_stream = new byte[iLen];
			for (int i0 = 0; i0 < iLen; ++i0)
			{
				iRet = srcBuf.readUInt8(ref szEvents_stream[i0]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			// At cutVer 68 or lower the nested block is skipped on both sides; unpack then calls
			// construct on the existing stClientSecRoundEnd instead of reading it.
			if (VERSION_stClientSecRoundEnd <= cutVer)
			{
				iRet = stClientSecRoundEnd.unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
				iRet = stClientSecRoundEnd.construct();
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}
	}

	/// <summary>
	/// Game-end request: a BattleBrief, then a BattleRecord, then from version 98 a 64-bit sequence
	/// value, all packed back to back with no separators.
	/// </summary>
	public class CSGameEndReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public BattleBrief stBattleBrief;
		public BattleRecord stBattleRecord;
		public UInt64 ullTCPSequency;
		public CSGameEndReq()
		{
			stBattleBrief = new BattleBrief();
			stBattleRecord = new BattleRecord();
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 681;
		public static readonly uint VERSION_ullTCPSequency = 98;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet= pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Both nested objects get cutVer clamped to 681, and each clamps it again to its own
			// CURRVERSION: at 681 BattleBrief packs its 282 layout while BattleRecord uses 681.
			iRet = stBattleBrief.pack(ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// The record starts right after the brief's bytes, so the brief's variable-length
			// parts decide where it begins.
			iRet = stBattleRecord.pack(ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// At cutVer 90 the brief includes iKillCount but no map name, the record includes its
			// nested block, and this sequence value is left out.
			if (VERSION_ullTCPSequency <= cutVer)
			{
				iRet = destBuf.writeUInt64(ullTCPSequency);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}


		// ---- UnPack Procedure

		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet= unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Unpacking must use the cutVer used for packing; a different one shifts the offset of
			// every later field.
			iRet = stBattleBrief.unpack(ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = stBattleRecord.unpack(ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			if (VERSION_ullTCPSequency <= cutVer)
			{
				iRet = srcBuf.readUInt64(ref ullTCPSequency);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
				// Older layouts reset ullTCPSequency to 0 instead of keeping an earlier value.
				ullTCPSequency = 0;
			}

			return iRet;
		}
	}

}
