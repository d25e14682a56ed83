/*
 * Decodes binary records into plain C# objects, with one class per record layout. Every class has
 * the same pair of load methods. The byte-array overload checks the array, wraps it in a
 * TdrReadBuf, passes that reader to the second overload and copies the reader's used size back
 * through usedSize. The reader overload turns off endian handling, clamps the cut version, then
 * reads the public fields in declaration order and returns the first error code it receives.
 * Fields are written in place as they are read, so a failed load leaves earlier fields overwritten
 * and later fields unchanged.
 */
using System;

namespace tdrStruct
{
	/// <summary>
	/// Holds thirteen Int32 fields and no strings or arrays. load reads them in the order they are
	/// declared here, so the declaration order and the read sequence below must always change
	/// together.
	/// </summary>
	public class ResEquipmentConsume:tsf4g_csharp_interface {		
		public Int32 iLevel;
		public Int32 iWhitePieceID;
		public Int32 iWhitePieceNum;
		public Int32 iGreenPieceID;
		public Int32 iGreenPieceNum;
		public Int32 iBluePieceID;
		public Int32 iBluePieceNum;
		public Int32 iPurplePieceID;
		public Int32 iPurplePieceNum;
		public Int32 iOrangePieceID;
		public Int32 iOrangePieceNum;
		public Int32 iNeedGold;
		public Int32 iNeedDiamond;
		public ResEquipmentConsume ()
		{
		}
		/// <summary>
		/// Both versions are 1. The clamp in load therefore turns any requested cut version, 0
		/// included, into 1 before the BASEVERSION test runs.
		/// </summary>
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;
		/// <summary>
		/// Does no setup and always returns TDR_NO_ERROR. The fields keep their C# default of zero
		/// until load assigns them.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return (iRet);
		}

