/*
 * Serializes a team-join request. A 64-bit team ID comes first, then a block of fields that each
 * have a version threshold (474 for most, 606 for iMatchSubType), and last three unsigned 32-bit
 * values with no version check. The byte-array overloads validate the raw array and delegate to
 * the TdrWriteBuf/TdrReadBuf overloads. Those clamp cutVer to 1..606 and pass the clamped value
 * down to the nested PlayListDetail and ArmerEquipScheme records. Unpack writes straight into this
 * object's fields, so a failure partway leaves the earlier fields already replaced.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
		public class CSTeamJoinReq :  tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
		{
			public CSTeamJoinReq ()
			{
				// Ten preallocated entries match the upper bound of 10 that pack and unpack both
				// enforce on iPlayListCount.
				astPlayList = new PlayListDetail[10];
				for (int i = 0; i < 10; ++i)
				{
					astPlayList[i] = new PlayListDetail();
				}
				stArmerEquipScheme = new ArmerEquipScheme();
			}
			public static readonly uint BASEVERSION = 1;
			public static readonly uint CURRVERSION = 606;
			///
			//<summary>
			//474
			//</summary>
			public static readonly uint VERSION_ullMasterID = 474;
			///
			//<summary>
			//474
			//</summary>
			public static readonly uint VERSION_iRoomType = 474;
			///
			//<summary>
			//474
			//</summary>
			public static readonly uint VERSION_iMapID = 474;
			///
			//<summary>
			//474
			//</summary>
			public static readonly uint VERSION_iHardLevel = 474;
			///
			//<summary>
			//474
			//</summary>
			public static readonly uint VERSION_chNetworkType = 474;
			///
			//<summary>
			//474
			//</summary>
			public static readonly uint VERSION_iNetworkDelay = 474;
			///
			//<summary>
			//474
			//</summary>
			public static readonly uint VERSION_iPlayListCount = 474;
			///
			//<summary>
			//474
			//</summary>
			public static readonly uint VERSION_astPlayList = 474;
			///
			//<summary>
			//474
			//</summary>
			public static readonly uint VERSION_bReconfirm = 474;
			///
			//<summary>
			//474
			//</summary>
			public static readonly uint VERSION_iArmerSchemeID = 474;
			///
			//<summary>
			//474
			//</summary>
			public static readonly uint VERSION_stArmerEquipScheme = 474;
			///
			//<summary>
			//606
			//</summary>
			public static readonly uint VERSION_iMatchSubType = 606;
			/// <summary>
			/// Written and read first at every cutVer, ahead of any version-gated field.
			/// </summary>
			public ulong ullTeamID;
			public ulong ullMasterID;
			public int iRoomType;
			public int iMapID;
			public int iHardLevel;
			public sbyte chNetworkType;
			public int iNetworkDelay;
			/// <summary>
			/// Number of astPlayList entries on the wire; it must be in 0..10, and when packing it
			/// must not exceed astPlayList.Length.
			/// </summary>
			public int iPlayListCount;
			public PlayListDetail[] astPlayList;
			public byte bReconfirm;
			public int iArmerSchemeID;
			public ArmerEquipScheme stArmerEquipScheme;
			public int iMatchSubType;
			/// <summary>
			/// iModelID, iCarrerID and iLookID have no VERSION_ constant and are always written
			/// last, after iMatchSubType.
			/// </summary>
			public uint iModelID;
			public uint iCarrerID;
			public uint iLookID;
			public TdrError.ErrorType construct()
			{
				TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
				return iRet;
			}
			/// <summary>
			/// Returns an invalid-buffer error for a null or empty array, or a size larger than the
			/// array; buffer and usedSize are only updated when packing succeeds.
			/// </summary>
			public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
			{
				if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				{
					return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				}
				TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
				TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
				if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
				{
					buffer = destBuf.getBeginPtr() ;
					usedSize = destBuf.getUsedSize();
				}
					return iRet;
			}
			public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
			{
				TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
				// Example: cutVer 0 or 700 becomes 606, and every field is written; cutVer 500 is
				// kept and drops only iMatchSubType.
				if (cutVer == 0 || CURRVERSION < cutVer)
				{
					cutVer = CURRVERSION;
				}
				if (BASEVERSION > cutVer)
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				iRet = destBuf.writeUInt64((System.UInt64)(ullTeamID));
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				if (VERSION_ullMasterID <= cutVer)
				{
					iRet = destBuf.writeUInt64((System.UInt64)(ullMasterID));
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				if (VERSION_iRoomType <= cutVer)
				{
					iRet = destBuf.writeInt32((System.Int32)(iRoomType));
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				if (VERSION_iMapID <= cutVer)
				{
					iRet = destBuf.writeInt32((System.Int32)(iMapID));
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				if (VERSION_iHardLevel <= cutVer)
				{
					iRet = destBuf.writeInt32((System.Int32)(iHardLevel));
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				if (VERSION_chNetworkType <= cutVer)
				{
					iRet = destBuf.writeInt8((sbyte)(chNetworkType));
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				if (VERSION_iNetworkDelay <= cutVer)
				{
					iRet = destBuf.writeInt32((System.Int32)(iNetworkDelay));
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				if (VERSION_iPlayListCount <= cutVer)
				{
					iRet = destBuf.writeInt32((System.Int32)(iPlayListCount));
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				if (VERSION_astPlayList <= cutVer)
				{
					// The count is checked in this order: negative, above 10, then above the array
					// length. For example, a count of 3 against an array of 2 returns the
					// array-conflict error.
					if (iPlayListCount < 0)
					{
						return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
					}
					if (iPlayListCount > 10)
					{
						return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
					}
					if (astPlayList.Length < iPlayListCount)
					{
						return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
					}
					// Only the first iPlayListCount entries go on the wire; any further array
					// entries are ignored.
					for (int i = 0; i < iPlayListCount; ++i)
					{
						iRet = astPlayList[i].pack(ref destBuf, cutVer);
						if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
						{
							return iRet;
						}
					}
				}
				if (VERSION_bReconfirm <= cutVer)
				{
					iRet = destBuf.writeUInt8((System.Byte)(bReconfirm));
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				if (VERSION_iArmerSchemeID <= cutVer)
				{
					iRet = destBuf.writeInt32((System.Int32)(iArmerSchemeID));
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				if (VERSION_stArmerEquipScheme <= cutVer)
				{
					iRet = stArmerEquipScheme.pack(ref destBuf, cutVer);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				if (VERSION_iMatchSubType <= cutVer)
				{
					iRet = destBuf.writeInt32((System.Int32)(iMatchSubType));
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				// Written regardless of cutVer, so even cutVer 100 produces ullTeamID followed
				// directly by these three values.
				iRet = destBuf.writeUInt32(iModelID);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

				iRet = destBuf.writeUInt32(iCarrerID);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

				iRet = destBuf.writeUInt32(iLookID);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

				return iRet;
			}
			public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
			{
				if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				{
					return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				}
				TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
				TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
				// usedSize is copied back even when unpacking failed.
				usedSize = srcBuf.getUsedSize();
				return iRet;
			}
			public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
			{
				TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
				// Same clamp as pack: 0 or anything above 606 becomes 606.
				if (cutVer == 0 || CURRVERSION < cutVer)
				{
					cutVer = CURRVERSION;
				}
				if (BASEVERSION > cutVer)
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				iRet = srcBuf.readUInt64(ref ullTeamID);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				if (VERSION_ullMasterID <= cutVer)
				{
					iRet = srcBuf.readUInt64(ref ullMasterID);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				else
				{
					{
						// Each field missing at the requested version is set to 0, so a value left
						// from an earlier unpack into this object does not survive.
						ullMasterID = 0 ;
					}
				}
				if (VERSION_iRoomType <= cutVer)
				{
					iRet = srcBuf.readInt32(ref iRoomType);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				else
				{
					{
						iRoomType = 0 ;
					}
				}
				if (VERSION_iMapID <= cutVer)
				{
					iRet = srcBuf.readInt32(ref iMapID);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				else
				{
					{
						iMapID = 0 ;
					}
				}
				if (VERSION_iHardLevel <= cutVer)
				{
					iRet = srcBuf.readInt32(ref iHardLevel);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				else
				{
					{
						iHardLevel = 0 ;
					}
				}
				if (VERSION_chNetworkType <= cutVer)
				{
					iRet = srcBuf.readInt8(ref chNetworkType);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				else
				{
					{
						chNetworkType = 0 ;
					}
				}
				if (VERSION_iNetworkDelay <= cutVer)
				{
					iRet = srcBuf.readInt32(ref iNetworkDelay);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				else
				{
					{
						iNetworkDelay = 0 ;
					}
				}
				if (VERSION_iPlayListCount <= cutVer)
				{
					iRet = srcBuf.readInt32(ref iPlayListCount);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				else
				{
					{
						iPlayListCount = 0 ;
					}
				}
				if (VERSION_astPlayList <= cutVer)
				{
					// The count read just before is checked as in pack. The array is then replaced
					// by exactly iPlayListCount fresh entries, so after unpacking 2 entries its
					// length is 2, and packing later with a larger count returns the
					// array-conflict error.
					if (iPlayListCount < 0)
					{
						return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
					}
					if (iPlayListCount > 10)
					{
						return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
					}
					astPlayList = new PlayListDetail[iPlayListCount];
					for (int i = 0; i < iPlayListCount; ++i)
					{
						astPlayList[i] = new PlayListDetail();
					}
					for (int i = 0; i < iPlayListCount; ++i)
					{
						iRet = astPlayList[i].unpack(ref srcBuf, cutVer);
						if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
						{
							return iRet;
						}
					}
				}
				else
				{
					{
						// VERSION_iPlayListCount and VERSION_astPlayList are both 474, so this
						// branch runs only after iPlayListCount was reset to 0; the checks pass
						// and the construct loop does not run.
						if (iPlayListCount < 0)
						{
							return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
						}
						if (iPlayListCount > 10)
						{
							return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
						}
						for (int i = 0; i < iPlayListCount; ++i)
						{
							iRet = astPlayList[i].construct();
							if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
							{
								return iRet;
							}
						}
					}
				}
				if (VERSION_bReconfirm <= cutVer)
				{
					iRet = srcBuf.readUInt8(ref bReconfirm);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				else
				{
					{
						bReconfirm = 0 ;
					}
				}
				if (VERSION_iArmerSchemeID <= cutVer)
				{
					iRet = srcBuf.readInt32(ref iArmerSchemeID);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				else
				{
					{
						iArmerSchemeID = 0 ;
					}
				}
				if (VERSION_stArmerEquipScheme <= cutVer)
				{
					iRet = stArmerEquipScheme.unpack(ref srcBuf, cutVer);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				else
				{
					{
						// For payloads older than 474 the existing scheme object is kept, and
						// construct() is called on it instead of reading it.
						iRet = stArmerEquipScheme.construct();
						if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
						{
							return iRet;
						}
					}
				}
				if (VERSION_iMatchSubType <= cutVer)
				{
					iRet = srcBuf.readInt32(ref iMatchSubType);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				else
				{
					{
						iMatchSubType = 0 ;
					}
				}
				// Read at every version, mirroring pack, so payloads of any version end with these
				// three values.
				iRet = srcBuf.readUInt32(ref iModelID);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

				iRet = srcBuf.readUInt32(ref iCarrerID);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

				iRet = srcBuf.readUInt32(ref iLookID);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}

				return iRet;
			}
		}
}
