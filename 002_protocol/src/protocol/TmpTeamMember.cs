/*
 * Defines a team member record that serializes to and from a byte buffer through the
 * tsf4g_tdr_csharp read and write buffers, with the same wrapper-then-worker split for pack and
 * unpack. The byte-array overloads check the caller's array, wrap it, and delegate to the buffer
 * overloads, which fix the field order. A base block of ten numeric fields comes first, then two
 * length-prefixed zero-terminated strings, then a tail of versioned fields. Each tail field
 * appears on the wire only when the effective cutVer reaches its VERSION_ constant, and unpack
 * resets skipped fields to zero. Pack and unpack must list fields in the same order and under the
 * same version tests, or every later field is read from the wrong bytes.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    public class TmpTeamMember : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Both string arrays start at full capacity, so pack can scan them for a terminator even
        /// on a freshly built object.
        /// </summary>
        public TmpTeamMember()
        {
            szPlayerName = new byte[(int)(LENGTH_szPlayerName)];
            szPicture = new byte[(int)(LENGTH_szPicture)];
        }

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// The newest field, iTitleId, is tagged 618 as well, so a cutVer of 0 or anything above
        /// 618 packs and unpacks every field.
        /// </summary>
        public static readonly uint CURRVERSION = 618;

        public ulong ullRoleID;
        public byte bTeamSide;
        public byte bIsReady;
        public int iLevel;
        public int iVipLevel;
        public int iCombatPower;
        public int iFirePower;
        public int iWeaponResID;
        public int iAvatarResId;
        public byte[] szPlayerName;
        /// <summary>
        /// Capacity includes the terminator, allowing at most 31 name characters.
        /// </summary>
        public static readonly uint LENGTH_szPlayerName = 32;
        public byte[] szPicture;
        /// <summary>
        /// Capacity includes the terminator, allowing at most 255 picture characters.
        /// </summary>
        public static readonly uint LENGTH_szPicture = 256;
        /// <summary>
        /// chNetworkType and iNetworkDelay share version 182, so they are always present or absent
        /// together.
        /// </summary>
        public static readonly uint VERSION_chNetworkType = 182;
        public sbyte chNetworkType;
        public static readonly uint VERSION_iNetworkDelay = 182;
        public int iNetworkDelay;
        public static readonly uint VERSION_dwClientVersion = 185;
        public uint dwClientVersion;
        /// <summary>
        /// bWeaponQuality and nWeaponLevel share version 188 and appear together.
        /// </summary>
        public static readonly uint VERSION_bWeaponQuality = 188;
        public byte bWeaponQuality;
        public static readonly uint VERSION_nWeaponLevel = 188;
        public short nWeaponLevel;
        /// <summary>
        /// The three ladder and Elo fields share version 352.
        /// </summary>
        public static readonly uint VERSION_iPVPLadderLevel = 352;
        public int iPVPLadderLevel;
        public static readonly uint VERSION_iPVPStandmodeElo = 352;
        public int iPVPStandmodeElo;
        public static readonly uint VERSION_iPVPFreemoveElo = 352;
        public int iPVPFreemoveElo;
        public static readonly uint VERSION_iFreeMoveLadderLevel = 491;
        public int iFreeMoveLadderLevel;
        public static readonly uint VERSION_iWeaponSkinAvatarId = 505;
        public int iWeaponSkinAvatarId;
        public static readonly uint VERSION_iPVPLansEloValue = 606;
        public int iPVPLansEloValue;
        public static readonly uint VERSION_iTitleId = 618;
        public int iTitleId;

        /// <summary>
        /// Reports success and changes no field.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, or a size larger than the array, before any bytes are
            // written.
            if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if(ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
               // buffer and usedSize are copied back only on success; after an error the caller's
               // usedSize keeps its previous value.
               buffer = destBuf.getBeginPtr();
               usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // Example: cutVer 352 stays 352 and writes fields up to iPVPFreemoveElo but drops the
            // 491, 505, 606 and 618 fields; cutVer 700 becomes 618.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Base block: 8 bytes of role id, two single bytes, then six 4-byte ints, 34 bytes in
            // all, always written whatever the cut.
            iRet = destBuf.writeUInt64(ullRoleID)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = destBuf.writeUInt8(bTeamSide)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = destBuf.writeUInt8(bIsReady)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = destBuf.writeInt32(iLevel)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = destBuf.writeInt32(iVipLevel)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = destBuf.writeInt32(iCombatPower)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = destBuf.writeInt32(iFirePower)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = destBuf.writeInt32(iWeaponResID)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = destBuf.writeInt32(iAvatarResId)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            // Saves the offset of the 4-byte name length slot, which is filled in after the string
            // is written.
            int LengBytePos_szPlayerName = destBuf.getUsedSize();
            iRet = destBuf.reserve(4)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            int LengOffset_szPlayerName = destBuf.getUsedSize();
            int iStrLen_szPlayerName = TdrTypeUtil.cstrlen(szPlayerName);
            // A name of 32 or more non-zero bytes has no room for the terminator and is refused.
            if (iStrLen_szPlayerName >= LENGTH_szPlayerName)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            iRet = destBuf.writeCString(szPlayerName,iStrLen_szPlayerName);
            if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }
            // The terminator is counted in the length prefix, so "Bob" yields a prefix of 4 and 8
            // bytes in total with the slot.
            iRet = destBuf.writeUInt8((byte)0);
            if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            int LengUsedSize_szPlayerName = destBuf.getUsedSize() - LengOffset_szPlayerName;
            // Writes the byte count into the reserved slot at its saved position, leaving the
            // write cursor after the string.
            iRet = destBuf.writeUInt32((uint)LengUsedSize_szPlayerName,LengBytePos_szPlayerName);
            if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            // Picture uses the same reserve, write, terminate and back-fill sequence as the name,
            // with its own 256-byte limit.
            int LengBytePos_szPicture = destBuf.getUsedSize();
            iRet = destBuf.reserve(4)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            int LengOffset_szPicture = destBuf.getUsedSize();
            int iStrLen_szPicture = TdrTypeUtil.cstrlen(szPicture);
            // 255 characters is the most that fits; 256 non-zero bytes fail here.
            if (iStrLen_szPicture >= LENGTH_szPicture)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            iRet = destBuf.writeCString(szPicture,iStrLen_szPicture);
            if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }
            iRet = destBuf.writeUInt8((byte)0);
            if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            int LengUsedSize_szPicture = destBuf.getUsedSize() - LengOffset_szPicture;
            iRet = destBuf.writeUInt32((uint)LengUsedSize_szPicture,LengBytePos_szPicture);
            if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            // From here on each block is gated by its version; with cutVer 618 the tail adds 1 + 4
            // + 4 + 1 + 2 + 7 × 4 = 40 bytes.
            if(VERSION_chNetworkType <= cutVer)
            {
            // Written as a signed byte, matching readInt8 in unpack.
            iRet = destBuf.writeInt8(chNetworkType)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }

            if(VERSION_iNetworkDelay <= cutVer)
            {
            iRet = destBuf.writeInt32(iNetworkDelay)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }

            if(VERSION_dwClientVersion <= cutVer)
            {
            iRet = destBuf.writeUInt32(dwClientVersion)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }

            if(VERSION_bWeaponQuality <= cutVer)
            {
            iRet = destBuf.writeUInt8(bWeaponQuality)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }

            if(VERSION_nWeaponLevel <= cutVer)
            {
            // Written as a 2-byte signed value, matching readInt16 in unpack.
            iRet = destBuf.writeInt16(nWeaponLevel)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }

            if(VERSION_iPVPLadderLevel <= cutVer)
            {
            iRet = destBuf.writeInt32(iPVPLadderLevel)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }

            if(VERSION_iPVPStandmodeElo <= cutVer)
            {
            iRet = destBuf.writeInt32(iPVPStandmodeElo)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }

            if(VERSION_iPVPFreemoveElo <= cutVer)
            {
            iRet = destBuf.writeInt32(iPVPFreemoveElo)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }

            // Included from cutVer 491; any cut from 352 to 490 ends the record after
            // iPVPFreemoveElo.
            if(VERSION_iFreeMoveLadderLevel <= cutVer)
            {
            iRet = destBuf.writeInt32(iFreeMoveLadderLevel)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }

            if(VERSION_iWeaponSkinAvatarId <= cutVer)
            {
            iRet = destBuf.writeInt32(iWeaponSkinAvatarId)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }

            if(VERSION_iPVPLansEloValue <= cutVer)
            {
            iRet = destBuf.writeInt32(iPVPLansEloValue)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }

            // Last field; its version equals CURRVERSION, so it is present whenever cutVer is 0 or
            // 618 and above.
            if(VERSION_iTitleId <= cutVer)
            {
            iRet = destBuf.writeInt32(iTitleId)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }
 
            }

            return iRet;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Same parameter checks as the packing wrapper.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            // usedSize is set even on failure and shows how many bytes were consumed before
            // reading stopped.
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // Clamping matches pack, so both sides agree on which tail fields exist for a given
            // cutVer.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Reads the 34-byte base block in the exact order pack wrote it.
            iRet = srcBuf.readUInt64(ref ullRoleID)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = srcBuf.readUInt8(ref bTeamSide)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = srcBuf.readUInt8(ref bIsReady)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = srcBuf.readInt32(ref iLevel)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = srcBuf.readInt32(ref iVipLevel)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = srcBuf.readInt32(ref iCombatPower)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = srcBuf.readInt32(ref iFirePower)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = srcBuf.readInt32(ref iWeaponResID)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            iRet = srcBuf.readInt32(ref iAvatarResId)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            // The name prefix counts the terminator, so a valid value is at least 1 and at most
            // 32.
            uint LongLenOfszPlayerName = 0;
            iRet = srcBuf.readUInt32(ref LongLenOfszPlayerName);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            // A prefix claiming more bytes than remain in the buffer is refused before anything is
            // allocated or read.
            if ((int)LongLenOfszPlayerName > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // A larger array is allocated only when the current one is too small and the length is
            // within 32; an existing array that is big enough is reused.
            if ((int)LongLenOfszPlayerName > szPlayerName.GetLength(0))
            {
                if ((int)LongLenOfszPlayerName <= LENGTH_szPlayerName)
                {
                    szPlayerName = new byte[LongLenOfszPlayerName];
                }
                else
                {    
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }

            // Zero is refused because even an empty name needs its terminator byte.
            if (1 > LongLenOfszPlayerName)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            iRet = srcBuf.readCString(ref szPlayerName,(int)LongLenOfszPlayerName);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // The final byte covered by the prefix must be the terminator.
            if (szPlayerName[(int)LongLenOfszPlayerName - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // Rejects an early zero: a prefix of 6 over "Al\0ex\0" gives cstrlen 2, so 6 ≠ 3 and
            // unpack fails.
            if (LongLenOfszPlayerName != TdrTypeUtil.cstrlen(szPlayerName) + 1)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // The picture string is validated with the same steps as the name, against its
            // 256-byte limit.
            uint LongLenOfszPicture = 0;
            iRet = srcBuf.readUInt32(ref LongLenOfszPicture);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            if ((int)LongLenOfszPicture > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // Lengths up to 256 may replace a smaller array; anything larger fails with
            // TDR_ERR_STR_LEN_TOO_BIG.
            if ((int)LongLenOfszPicture > szPicture.GetLength(0))
            {
                if ((int)LongLenOfszPicture <= LENGTH_szPicture)
                {
                    szPicture = new byte[LongLenOfszPicture];
                }
                else
                {    
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }

            // A zero prefix is refused because even an empty picture string needs its terminator.
            if (1 > LongLenOfszPicture)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            iRet = srcBuf.readCString(ref szPicture,(int)LongLenOfszPicture);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // The last byte of the picture must be zero, as pack always writes one.
            if (szPicture[(int)LongLenOfszPicture - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // Equality holds only when the string's first zero is its last byte.
            if (LongLenOfszPicture != TdrTypeUtil.cstrlen(szPicture) + 1)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // Each tail field is read only if its version is within the cut; otherwise it is reset
            // so no value from an earlier unpack of this object remains.
            if(VERSION_chNetworkType <= cutVer)
            {
            iRet = srcBuf.readInt8(ref chNetworkType)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }
            else
            {
              // Reset to 0 when the cut is below 182, along with iNetworkDelay.
              chNetworkType = 0;
            }

            if(VERSION_iNetworkDelay <= cutVer)
            {
            iRet = srcBuf.readInt32(ref iNetworkDelay)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }
            else
            {
              iNetworkDelay = 0;
            }

            if(VERSION_dwClientVersion <= cutVer)
            {
            iRet = srcBuf.readUInt32(ref dwClientVersion)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }
            else
            {
              // With cutVer 184 the two 182 fields are read but this one is set to 0.
              dwClientVersion = 0;
            }

            if(VERSION_bWeaponQuality <= cutVer)
            {
            iRet = srcBuf.readUInt8(ref bWeaponQuality)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }
            else
            {
              bWeaponQuality = 0;
            }

            if(VERSION_nWeaponLevel <= cutVer)
            {
            // Reads 2 bytes, matching writeInt16 in pack.
            iRet = srcBuf.readInt16(ref nWeaponLevel)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }
            else
            {
              nWeaponLevel = 0;
            }

            // With cutVer 352 or above all three 352 fields are read; below 352 all three become
            // 0.
            if(VERSION_iPVPLadderLevel <= cutVer)
            {
            iRet = srcBuf.readInt32(ref iPVPLadderLevel)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }
            else
            {
              iPVPLadderLevel = 0;
            }

            if(VERSION_iPVPStandmodeElo <= cutVer)
            {
            iRet = srcBuf.readInt32(ref iPVPStandmodeElo)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }
            else
            {
              iPVPStandmodeElo = 0;
            }

            if(VERSION_iPVPFreemoveElo <= cutVer)
            {
            iRet = srcBuf.readInt32(ref iPVPFreemoveElo)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }
            else
            {
              iPVPFreemoveElo = 0;
            }

            // A cut from 352 to 490 reads the Elo fields but zeroes this one.
            if(VERSION_iFreeMoveLadderLevel <= cutVer)
            {
            iRet = srcBuf.readInt32(ref iFreeMoveLadderLevel)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }
            else
            {
              iFreeMoveLadderLevel = 0;
            }

            if(VERSION_iWeaponSkinAvatarId <= cutVer)
            {
            iRet = srcBuf.readInt32(ref iWeaponSkinAvatarId)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }
            else
            {
              iWeaponSkinAvatarId = 0;
            }

            // A cut below 606 zeroes this field.
            if(VERSION_iPVPLansEloValue <= cutVer)
            {
            iRet = srcBuf.readInt32(ref iPVPLansEloValue)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }

            }
            else
            {
              iPVPLansEloValue = 0;
            }

            // Last read; iRet here is the result of this read or of the last successful one before
            // it.
            if(VERSION_iTitleId <= cutVer)
            {
            iRet = srcBuf.readInt32(ref iTitleId)
            ;if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                 return iRet;
            }
            }
            else
            {
                 iTitleId = 0;
            }
            return iRet;
        }
    }
}