		/// <summary>
		/// Entry point for a raw byte array. size is the number of bytes the reader is given and
		/// may be smaller than the array, so a record can be read from the front of a larger
		/// buffer. usedSize receives the count the reader reports after parsing.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref Byte[] buffer,  Int32 size,  ref Int32 usedSize,  UInt32 cutVer)
		{
			// Rejects a null array, an empty array, or a size larger than the array. On this path
			// usedSize is not written and no field changes.
			if (buffer == null || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			// usedSize is copied even when iRet is an error code. After a failed read it shows how
			// far the reader got, not the length of a complete record.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Reads one record from a reader that the caller supplies. This overload does not check
		/// the buffer itself, and the byte-array overload above relies on it for all decoding.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
		{
			// Runs before any field is read, so this record is decoded with the reader's endian
			// conversion switched off.
			srcBuf.disableEndian();

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// A cut version of 0 means "use the newest". Any value above CURRVERSION is also
			// lowered to it. With the current constants, 0 becomes 1 and 7 becomes 1.
			if (cutVer == 0||CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			
			// If the cut version is still below BASEVERSION after clamping, load returns before
			// any field is touched.
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			// Each read is checked immediately. The first failure returns its code, and the fields
			// after it, through iNeedDiamond, keep their earlier values.
			iRet = srcBuf.readInt32(ref iLevel);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iWhitePieceID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iWhitePieceNum);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iGreenPieceID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iGreenPieceNum);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iBluePieceID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iBluePieceNum);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iPurplePieceID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iPurplePieceNum);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iOrangePieceID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iOrangePieceNum);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iNeedGold);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iNeedDiamond);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			// Reached only when all thirteen reads succeed, so iRet is TDR_NO_ERROR here.
			return iRet;
		}
	}
	
	/// <summary>
	/// Holds fourteen Int32 fields. load reads them strictly in the order they are declared, from
	/// iSpawnId to iSpawnCount, so adding or moving a field means editing both places.
	/// </summary>
	public class ResLevelSpawnData:tsf4g_csharp_interface {		
		public Int32 iSpawnId;
		public Int32 iLevelId;
		public Int32 iAliveBotLimit;
		public Int32 iRequiredSpawnIdDied;
		public Int32 iBotType;
		public Int32 iBotLevel;
		public Int32 iAIType;
		public Int32 iVehicleType;
		public Int32 iVehicleLevel;
		public Int32 iVehicleAIType;
		public Int32 iSpawnPoint;
		public Int32 iSpawnDelay;
		public Int32 iSpawnInterval;
		public Int32 iSpawnCount;
		public ResLevelSpawnData ()
		{
		}
		/// <summary>
		/// Same version pair as the other records in this file. A caller passing 0 or any larger
		/// cut version ends up decoding as version 1.
		/// </summary>
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;
		/// <summary>
		/// No-op initializer that reports success. It leaves every Int32 field at its current
		/// value.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return (iRet);
		}

		/// <summary>
		/// Wraps the given array in a new TdrReadBuf limited to size bytes, delegates to the reader
		/// overload, and returns that overload's result unchanged.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref Byte[] buffer,  Int32 size,  ref Int32 usedSize,  UInt32 cutVer)
		{
			// Guards the TdrReadBuf constructor. A size equal to the array length is accepted, and
			// a size one larger is rejected.
			if (buffer == null || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			// Runs on success and on failure alike, so callers that advance through a larger array
			// by usedSize must check iRet before trusting the offset.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
		{
			// Called on every load, so the reader is always in this mode before the first field,
			// whatever the caller set earlier.
			srcBuf.disableEndian();

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// For example, a request for version 3 is treated as version 1, because nothing newer
			// than CURRVERSION can be decoded.
			if (cutVer == 0||CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			// iSpawnId is read first. A failure here returns before any other field of this record
			// is changed.
			iRet = srcBuf.readInt32(ref iSpawnId);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iLevelId);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iAliveBotLimit);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iRequiredSpawnIdDied);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iBotType);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iBotLevel);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iAIType);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iVehicleType);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iVehicleLevel);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iVehicleAIType);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iSpawnPoint);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iSpawnDelay);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iSpawnInterval);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// iSpawnCount is the last field. A failure here leaves the thirteen fields before it
			// already updated.
			iRet = srcBuf.readInt32(ref iSpawnCount);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			// Returns TDR_NO_ERROR, because every failing read above has already returned.
			return iRet;
		}
	}
	
	/// <summary>
	/// Mixes one signed byte with four strings. Each string is read with a length taken from a
	/// literal in load, and that literal matches the LENGTH_ constant declared next to the field.
	/// </summary>
	public class ResFestivalIndexCfg:tsf4g_csharp_interface {		
		public sbyte chFestivalId;
		public String szFestivalName;
		/// <summary>
		/// Not used by load, which passes its own literal 64. Changing this constant alone does not
		/// change how many bytes are read for szFestivalName.
		/// </summary>
		public static readonly UInt32 LENGTH_szFestivalName = 64;
		public String szIconId;
		public static readonly UInt32 LENGTH_szIconId = 256;
		public String szFestivalTitle1;
		public static readonly UInt32 LENGTH_szFestivalTitle1 = 128;
		public String szFestivalTitle2;
		public static readonly UInt32 LENGTH_szFestivalTitle2 = 128;
		public ResFestivalIndexCfg ()
		{
		}
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;
		/// <summary>
		/// Does not allocate the string fields. They stay null until load assigns them.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return (iRet);
		}

		/// <summary>
		/// Same validation and delegation as the other records. Only the reader overload knows the
		/// layout of this record.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref Byte[] buffer,  Int32 size,  ref Int32 usedSize,  UInt32 cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			// The reader is built over the caller's array and limited to size bytes. No bytes are
			// copied here.
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
		{
			// Set before the one-byte chFestivalId and the strings are read, just as it is for the
			// all-Int32 records.
			srcBuf.disableEndian();

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// Clamps the cut version. With CURRVERSION at 1, every input ends as 1.
			if (cutVer == 0||CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			// chFestivalId is an sbyte, so it is read with readInt8 rather than readInt32.
			iRet = srcBuf.readInt8(ref chFestivalId);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// The literal 64 repeats LENGTH_szFestivalName. If the record layout changes, both
			// values have to be updated together.
			Int32 szFestivalNameLen = 64;
			iRet = srcBuf.readFKString(ref szFestivalName, szFestivalNameLen);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// Passes a length of 256 for the icon string, matching LENGTH_szIconId.
			Int32 szIconIdLen = 256;
			iRet = srcBuf.readFKString(ref szIconId, szIconIdLen);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// Both title strings use 128, matching LENGTH_szFestivalTitle1 and
			// LENGTH_szFestivalTitle2. They are read one after the other, title 1 first.
			Int32 szFestivalTitle1Len = 128;
			iRet = srcBuf.readFKString(ref szFestivalTitle1, szFestivalTitle1Len);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			Int32 szFestivalTitle2Len = 128;
			iRet = srcBuf.readFKString(ref szFestivalTitle2, szFestivalTitle2Len);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			// Reached only after szFestivalTitle2 has been read successfully.
			return iRet;
		}
	}
	
	/// <summary>
	/// Fields of mixed width are read in this exact order: Int32, string of 64, two sbytes, two
	/// Int32s, string of 256, Int32. Moving any declaration without changing load would decode the
	/// wrong bytes into the wrong fields.
	/// </summary>
	public class ResBattleActivityIndexCfg:tsf4g_csharp_interface {		
		public Int32 iFActivityId;
		public String szFActivityName;
		/// <summary>
		/// Documents the length passed for szFActivityName, but load uses its own literal 64
		/// instead of reading this constant.
		/// </summary>
		public static readonly UInt32 LENGTH_szFActivityName = 64;
		public sbyte chFActivityType;
		public sbyte chFestivalId;
		public Int32 iSectionId;
		public Int32 iRoleLevel;
		public String szBackgroundMap;
		public static readonly UInt32 LENGTH_szBackgroundMap = 256;
		public Int32 iMaxChlgTimes;
		public ResBattleActivityIndexCfg ()
		{
		}
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;
		/// <summary>
		/// Returns success without touching any field.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return (iRet);
		}

		/// <summary>
		/// Byte-array entry point. usedSize is only written once the buffer parameters pass the
		/// guard below.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref Byte[] buffer,  Int32 size,  ref Int32 usedSize,  UInt32 cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Decodes the record from the caller's reader, reading strings and integers of different
		/// widths in a fixed order.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
		{
			srcBuf.disableEndian();

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0||CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			// iFActivityId comes first. If it fails, the method returns before the string read.
			iRet = srcBuf.readInt32(ref iFActivityId);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// Read length 64, equal to LENGTH_szFActivityName.
			Int32 szFActivityNameLen = 64;
			iRet = srcBuf.readFKString(ref szFActivityName, szFActivityNameLen);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// The two sbyte fields sit between the first string and the Int32 fields, and they are
			// read with readInt8.
			iRet = srcBuf.readInt8(ref chFActivityType);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt8(ref chFestivalId);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// From here on, two Int32 fields are followed by a 256-length string and a final
			// Int32.
			iRet = srcBuf.readInt32(ref iSectionId);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iRoleLevel);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// Read length 256, equal to LENGTH_szBackgroundMap.
			Int32 szBackgroundMapLen = 256;
			iRet = srcBuf.readFKString(ref szBackgroundMap, szBackgroundMapLen);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// iMaxChlgTimes is read last. Its failure code is returned just like the others.
			iRet = srcBuf.readInt32(ref iMaxChlgTimes);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			return iRet;
		}
	}
	
	/// <summary>
	/// Five scalar Int32 fields are followed by two fixed-size Int32 arrays of 5 and 10 entries.
	/// The arrays are allocated in the constructor and filled in place by load.
	/// </summary>
	public class ResChestToKeyCfg:tsf4g_csharp_interface {		
		public Int32 iId;
		public Int32 iChestId;
		public Int32 iKeyId;
		public Int32 iGemCost;
		public Int32 iRandLootCnt;
		/// <summary>
		/// Must hold at least 5 elements when load runs, because load indexes 0 to 4 without
		/// checking the length. The constructor allocates exactly 5.
		/// </summary>
		public Int32[] LootIdList;
		/// <summary>
		/// Must hold at least 10 elements for the same reason. The constructor allocates 10.
		/// </summary>
		public Int32[] LootShowList;
		/// <summary>
		/// Allocating here is what makes a newly created instance ready for load. Replacing either
		/// array with a shorter one would make load index past its end.
		/// </summary>
		public ResChestToKeyCfg ()
		{
			LootIdList = new Int32[5];
			LootShowList = new Int32[10];
		}
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;
		/// <summary>
		/// Does not reallocate or clear LootIdList and LootShowList. Any values from an earlier
		/// load stay.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return (iRet);
		}

		/// <summary>
		/// Same array check and delegation as the other records in this file.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref Byte[] buffer,  Int32 size,  ref Int32 usedSize,  UInt32 cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Reads the scalar fields first and then the two arrays, element by element.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
		{
			srcBuf.disableEndian();

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// Clamps the cut version. The array lengths do not depend on it.
			if (cutVer == 0||CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			iRet = srcBuf.readInt32(ref iId);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iChestId);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iKeyId);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iGemCost);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// iRandLootCnt is only stored. It does not control how many loot entries are read
			// below.
			iRet = srcBuf.readInt32(ref iRandLootCnt);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// Always reads exactly 5 entries into LootIdList, whatever the value of iRandLootCnt.
			// A failure at entry i4 leaves entries 0 to i4-1 already overwritten.
			for(int i4 = 0; i4 < 5; i4++)
			{
				iRet = srcBuf.readInt32(ref LootIdList[i4]);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			
			// Then always reads exactly 10 entries into LootShowList, starting only after all 5
			// LootIdList entries succeed.
			for(int i5 = 0; i5 < 10; i5++)
			{
				iRet = srcBuf.readInt32(ref LootShowList[i5]);
				if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			

			// Success here means 5 scalars plus 15 array entries were read.
			return iRet;
		}
	}
	
	/// <summary>
	/// Three groups of identical shape follow iID. Each group is a 128-length string followed by
	/// three Int32 fields, and the groups are read in order Lv1, Lv2, Lv3.
	/// </summary>
	public class ResTask:tsf4g_csharp_interface {		
		public Int32 iID;
		public String szLv1Condition;
		/// <summary>
		/// Not read by load. Each group's string read passes its own literal 128.
		/// </summary>
		public static readonly UInt32 LENGTH_szLv1Condition = 128;
		public Int32 iLv1Score;
		public Int32 iLv1Exp;
		public Int32 iLv1Gold;
		public String szLv2Condition;
		public static readonly UInt32 LENGTH_szLv2Condition = 128;
		public Int32 iLv2Score;
		public Int32 iLv2Exp;
		public Int32 iLv2Gold;
		public String szLv3Condition;
		public static readonly UInt32 LENGTH_szLv3Condition = 128;
		public Int32 iLv3Score;
		public Int32 iLv3Exp;
		public Int32 iLv3Gold;
		public ResTask ()
		{
		}
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;
		/// <summary>
		/// Does nothing and always succeeds.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return (iRet);
		}

		/// <summary>
		/// Validates the array and size, then hands off to the reader overload.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref Byte[] buffer,  Int32 size,  ref Int32 usedSize,  UInt32 cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Reads iID and then the three groups in sequence. A failure inside a later group leaves
		/// the earlier groups fully updated.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
		{
			srcBuf.disableEndian();

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0||CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			// iID is the only field outside the three groups.
			iRet = srcBuf.readInt32(ref iID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// Start of the Lv1 group: the condition string, then score, exp and gold.
			Int32 szLv1ConditionLen = 128;
			iRet = srcBuf.readFKString(ref szLv1Condition, szLv1ConditionLen);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iLv1Score);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iLv1Exp);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iLv1Gold);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// Start of the Lv2 group, with the same 128 length and field order as Lv1.
			Int32 szLv2ConditionLen = 128;
			iRet = srcBuf.readFKString(ref szLv2Condition, szLv2ConditionLen);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iLv2Score);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iLv2Exp);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iLv2Gold);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// Start of the Lv3 group. Its last read, iLv3Gold, completes the record.
			Int32 szLv3ConditionLen = 128;
			iRet = srcBuf.readFKString(ref szLv3Condition, szLv3ConditionLen);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iLv3Score);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iLv3Exp);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iLv3Gold);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			// Reached only after all thirteen reads succeed.
			return iRet;
		}
	}
	
	/// <summary>
	/// Five Int32 fields are followed by one string read with length 200. The string is last, so
	/// all the integers are set before it is read.
	/// </summary>
	public class ResSectionIndex:tsf4g_csharp_interface {		
		public Int32 iIndex;
		public Int32 iSectionType;
		public Int32 iNormal;
		public Int32 iHard;
		public Int32 iNightmare;
		public String szDesc;
		/// <summary>
		/// Matches the literal 200 used in load, which does not refer to this constant.
		/// </summary>
		public static readonly UInt32 LENGTH_szDesc = 200;
		public ResSectionIndex ()
		{
		}
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;
		/// <summary>
		/// Reports success and does nothing else.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return (iRet);
		}

		/// <summary>
		/// Byte-array entry point with the same guard and delegation as the other records.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref Byte[] buffer,  Int32 size,  ref Int32 usedSize,  UInt32 cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Reads iIndex, iSectionType, iNormal, iHard and iNightmare as Int32 values, then szDesc.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
		{
			srcBuf.disableEndian();

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0||CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			// A failure on iIndex returns before any other field is written.
			iRet = srcBuf.readInt32(ref iIndex);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iSectionType);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iNormal);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iHard);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iNightmare);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// Uses the same literal 200 as LENGTH_szDesc. Both must change together if the layout
			// changes.
			Int32 szDescLen = 200;
			iRet = srcBuf.readFKString(ref szDesc, szDescLen);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			// Reached only once szDesc has been read successfully.
			return iRet;
		}
	}
	
	/// <summary>
	/// Mixes five strings with six Int32 fields, in a fixed order in which strings and integers
	/// alternate in runs. Each string length literal in load matches its LENGTH_ constant.
	/// </summary>
	public class ResSectionDesc:tsf4g_csharp_interface {		
		public Int32 iID;
		public String szPreName;
		public static readonly UInt32 LENGTH_szPreName = 128;
		public String szName;
		public static readonly UInt32 LENGTH_szName = 64;
		public String szDesc;
		public static readonly UInt32 LENGTH_szDesc = 200;
		public Int32 iRequireSectionId;
		public Int32 iRequireLevel;
		public Int32 iSubLevelCount;
		public String szSubLevelLoadingBg;
		/// <summary>
		/// Both loading strings use 200, as do szDesc and this constant. load passes its own
		/// literals.
		/// </summary>
		public static readonly UInt32 LENGTH_szSubLevelLoadingBg = 200;
		public String szSubLevelLoadingFg;
		public static readonly UInt32 LENGTH_szSubLevelLoadingFg = 200;
		public Int32 iSubLevelLoadType;
		public Int32 iType;
		public ResSectionDesc ()
		{
		}
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;
		/// <summary>
		/// No-op that reports success.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return (iRet);
		}

		/// <summary>
		/// Wraps the array and returns the reader overload's result and used size.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref Byte[] buffer,  Int32 size,  ref Int32 usedSize,  UInt32 cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Reads three strings, three Int32s, two strings and two Int32s, in that order.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
		{
			srcBuf.disableEndian();

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0||CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			iRet = srcBuf.readInt32(ref iID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// szPreName uses 128 and szName uses 64, so the two neighboring strings differ in read
			// length.
			Int32 szPreNameLen = 128;
			iRet = srcBuf.readFKString(ref szPreName, szPreNameLen);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			Int32 szNameLen = 64;
			iRet = srcBuf.readFKString(ref szName, szNameLen);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			Int32 szDescLen = 200;
			iRet = srcBuf.readFKString(ref szDesc, szDescLen);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iRequireSectionId);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iRequireLevel);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// iSubLevelCount is stored only. No read in this method depends on its value.
			iRet = srcBuf.readInt32(ref iSubLevelCount);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// The Bg string is read before the Fg string, each with length 200.
			Int32 szSubLevelLoadingBgLen = 200;
			iRet = srcBuf.readFKString(ref szSubLevelLoadingBg, szSubLevelLoadingBgLen);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			Int32 szSubLevelLoadingFgLen = 200;
			iRet = srcBuf.readFKString(ref szSubLevelLoadingFg, szSubLevelLoadingFgLen);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iSubLevelLoadType);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// iType is the last field read.
			iRet = srcBuf.readInt32(ref iType);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			return iRet;
		}
	}
	
	/// <summary>
	/// Smallest record in the file: two Int32 fields, iID then iNum, with the same load pair as the
	/// larger records.
	/// </summary>
	public class LevelAward:tsf4g_csharp_interface {		
		public Int32 iID;
		public Int32 iNum;
		public LevelAward ()
		{
		}
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;
		/// <summary>
		/// Does nothing and returns success.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(){
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return (iRet);
		}

		/// <summary>
		/// Same guard as the other records. A size of 0 with a non-empty array passes the guard and
		/// is handed to the reader.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref Byte[] buffer,  Int32 size,  ref Int32 usedSize,  UInt32 cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Reads iID and then iNum. If iNum fails, iID has already been overwritten.
		/// </summary>
		public 	tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
		{
			srcBuf.disableEndian();

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0||CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			// First of only two reads in this record.
			iRet = srcBuf.readInt32(ref iID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iNum);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			

			// Returns TDR_NO_ERROR once both fields have been read.
			return iRet;
		}
	}
}
