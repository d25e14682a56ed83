/*
 * Decodes one record of 29 fields from a TDR read buffer: ten strings read with fixed lengths of
 * 64, 128 or 200, fourteen 32-bit integers, a float, an unsigned byte, an unsigned 16-bit value
 * and two signed 16-bit values. The byte-array load checks its arguments, wraps them in a
 * TdrReadBuf and hands off to the buffer load, which clamps the cut version and reads every field
 * in the order the fields are declared below. The reads carry no tags, so their order is the
 * record layout: moving or inserting one read shifts every later field.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResMultiPlayerMap : tsf4g_csharp_interface
	{
		public ResMultiPlayerMap()
		{
		}
	
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
	
		public  TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref byte[]buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			// Rejects a null array, an empty array or a size larger than the array; on this early
			// return usedSize keeps the caller's value.
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
	
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType ret = load(ref srcBuf,cutVer);
			// usedSize is taken from the buffer even when the nested load failed, so on error it
			// reports how far decoding got before stopping.
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
	
		public TdrError.ErrorType load(
			ref TdrReadBuf srcBuf,
			uint cutVer)
		{
			// Endian handling is switched off on the buffer before the first read; every load in
			// these record types makes the same call on the buffer it is given.
			srcBuf.disableEndian();
	
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			// A cut version of 0 or one above CURRVERSION is replaced by CURRVERSION, so 0 and 7
			// both become 1 and 1 stays 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			// With both constants at 1 the clamped value is always 1 and this return never
			// happens; it only matters once the constants differ and a caller passes a nonzero
			// version below BASEVERSION.
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			//iID
			ret = srcBuf.readInt32(ref iID);
			// Each failed read returns at once: fields already read keep their new values and
			// later fields keep what they held before, so a failed load leaves the object partly
			// updated.
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//szScenePath
			//calc
			int iLenOfszScenePath = 128;
			ret = srcBuf.readFKString(ref szScenePath,iLenOfszScenePath);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//szPrefabPath
			//calc
			int iLenOfszPrefabPath = 128;
			ret = srcBuf.readFKString(ref szPrefabPath,iLenOfszPrefabPath);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//szPrePicPrefabPath
			//calc
			int iLenOfszPrePicPrefabPath = 128;
			ret = srcBuf.readFKString(ref szPrePicPrefabPath,iLenOfszPrePicPrefabPath);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//szName
			//calc
			int iLenOfszName = 64;
			// szName uses length 64 and szDesc below uses 200, unlike the 128 of the path strings;
			// each length is part of the layout, so a wrong value shifts every field after it.
			ret = srcBuf.readFKString(ref szName,iLenOfszName);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//szDesc
			//calc
			int iLenOfszDesc = 200;
			ret = srcBuf.readFKString(ref szDesc,iLenOfszDesc);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//szIcon
			//calc
			int iLenOfszIcon = 128;
			ret = srcBuf.readFKString(ref szIcon,iLenOfszIcon);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//szLoadingImage
			//calc
			int iLenOfszLoadingImage = 128;
			ret = srcBuf.readFKString(ref szLoadingImage,iLenOfszLoadingImage);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//szMiniMapPath
			//calc
			int iLenOfszMiniMapPath = 128;
			ret = srcBuf.readFKString(ref szMiniMapPath,iLenOfszMiniMapPath);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iRequireLevel
			ret = srcBuf.readInt32(ref iRequireLevel);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iIsServerForbid
			ret = srcBuf.readInt32(ref iIsServerForbid);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iMinPlayerCount
			ret = srcBuf.readInt32(ref iMinPlayerCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iMaxPlayerCount
			ret = srcBuf.readInt32(ref iMaxPlayerCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iWinScore_1
			ret = srcBuf.readInt32(ref iWinScore_1);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iWinScore_2
			ret = srcBuf.readInt32(ref iWinScore_2);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iFix4V4WinScore
			ret = srcBuf.readInt32(ref iFix4V4WinScore);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iFreeMove3V3WinScore
			ret = srcBuf.readInt32(ref iFreeMove3V3WinScore);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iFreeMove5V5WinScore
			ret = srcBuf.readInt32(ref iFreeMove5V5WinScore);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iTimeLimit
			ret = srcBuf.readInt32(ref iTimeLimit);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iRebornTime
			ret = srcBuf.readInt32(ref iRebornTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iMapType
			ret = srcBuf.readInt32(ref iMapType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//fInvincibleTime
			ret = srcBuf.readFloat(ref fInvincibleTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//bIsFreeMoveMode
			ret = srcBuf.readUInt8(ref bIsFreeMoveMode);
			// bIsFreeMoveMode is read as a single unsigned byte and wUnityServerPort next as an
			// unsigned 16-bit value, both narrower than the 32-bit fields around them.
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//wUnityServerPort
			ret = srcBuf.readUInt16(ref wUnityServerPort);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//szMinClientVersion
			//calc
			int iLenOfszMinClientVersion = 64;
			ret = srcBuf.readFKString(ref szMinClientVersion,iLenOfszMinClientVersion);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//szMaxClientVersion
			//calc
			int iLenOfszMaxClientVersion = 64;
			ret = srcBuf.readFKString(ref szMaxClientVersion,iLenOfszMaxClientVersion);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//iModeType
			ret = srcBuf.readInt32(ref iModeType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//nRequireEloMin
			ret = srcBuf.readInt16(ref nRequireEloMin);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			//nRequireEloMax
			ret = srcBuf.readInt16(ref nRequireEloMax);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret) 
			{
				return ret;
			}
		
			// Reaching this line means every field was read and ret is still TDR_NO_ERROR.
			return ret;
		}
	
		/// <summary>
		/// Maximum lengths of the string fields, equal to the literals used in load; load does not
		/// read these constants itself.
		/// </summary>
		public static readonly uint LENGTH_szScenePath = 128;
		public static readonly uint LENGTH_szPrefabPath = 128;
		public static readonly uint LENGTH_szPrePicPrefabPath = 128;
		public static readonly uint LENGTH_szName = 64;
		public static readonly uint LENGTH_szDesc = 200;
		public static readonly uint LENGTH_szIcon = 128;
		public static readonly uint LENGTH_szLoadingImage = 128;
		public static readonly uint LENGTH_szMiniMapPath = 128;
		public static readonly uint LENGTH_szMinClientVersion = 64;
		public static readonly uint LENGTH_szMaxClientVersion = 64;
	
		public int iID;
		public string szScenePath;
		public string szPrefabPath;
		public string szPrePicPrefabPath;
		public string szName;
		public string szDesc;
		public string szIcon;
		public string szLoadingImage;
		public string szMiniMapPath;
		public int iRequireLevel;
		public int iIsServerForbid;
		public int iMinPlayerCount;
		public int iMaxPlayerCount;
		public int iWinScore_1;
		public int iWinScore_2;
		public int iFix4V4WinScore;
		public int iFreeMove3V3WinScore;
		public int iFreeMove5V5WinScore;
		public int iTimeLimit;
		public int iRebornTime;
		public int iMapType;
		public Single fInvincibleTime;
		/// <summary>
		/// Holds the raw byte from readUInt8; load does not restrict it to 0 or 1.
		/// </summary>
		public byte bIsFreeMoveMode;
		public UInt16 wUnityServerPort;
		public string szMinClientVersion;
		public string szMaxClientVersion;
		public int iModeType;
		public Int16 nRequireEloMin;
		public Int16 nRequireEloMax;
	}

}
