/*
 * Converts one player's room entry to and from a byte stream. The entry holds fixed ids and flags,
 * three nested structures that encode themselves into the same stream, and two length-prefixed
 * zero-terminated strings. It also holds a nested structure present only for a count of 1, and
 * four trailing fields gated by version. The byte-array overloads check and wrap the buffer, then
 * call the stream overloads. These clamp cutVer once and pass the clamped value to every nested
 * pack or unpack, so nested types never receive 0. Each step returns at the first failure, and
 * pack and unpack must agree on cutVer because the stream records neither the version nor which
 * gated fields it holds.
 */
using System;
using tsf4g_tdr_csharp;
 namespace protocol {

public class CSRoomPlayerData : tsf4g_csharp_interface, IPackable, IUnpackable
{
  public int iTeamID;
  public UInt64 ullRoleID;
  public byte bIsReady;
  /// <summary>
  /// The nested structures must not be null, since pack and unpack call their methods directly.
  /// </summary>
  public TeamMemberDetail stRoleInfo;
  public WeaponDetail stMainWeapon;
  public WeaponDetail stSubWeapon;
  public byte[] szPlayerName;
  /// <summary>
  /// Decides whether stCarriedLansquenets appears in the stream. Only the value 1 includes it; 0, 2
  /// or a negative value encodes the count alone.
  /// </summary>
  public int iCarriedLansquenetCount;
  public LansquenetDetail stCarriedLansquenets;
  public byte[] szPicture;
  public byte bIsAI;
  public int iVipLevel;
  public sbyte chDifficultLevel;
  public GuildShowInfo stGuildShowInfo;
  public int iTitleId;
  /// <summary>
  /// Thresholds for the trailing fields, in rising order. For example, cutVer 400 includes
  /// iVipLevel (159) and chDifficultLevel (389) but not stGuildShowInfo (447) or iTitleId (618).
  /// </summary>
  public static readonly uint VERSION_iVipLevel = 159;

  public static readonly uint VERSION_chDifficultLevel = 389;

  public static readonly uint VERSION_stGuildShowInfo = 447;
  public static readonly uint VERSION_iTitleId = 618;
  /// <summary>
  /// These lengths bound the strings. Pack allows at most 31 and 255 bytes before the terminator,
  /// and unpack accepts counts up to 32 and 256 including it.
  /// </summary>
  public static readonly uint LENGTH_szPlayerName = 32;
  public static readonly uint LENGTH_szPicture = 256;


  /// <summary>
  /// Allocates every nested structure and both string arrays at their declared sizes. Unpack later
  /// fills these same nested objects rather than replacing them.
  /// </summary>
  public CSRoomPlayerData()
  {
    stRoleInfo = new TeamMemberDetail();
    stMainWeapon = new WeaponDetail();
    stSubWeapon = new WeaponDetail();
    szPlayerName = new byte[32];
    stCarriedLansquenets = new LansquenetDetail();
    szPicture = new byte[256];
    stGuildShowInfo = new GuildShowInfo();
  }

  public static readonly uint BASEVERSION = 1;
  public static readonly uint CURRVERSION = 618;
  public TdrError.ErrorType construct()
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

    return ret;
  }
  public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
  {
    if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
    {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }

    TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);

    TdrError.ErrorType ret = pack(ref destBuf, cutVer);

    if (TdrError.ErrorType.TDR_NO_ERROR == ret)
    {
       // buffer and usedSize are returned to the caller only on success.
       buffer = destBuf.getBeginPtr();
       usedSize = destBuf.getUsedSize();
    }

    return ret;
  }

  public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
  {
    TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;

    // A cutVer of 0, or anything above 618, means the newest layout. The clamped value is also
    // what the nested structures receive below.
    if ((0 == cutVer) || (CSRoomPlayerData.CURRVERSION < cutVer))
    {
       cutVer = CSRoomPlayerData.CURRVERSION;
    }

    if (CSRoomPlayerData.BASEVERSION > cutVer)
    {
       return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

    

    // pack struct field member iTeamID
    tdr_error = destBuf.writeInt32(iTeamID);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // pack struct field member ullRoleID
    tdr_error = destBuf.writeUInt64(ullRoleID);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // pack struct field member bIsReady
    tdr_error = destBuf.writeUInt8(bIsReady);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // pack struct field member stRoleInfo
    tdr_error = stRoleInfo.pack(ref destBuf, cutVer);
    // Each nested structure is packed with the same clamped cutVer, so its own optional fields
    // follow the version this record uses.
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // pack struct field member stMainWeapon
    tdr_error = stMainWeapon.pack(ref destBuf, cutVer);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // pack struct field member stSubWeapon
    tdr_error = stSubWeapon.pack(ref destBuf, cutVer);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // The same deferred length prefix is used for every string here. Four bytes are reserved now
    // and filled with the count once the name and its terminator are written.
    int szPlayerNameLenPos = destBuf.getUsedSize();

    tdr_error = destBuf.reserve(sizeof(UInt32));
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    int szPlayerNameBegPos = destBuf.getUsedSize();

    // pack struct field member szPlayerName
    int szPlayerNameLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPlayerName);

    // Names of 32 or more bytes are refused so the terminator still fits within
    // LENGTH_szPlayerName.
    if (szPlayerNameLen >= CSRoomPlayerData.LENGTH_szPlayerName)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }

    tdr_error = destBuf.writeCString(szPlayerName, szPlayerNameLen);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    tdr_error = destBuf.writeUInt8((byte)0);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // For a 5-byte name the count is 6, which covers the terminator.
    int szPlayerNameCount = destBuf.getUsedSize() - szPlayerNameBegPos;

    tdr_error = destBuf.writeUInt32((UInt32)szPlayerNameCount, szPlayerNameLenPos);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // pack struct field member stCarriedLansquenets
        // pack struct field member iCarriedLansquenetCount
        tdr_error = destBuf.writeInt32(iCarriedLansquenetCount);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
        // The count was written unconditionally, so unpack can make the same decision; only
        // exactly 1 adds the structure.
        if (iCarriedLansquenetCount == 1)
        {
        tdr_error = stCarriedLansquenets.pack(ref destBuf, cutVer);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
        }

    int szPictureLenPos = destBuf.getUsedSize();

    tdr_error = destBuf.reserve(sizeof(UInt32));
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    int szPictureBegPos = destBuf.getUsedSize();

    // pack struct field member szPicture
    int szPictureLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPicture);

    // Pictures of 256 or more bytes are refused, for the same reason as names.
    if (szPictureLen >= CSRoomPlayerData.LENGTH_szPicture)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }

    tdr_error = destBuf.writeCString(szPicture, szPictureLen);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    tdr_error = destBuf.writeUInt8((byte)0);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    int szPictureCount = destBuf.getUsedSize() - szPictureBegPos;

    tdr_error = destBuf.writeUInt32((UInt32)szPictureCount, szPictureLenPos);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // pack struct field member bIsAI
    tdr_error = destBuf.writeUInt8(bIsAI);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // From here on, each field is written only when cutVer reaches its threshold. A skipped field
    // leaves no bytes, so the fields after it move forward.
    if (CSRoomPlayerData.VERSION_iVipLevel <= cutVer)
    {
        // pack struct field member iVipLevel
        tdr_error = destBuf.writeInt32(iVipLevel);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
    }

    if (CSRoomPlayerData.VERSION_chDifficultLevel <= cutVer)
    {
        // pack struct field member chDifficultLevel
        tdr_error = destBuf.writeInt8(chDifficultLevel);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
    }

    if (CSRoomPlayerData.VERSION_stGuildShowInfo <= cutVer)
    {
        // pack struct field member stGuildShowInfo
        tdr_error = stGuildShowInfo.pack(ref destBuf, cutVer);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
    }

    if (CSRoomPlayerData.VERSION_iTitleId <= cutVer)
    {
        // pack struct field member iTitleId
        tdr_error = destBuf.writeInt32(iTitleId);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
    }

    return tdr_error;
  }

  public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
  {
    if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
    {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }

    TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

    TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);

    // usedSize is reported even when unpacking fails partway.
    usedSize = srcBuf.getUsedSize();

    return ret;
  }

  public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
  {
    TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;

    if ((0 == cutVer) || (CSRoomPlayerData.CURRVERSION < cutVer))
    {
       cutVer = CSRoomPlayerData.CURRVERSION;
    }

    if (CSRoomPlayerData.BASEVERSION > cutVer)
    {
       return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }
    

    // unpack field member iTeamID

    tdr_error = srcBuf.readInt32(ref iTeamID);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // unpack field member ullRoleID

    tdr_error = srcBuf.readUInt64(ref ullRoleID);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // unpack field member bIsReady

    tdr_error = srcBuf.readUInt8(ref bIsReady);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // unpack field member stRoleInfo

    tdr_error = stRoleInfo.unpack(ref srcBuf, cutVer);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // unpack field member stMainWeapon

    tdr_error = stMainWeapon.unpack(ref srcBuf, cutVer);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // unpack field member stSubWeapon

    tdr_error = stSubWeapon.unpack(ref srcBuf, cutVer);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // unpack field member szPlayerName

    uint szPlayerNameCount = 0;

    // unpack field member szPlayerNameCount

    tdr_error = srcBuf.readUInt32(ref szPlayerNameCount);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // The count is checked against the unread bytes before any array is touched.
    if (szPlayerNameCount > srcBuf.getLeftSize())
    {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
    }

    // A too-short array is replaced by one of exactly count bytes, up to 32; a count above 32 is
    // an error.
    if (szPlayerNameCount > szPlayerName.GetLength(0))
    {
        if(szPlayerNameCount <= CSRoomPlayerData.LENGTH_szPlayerName)
        {
           szPlayerName = new byte[szPlayerNameCount];
        }
        else 
        {
          return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
    }

    // Zero is refused because the next check reads index count - 1.
    if (1 > szPlayerNameCount)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
    }

    tdr_error = srcBuf.readCString(ref szPlayerName, (int)szPlayerNameCount);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // The last byte must be the terminator, and no earlier byte may be zero. With count 6 and
    // bytes "ab\0cd\0", cstrlen gives 2, and 2 + 1 ≠ 6, so the data is rejected.
    if (0 != szPlayerName[szPlayerNameCount - 1])
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }

    int szPlayerNameLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPlayerName) + 1;

    if (szPlayerNameCount != szPlayerNameLen)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }

    // unpack field member stCarriedLansquenets
    // unpack field member iCarriedLansquenetCount

        tdr_error = srcBuf.readInt32(ref iCarriedLansquenetCount);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
        // When the count is not 1, no structure is read and stCarriedLansquenets is left as it was
        // before this call.
        if (iCarriedLansquenetCount == 1)
        {
            tdr_error = stCarriedLansquenets.unpack(ref srcBuf, cutVer);
            if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return tdr_error;
            }
        }

    // unpack field member szPicture

    uint szPictureCount = 0;

    // unpack field member szPictureCount

    tdr_error = srcBuf.readUInt32(ref szPictureCount);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    if (szPictureCount > srcBuf.getLeftSize())
    {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
    }

    // Uses the same growth rule as the name, with a limit of 256.
    if (szPictureCount > szPicture.GetLength(0))
    {
        if(szPictureCount <= CSRoomPlayerData.LENGTH_szPicture)
        {
           szPicture = new byte[szPictureCount];
        }
        else 
        {
          return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
    }

    if (1 > szPictureCount)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
    }

    tdr_error = srcBuf.readCString(ref szPicture, (int)szPictureCount);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // The terminator and embedded-zero checks match those for the name.
    if (0 != szPicture[szPictureCount - 1])
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }

    int szPictureLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPicture) + 1;

    if (szPictureCount != szPictureLen)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }

    // unpack field member bIsAI

    tdr_error = srcBuf.readUInt8(ref bIsAI);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    if (CSRoomPlayerData.VERSION_iVipLevel <= cutVer)
    {
        // unpack field member iVipLevel

        tdr_error = srcBuf.readInt32(ref iVipLevel);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
    }
    else
    {
         // Fields absent from older layouts are reset instead of being left over from a previous
         // unpack; integer fields and the difficulty byte become 0.
         iVipLevel = 0;
    }

    if (CSRoomPlayerData.VERSION_chDifficultLevel <= cutVer)
    {
        // unpack field member chDifficultLevel

        tdr_error = srcBuf.readInt8(ref chDifficultLevel);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
    }
    else
    {
         chDifficultLevel = 0;
    }

    if (CSRoomPlayerData.VERSION_stGuildShowInfo <= cutVer)
    {
        // unpack field member stGuildShowInfo

        tdr_error = stGuildShowInfo.unpack(ref srcBuf, cutVer);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
    }
    else
    {
        // For cutVer below 447 the guild structure is not read. Its construct method is called
        // instead, and any error it returns is passed on.
        tdr_error = stGuildShowInfo.construct();
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
    }

    if (CSRoomPlayerData.VERSION_iTitleId <= cutVer)
    {
        // unpack field member iTitleId

        tdr_error = srcBuf.readInt32(ref iTitleId);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
    }
    else
    {
         // iTitleId is the last field; below cutVer 618 it is set to 0 and the record ends earlier
         // in the stream.
         iTitleId = 0;
    }

    return tdr_error;
  }
}
}
