/*
 * Defines a player's match data and converts it to and from the TDR binary format under a schema
 * version. Both directions walk the fields in one fixed order: plain numbers, three nested
 * structures, the player name as a length-prefixed zero-terminated string, a count that decides
 * whether one LansquenetDetail follows, the picture string, and then the fields added at later
 * versions. Each versioned field is handled only when cutVer is at least its VERSION_ constant, so
 * pack and unpack must be given the same cutVer to agree on the layout.
 */
using System;
using tsf4g_tdr_csharp;

#region METALINE
//<METALINE>
//	<class version="1" name="CSMatchPlayerData">
//		<entry name="iCoverId" type="int32" defaultvalue="0" />
//		<entry name="iTeamNum" type="int32" defaultvalue="0" />
//		<entry name="wCharacterId" type="uint16" defaultvalue="0" />
//		<entry name="ullRoleID" type="uint64" defaultvalue="0" />
//		<entry name="stRoleInfo" type="TeamMemberDetail" />
//		<entry name="stMainWeapon" type="WeaponDetail" />
//		<entry name="stSubWeapon" type="WeaponDetail" />
//		<entry name="szPlayerName" type="wstring" size="32" />
//		<entry name="iCarriedLansquenetCount" type="int32" defaultvalue="0" />
//		<entry name="stCarriedLansquenets" type="LansquenetDetail" version="0" defaultvalue="0" refer="iCarriedLansquenetCount"/>
//		<entry name="szPicture" type="wstring" size="256" />
//		<entry name="iVipLevel" type="int32" defaultvalue="0" version="174"/>
//		<entry name="iHP" type="int32" defaultvalue="0" version="195"/>
//		<entry name="bReviveTime" type="uint8" defaultvalue="0" version="206"/>
//		<entry name="bGameState" type="uint8" defaultvalue="0" version="208"/>
//		<entry name="bMultiPveReliveCoin" type="uint8" defaultvalue="0" version="211"/>
//		<entry name="iMaxHp" type="int32" defaultvalue="0" version="212"/>
//		<entry name="chLadderLevel" type="int8" defaultvalue="0" version="247"/>
//		<entry name="stArmerEquipDetail" type="ArmerEquipSchemeDetail" version="440"/>
//		<entry name="stGuildShowInfo" type="GuildShowInfo" version="447"/>
//		<entry name="chIsVoipActive" type="int8" defaultvalue="0" version="467"/>
//		<entry name="bIsAI" type="uint8" defaultvalue="0" version="511"/>
//		<entry name="chIsLansquenet" type="int8" defaultvalue="0" version="580"/>
//		<entry name="chIsDelayCreate" type="int8" defaultvalue="0" version="618"/>
//		<entry name="iTitleId" type="int32" defaultvalue="0" version="618"/>
//	</class>
//</METALINE>
#endregion

namespace protocol
{
	public class CSMatchPlayerData : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public static readonly uint BASEVERSION = (uint)1;
		/// <summary>
		/// 618 is the highest VERSION_ value, shared by chIsDelayCreate and iTitleId, so the newest
		/// layout carries every field.
		/// </summary>
		public static readonly uint CURRVERSION = (uint)618;

		public int iCoverId;
		public int iTeamNum;
		public ushort wCharacterId;
		public ulong ullRoleID;
		public TeamMemberDetail stRoleInfo;
		public WeaponDetail stMainWeapon;
		public WeaponDetail stSubWeapon;
		/// <summary>
		/// Zero-terminated byte string. Pack allows at most 31 bytes before the terminator, and
		/// unpack accepts a length prefix of 1 to LENGTH_szPlayerName.
		/// </summary>
		public byte[] szPlayerName;
		/// <summary>
		/// Only a value of exactly 1 puts a LansquenetDetail on the wire. Any other value,
		/// including 0, 2 or a negative number, writes or reads just the count.
		/// </summary>
		public int iCarriedLansquenetCount;
		public LansquenetDetail stCarriedLansquenets;
		/// <summary>
		/// Zero-terminated byte string with the same rules as szPlayerName, but with a 256-byte
		/// capacity, so up to 255 bytes of text.
		/// </summary>
		public byte[] szPicture;
		/// <summary>
		/// Each VERSION_ constant is the lowest cutVer that includes the field declared below it.
		/// Fields without such a constant are present in every version.
		/// </summary>
		public static readonly uint VERSION_iVipLevel = (uint)174;
		public int iVipLevel;
		public static readonly uint VERSION_iHP = (uint)195;
		public int iHP;
		public static readonly uint VERSION_bReviveTime = (uint)206;
		public byte bReviveTime;
		public static readonly uint VERSION_bGameState = (uint)208;
		public byte bGameState;
		public static readonly uint VERSION_bMultiPveReliveCoin = (uint)211;
		public byte bMultiPveReliveCoin;
		public static readonly uint VERSION_iMaxHp = (uint)212;
		public int iMaxHp;
		public static readonly uint VERSION_chLadderLevel = (uint)247;
		public sbyte chLadderLevel;
		public static readonly uint VERSION_stArmerEquipDetail = (uint)440;
		public ArmerEquipSchemeDetail stArmerEquipDetail;
		public static readonly uint VERSION_stGuildShowInfo = (uint)447;
		public GuildShowInfo stGuildShowInfo;
		public static readonly uint VERSION_chIsVoipActive = (uint)467;
		public sbyte chIsVoipActive;
		public static readonly uint VERSION_bIsAI = (uint)511;
		public byte bIsAI;
		public static readonly uint VERSION_chIsLansquenet = (uint)580;
		public sbyte chIsLansquenet;
		public static readonly uint VERSION_chIsDelayCreate = (uint)618;
		public sbyte chIsDelayCreate;
		public static readonly uint VERSION_iTitleId = (uint)618;
		public int iTitleId;
		/// <summary>
		/// These bounds match the array sizes allocated by the constructor, and unpack uses them to
		/// decide whether a longer incoming string may replace the array.
		/// </summary>
		public static readonly uint LENGTH_szPlayerName = (uint)32;
		public static readonly uint LENGTH_szPicture = (uint)256;
		/// <summary>
		/// Allocates every nested structure and both string arrays, so pack and unpack can call
		/// into them directly.
		/// </summary>
		public CSMatchPlayerData()
		{
			stRoleInfo = new TeamMemberDetail();
			stMainWeapon = new WeaponDetail();
			stSubWeapon = new WeaponDetail();
			szPlayerName = new byte[32];
			stCarriedLansquenets = new LansquenetDetail();
			szPicture = new byte[256];
			stArmerEquipDetail = new ArmerEquipSchemeDetail();
			stGuildShowInfo = new GuildShowInfo();
		}

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		/// <summary>
		/// Packs into the caller's array. buffer and usedSize change only on success, and a size
		/// larger than the array is refused up front.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer,  int size,  ref int usedSize, uint cutVer)
		{
			if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,  size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if ( TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0, or one above 618, is treated as 618. A cutVer of 300 is kept as is,
			// so fields up to iMaxHp (212) and chLadderLevel (247) are written, but
			// stArmerEquipDetail (440) and every later field are not.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeInt32( iCoverId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32( iTeamNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt16( wCharacterId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt64( ullRoleID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// Nested structures receive the same cutVer, so their own versioned fields follow the
			// same cut.
			iRet = this.stRoleInfo.pack( ref destBuf,  cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = this.stMainWeapon.pack( ref destBuf,  cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = this.stSubWeapon.pack( ref destBuf,  cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// The name's length is unknown until it is written, so 4 bytes are reserved and filled
			// in later at this saved position. A 5-byte name gives cstrlen 5, writes 5 bytes plus
			// a zero, and stores 6 as the prefix.
			int szPlayerName_SizeInfo_pos = destBuf.getUsedSize();
			iRet = destBuf.reserve(sizeof(UInt32));
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			int szPlayerName_begin_pos = destBuf.getUsedSize();
			int  szPlayerName_byteCount = (int)TdrTypeUtil.cstrlen(szPlayerName);
			// A name of 32 or more bytes fails here, after the prefix space has already been
			// reserved in the buffer.
			if (szPlayerName_byteCount >= 32)
			{
			 	return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szPlayerName, szPlayerName_byteCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iRet = destBuf.writeUInt8((byte)0);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}

			int szPlayerName_realUseSize = destBuf.getUsedSize()-szPlayerName_begin_pos;
			iRet = destBuf.writeUInt32((uint)szPlayerName_realUseSize, szPlayerName_SizeInfo_pos);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// The count is always written, but the detail only for a count of 1. Unpack applies
			// the same test, so both sides stay aligned whatever the count holds.
			iRet = destBuf.writeInt32( iCarriedLansquenetCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			if(iCarriedLansquenetCount == 1)
			{
				iRet = this.stCarriedLansquenets.pack( ref destBuf,  cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			// Same reserve-then-fill scheme as the name. A 255-byte picture is the longest
			// accepted and produces a prefix of 256.
			int szPicture_SizeInfo_pos = destBuf.getUsedSize();
			iRet = destBuf.reserve(sizeof(UInt32));
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			int szPicture_begin_pos = destBuf.getUsedSize();
			int  szPicture_byteCount = (int)TdrTypeUtil.cstrlen(szPicture);
			if (szPicture_byteCount >= 256)
			{
			 	return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szPicture, szPicture_byteCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iRet = destBuf.writeUInt8((byte)0);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}

			int szPicture_realUseSize = destBuf.getUsedSize()-szPicture_begin_pos;
			iRet = destBuf.writeUInt32((uint)szPicture_realUseSize, szPicture_SizeInfo_pos);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// From here on each field is guarded by its version, in ascending version order.
			// Unpack repeats the same guards in the same order, so for any cutVer, writer and
			// reader stop at the same field.
			if (VERSION_iVipLevel <= cutVer)
			{
			iRet = destBuf.writeInt32( iVipLevel);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
				}
			}

			if (VERSION_iHP <= cutVer)
			{
			iRet = destBuf.writeInt32( iHP);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
				}
			}

			if (VERSION_bReviveTime <= cutVer)
			{
			iRet = destBuf.writeUInt8( bReviveTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
				}
			}

			if (VERSION_bGameState <= cutVer)
			{
			iRet = destBuf.writeUInt8( bGameState);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
				}
			}

			if (VERSION_bMultiPveReliveCoin <= cutVer)
			{
			iRet = destBuf.writeUInt8( bMultiPveReliveCoin);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
				}
			}

			if (VERSION_iMaxHp <= cutVer)
			{
			iRet = destBuf.writeInt32( iMaxHp);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
				}
			}

			if (VERSION_chLadderLevel <= cutVer)
			{
			iRet = destBuf.writeInt8( chLadderLevel);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
				}
			}

			// A nested structure added at a later version is packed only when included, and it is
			// then given cutVer so it can apply its own version cut.
			if (VERSION_stArmerEquipDetail <= cutVer)
			{
			iRet = this.stArmerEquipDetail.pack( ref destBuf,  cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
				}
			}

			if (VERSION_stGuildShowInfo <= cutVer)
			{
			iRet = this.stGuildShowInfo.pack( ref destBuf,  cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
				}
			}

			if (VERSION_chIsVoipActive <= cutVer)
			{
			iRet = destBuf.writeInt8( chIsVoipActive);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
				}
			}

			if (VERSION_bIsAI <= cutVer)
			{
			iRet = destBuf.writeUInt8( bIsAI);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
				}
			}

			if (VERSION_chIsLansquenet <= cutVer)
			{
			iRet = destBuf.writeInt8( chIsLansquenet);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
				}
			}

			// chIsDelayCreate and iTitleId share version 618, so they are always both present or
			// both absent.
			if (VERSION_chIsDelayCreate <= cutVer)
			{
			iRet = destBuf.writeInt8( chIsDelayCreate);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
				}
			}

			if (VERSION_iTitleId <= cutVer)
			{
			iRet = destBuf.writeInt32( iTitleId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
				}
			}

		return iRet;
		}
		/// <summary>
		/// usedSize is set even on failure. Fields read before a failing step keep their new
		/// values, while later fields keep whatever they held before.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,  size);
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
		uint szPlayerName_count = 0;
		uint szPicture_count = 0;
			TdrError.ErrorType iRet    = TdrError.ErrorType.TDR_NO_ERROR;

			// Uses the same normalization as pack. Passing 0 here reads the full 618 layout, which
			// matches only data packed at 618 or with 0.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref this.iCoverId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref this.iTeamNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt16(ref this.wCharacterId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt64(ref this.ullRoleID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// Nested structures unpack in place from the shared reader, so each one must consume
			// exactly the bytes its own pack wrote.
			iRet = this.stRoleInfo.unpack( ref srcBuf,  cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = this.stMainWeapon.unpack( ref srcBuf,  cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = this.stSubWeapon.unpack( ref srcBuf,  cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt32( ref szPlayerName_count);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// The prefix is checked against the bytes left before anything is copied. A count
			// above the array's current length replaces the array only if it fits
			// LENGTH_szPlayerName. A smaller count reuses the array, leaving bytes past the count
			// as they were.
			if ((int)szPlayerName_count > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if ((int)szPlayerName_count > szPlayerName.GetLength(0))
			{
				if((int)szPlayerName_count <= LENGTH_szPlayerName)
				{
					this.szPlayerName = new byte[szPlayerName_count];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A count of 0 is refused, since even an empty name carries its terminator.
			if (1 > szPlayerName_count)
			{
			 	return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szPlayerName, (int)szPlayerName_count);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// The last byte must be zero, and no earlier zero may occur. A count of 6 with
			// 'a','b','c','d','e',0 passes, while 'a',0,'c','d','e',0 fails because cstrlen is
			// then 1.
			if (szPlayerName[szPlayerName_count -1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			if (szPlayerName_count != TdrTypeUtil.cstrlen(szPlayerName)+1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			iRet = srcBuf.readInt32(ref this.iCarriedLansquenetCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// Mirrors the pack test. With any count other than 1, no detail is read, and
			// stCarriedLansquenets keeps its previous contents.
			if(iCarriedLansquenetCount == 1)
			{
				iRet = this.stCarriedLansquenets.unpack( ref srcBuf,  cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			iRet = srcBuf.readUInt32( ref szPicture_count);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// The picture follows the same checks as the name, with LENGTH_szPicture (256) as the
			// largest prefix accepted.
			if ((int)szPicture_count > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if ((int)szPicture_count > szPicture.GetLength(0))
			{
				if((int)szPicture_count <= LENGTH_szPicture)
				{
					this.szPicture = new byte[szPicture_count];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if (1 > szPicture_count)
			{
			 	return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szPicture, (int)szPicture_count);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			if (szPicture[szPicture_count -1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			if (szPicture_count != TdrTypeUtil.cstrlen(szPicture)+1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			// A field newer than cutVer is not read but reset to 0, so an object reused for
			// another message does not keep a value from a newer-layout message.
			if (VERSION_iVipLevel <= cutVer)
			{
			iRet = srcBuf.readInt32(ref this.iVipLevel);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
				this.iVipLevel = 0;
			}

			if (VERSION_iHP <= cutVer)
			{
			iRet = srcBuf.readInt32(ref this.iHP);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
				this.iHP = 0;
			}

			if (VERSION_bReviveTime <= cutVer)
			{
			iRet = srcBuf.readUInt8(ref this.bReviveTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
				this.bReviveTime = 0;
			}

			if (VERSION_bGameState <= cutVer)
			{
			iRet = srcBuf.readUInt8(ref this.bGameState);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
				this.bGameState = 0;
			}

			if (VERSION_bMultiPveReliveCoin <= cutVer)
			{
			iRet = srcBuf.readUInt8(ref this.bMultiPveReliveCoin);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
				this.bMultiPveReliveCoin = 0;
			}

			if (VERSION_iMaxHp <= cutVer)
			{
			iRet = srcBuf.readInt32(ref this.iMaxHp);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
				this.iMaxHp = 0;
			}

			if (VERSION_chLadderLevel <= cutVer)
			{
			iRet = srcBuf.readInt8(ref this.chLadderLevel);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
				this.chLadderLevel = 0;
			}

			// For nested structures the reset goes through construct instead of a zero assignment,
			// and any error it reports stops the unpack.
			if (VERSION_stArmerEquipDetail <= cutVer)
			{
			iRet = this.stArmerEquipDetail.unpack( ref srcBuf,  cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
				iRet = this.stArmerEquipDetail.construct();
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
				    return iRet;
				}
			}

			if (VERSION_stGuildShowInfo <= cutVer)
			{
			iRet = this.stGuildShowInfo.unpack( ref srcBuf,  cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
				iRet = this.stGuildShowInfo.construct();
				if ( TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
				    return iRet;
				}
			}

			if (VERSION_chIsVoipActive <= cutVer)
			{
			iRet = srcBuf.readInt8(ref this.chIsVoipActive);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
				this.chIsVoipActive = 0;
			}

			if (VERSION_bIsAI <= cutVer)
			{
			iRet = srcBuf.readUInt8(ref this.bIsAI);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
				this.bIsAI = 0;
			}

			if (VERSION_chIsLansquenet <= cutVer)
			{
			iRet = srcBuf.readInt8(ref this.chIsLansquenet);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
				this.chIsLansquenet = 0;
			}

			if (VERSION_chIsDelayCreate <= cutVer)
			{
			iRet = srcBuf.readInt8(ref this.chIsDelayCreate);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
				this.chIsDelayCreate = 0;
			}

			// At the default cutVer of 618 this is the last field read, and the bytes consumed up
			// to here become usedSize in the byte-array overload.
			if (VERSION_iTitleId <= cutVer)
			{
			iRet = srcBuf.readInt32(ref this.iTitleId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			}
			else
			{
				this.iTitleId = 0;
			}

		return iRet;
		}
	}
}
