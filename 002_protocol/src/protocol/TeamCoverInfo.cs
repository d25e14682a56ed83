/*
 * Encodes a team cover entry whose wire layout grows with the cut version. wCharacterId and
 * iCoverID are always present; ullRoleID, iVipLvl, the two length-prefixed strings and iAvatarId
 * appear from version 208, and stGuildShowInfo from 447. pack and unpack test the same VERSION_
 * constants in the same order, so both sides agree on the field list for a given cutVer. Strings
 * are held in fixed byte arrays as zero-terminated text, each preceded on the wire by a byte count
 * that pack fills in afterwards and unpack checks. For fields the chosen version leaves out,
 * unpack resets the numeric ones and calls construct() on the guild info, but leaves the string
 * arrays untouched.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class TeamCoverInfo:tsf4g_csharp_interface,IPackable,IUnpackable
 {

        /// <summary>
        /// The arrays start at their full capacities of 32 and 256 bytes, which LENGTH_szName and
        /// LENGTH_szHeadImgUrl repeat, and the runtime fills them with zeros.
        /// </summary>
        public TeamCoverInfo()
        {
        szName = new byte[32];
        szHeadImgUrl = new byte[256];
                stGuildShowInfo = new GuildShowInfo();
        }

        public static readonly  uint BASEVERSION = 1;
        public static readonly  uint CURRVERSION = 447;
        /// <summary>
        /// Each VERSION_ value is the first cutVer at which that field is on the wire; a field is
        /// included whenever its VERSION_ value is at most cutVer.
        /// </summary>
        public static readonly  uint VERSION_ullRoleID = 208;
        public static readonly  uint VERSION_iVipLvl = 208;
        public static readonly  uint VERSION_szName = 208;
        public static readonly  uint VERSION_szHeadImgUrl = 208;
        public static readonly  uint VERSION_iAvatarId = 208;
        public static readonly  uint VERSION_stGuildShowInfo = 447;
        /// <summary>
        /// These capacities include the terminator, so pack accepts at most 31 and 255 bytes of
        /// text before the zero byte.
        /// </summary>
        public static readonly  uint LENGTH_szName = 32;
        public static readonly  uint LENGTH_szHeadImgUrl = 256;

        public  TdrError.ErrorType construct()
        {
                TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
                return iRet;
        }
        /// <summary>
        /// Validates the array and size, then packs through a write buffer. buffer and usedSize are
        /// written back only on success.
        /// </summary>
        public  TdrError.ErrorType pack(ref byte[] buffer,int size,ref int usedSize,uint cutVer)
        {
                if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                {
                    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
                }
                TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);

                TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
                {
                    buffer = destBuf.getBeginPtr();
                    usedSize = destBuf.getUsedSize();
                }
                return iRet;
        }

        public  TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
        {
                TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

                // After this step cutVer lies between 1 and 447. A value of 300 includes every
                // field up to iAvatarId but leaves out stGuildShowInfo, while 0 selects the full
                // 447 layout.
                if (cutVer == 0 || CURRVERSION < cutVer)
                {
					cutVer = CURRVERSION;
                }
                if (BASEVERSION > cutVer)
                {
                        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }

                // These two fields have no version gate and come first in every layout.
                iRet = destBuf.writeUInt16(wCharacterId);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }
                iRet = destBuf.writeInt32(iCoverID);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }
                // Below 208 this block and every gated block after it are skipped, so a
                // version-100 encoding is just the UInt16 id followed by the Int32 cover id.
                if (VERSION_ullRoleID <= cutVer)
                {
                    iRet = destBuf.writeUInt64(ullRoleID);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
                if (VERSION_iVipLvl <= cutVer)
                {
                    iRet = destBuf.writeInt32(iVipLvl);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
                if (VERSION_szName <= cutVer)
                {
                        // Records where the length prefix goes and reserves a uint32-sized slot
                        // for it, because the byte count is known only after the text and
                        // terminator are written.
                        Int32 szName_pUsedSize_pos = destBuf.getUsedSize();
                        iRet = destBuf.reserve(TdrSizeInfo.size_info[(int)TdrSizeInfo.SizeType.TDR_TYPE_UINT32]);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                                return iRet;
                        }
                        Int32 szName_actualSize_begin = destBuf.getUsedSize();
                        // Text length counts up to the first zero byte. A length of 32 or more
                        // leaves no room for the terminator within LENGTH_szName, so packing
                        // fails; "Ann" gives 3 and passes.
                        Int32 szName_actualSize = TdrTypeUtil.cstrlen(szName);
                        if (szName_actualSize >= LENGTH_szName)
                        {
                                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                        iRet = destBuf.writeCString(szName, szName_actualSize);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                                return iRet;
                        }
                        // An explicit zero byte follows the text, because writeCString is given
                        // only the text length.
                        iRet = destBuf.writeUInt8((byte)(0));
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                                return iRet;
                        }
                        // The count is measured from just after the prefix, so it includes the
                        // terminator; "Ann" gives 4, which goes into the slot reserved at
                        // szName_pUsedSize_pos.
                        uint szName_actual_size = (uint)(destBuf.getUsedSize() - szName_actualSize_begin);
                        iRet = destBuf.writeUInt32(szName_actual_size, szName_pUsedSize_pos);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                                return iRet;
                        }
                }
                if (VERSION_szHeadImgUrl <= cutVer)
                {
                        // Uses the same reserve-then-fill prefix scheme as szName, but with the
                        // 256-byte cap.
                        Int32 szHeadImgUrl_pUsedSize_pos = destBuf.getUsedSize();
                        iRet = destBuf.reserve(TdrSizeInfo.size_info[(int)TdrSizeInfo.SizeType.TDR_TYPE_UINT32]);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                                return iRet;
                        }
                        Int32 szHeadImgUrl_actualSize_begin = destBuf.getUsedSize();
                        Int32 szHeadImgUrl_actualSize = TdrTypeUtil.cstrlen(szHeadImgUrl);
                        if (szHeadImgUrl_actualSize >= LENGTH_szHeadImgUrl)
                        {
                                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                        iRet = destBuf.writeCString(szHeadImgUrl, szHeadImgUrl_actualSize);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                                return iRet;
                        }
                        iRet = destBuf.writeUInt8((byte)(0));
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                                return iRet;
                        }
                        uint szHeadImgUrl_actual_size = (uint)(destBuf.getUsedSize() - szHeadImgUrl_actualSize_begin);
                        iRet = destBuf.writeUInt32(szHeadImgUrl_actual_size, szHeadImgUrl_pUsedSize_pos);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                                return iRet;
                        }
                }
                if (VERSION_iAvatarId <= cutVer)
                {
                    iRet = destBuf.writeInt32(iAvatarId);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
                if (VERSION_stGuildShowInfo <= cutVer)
                {
                // The nested guild info receives the same clamped cutVer as this struct.
                iRet = stGuildShowInfo.pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                        return iRet;
                }
                }
                return iRet;
        }
        /// <summary>
        /// Validates like pack. usedSize is always assigned, so after a failure it reflects the
        /// bytes consumed before the error.
        /// </summary>
        public  TdrError.ErrorType unpack(ref byte[] buffer,int size,ref int usedSize,uint cutVer)
        {
                if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
                {
                    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
                }
                TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);

                TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
                usedSize = srcBuf.getUsedSize();
                return iRet;
        }

        public  TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
        {
                TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

                if (cutVer == 0 || CURRVERSION < cutVer)
                {
					cutVer = CURRVERSION;
                }
                if (BASEVERSION > cutVer)
                {
                        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }

                iRet = srcBuf.readUInt16(ref wCharacterId);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;
                iRet = srcBuf.readInt32(ref iCoverID);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;
                // Fields newer than cutVer are not read. The else branches reset them to 0 so that
                // values from an earlier decode do not remain.
                if (VERSION_ullRoleID <= cutVer)
                {
                    iRet = srcBuf.readUInt64(ref ullRoleID);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;
                }
                else
                {
                    ullRoleID = 0;
                }
                if (VERSION_iVipLvl <= cutVer)
                {
                    iRet = srcBuf.readInt32(ref iVipLvl);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;
                }
                else
                {
                    iVipLvl = 0;
                }
                if (VERSION_szName <= cutVer)
                {
                        UInt32 szName_size = 0;
                        // This is the prefix pack wrote, and the count includes the terminator.
                        iRet = srcBuf.readUInt32(ref szName_size);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                                return iRet;
                        }
                        // A prefix larger than the unread input is rejected before anything is
                        // allocated or copied.
                        if (szName_size > srcBuf.getLeftSize())
                        {
                            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ; 
                        }
                        // The array only ever grows, and never past LENGTH_szName. A prefix of 40
                        // fails with TDR_ERR_STR_LEN_TOO_BIG, while an array already 32 long is
                        // reused for any prefix up to 32.
                        if (szName_size > szName.GetLength(0))
                        {
                                if (szName_size <= LENGTH_szName)
                                {
                                        szName = new byte[szName_size];
                                }
                                else
                                {
                                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                                }
                        }
                        // A zero prefix cannot hold even the terminator, and rejecting it keeps
                        // the index szName_size - 1 used below valid.
                        if (1 > szName_size)
                        {
                                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                        }
                        iRet = srcBuf.readCString(ref szName, (Int32)szName_size);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                                return iRet;
                        }
                    // The last byte covered by the count must be the terminator.
                    if (szName[szName_size - 1] != 0)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }
                        // The text must also end exactly there. For a prefix of 4, "Ann\0" gives 3
                        // + 1 = 4 and passes, but "A\0n\0" gives 1 + 1 = 2 and fails. Leftover
                        // bytes past the prefix cannot change this, because a zero is already
                        // known to sit at szName_size - 1.
                        Int32 szName_actualSize = TdrTypeUtil.cstrlen(szName) + (Int32)1;
                        if ((UInt32)szName_actualSize != szName_size)
                        {
                                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                        }
                }
                if (VERSION_szHeadImgUrl <= cutVer)
                {
                        UInt32 szHeadImgUrl_size = 0;
                        // Applies the same sequence of checks as szName: prefix against remaining
                        // input, growth capped at LENGTH_szHeadImgUrl, a non-zero count, a
                        // terminator at the end and no earlier zero.
                        iRet = srcBuf.readUInt32(ref szHeadImgUrl_size);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                                return iRet;
                        }
                        if (szHeadImgUrl_size > srcBuf.getLeftSize())
                        {
                            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ; 
                        }
                        if (szHeadImgUrl_size > szHeadImgUrl.GetLength(0))
                        {
                                if (szHeadImgUrl_size <= LENGTH_szHeadImgUrl)
                                {
                                        szHeadImgUrl = new byte[szHeadImgUrl_size];
                                }
                                else
                                {
                                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                                }
                        }
                        if (1 > szHeadImgUrl_size)
                        {
                                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                        }
                        iRet = srcBuf.readCString(ref szHeadImgUrl, (Int32)szHeadImgUrl_size);
                        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        {
                                return iRet;
                        }
                    if (szHeadImgUrl[szHeadImgUrl_size - 1] != 0)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }
                        Int32 szHeadImgUrl_actualSize = TdrTypeUtil.cstrlen(szHeadImgUrl) + (Int32)1;
                        if ((UInt32)szHeadImgUrl_actualSize != szHeadImgUrl_size)
                        {
                                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                        }
                }
                // Read after both strings, which is where pack placed it; below version 208 it is
                // reset to 0.
                if (VERSION_iAvatarId <= cutVer)
                {
                    iRet = srcBuf.readInt32(ref iAvatarId);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;
                }
                else
                {
                    iAvatarId = 0;
                }
                if (VERSION_stGuildShowInfo <= cutVer)
                {
                // Passes the same cutVer down, so the nested struct decodes with the version
                // chosen here.
                iRet = stGuildShowInfo.unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;
                }
                else
                {
                // When the guild info is absent at this version, construct() is called on the
                // existing member instead of reading, and its error is returned if it fails.
                iRet = stGuildShowInfo.construct();
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                        return iRet;
                }

                return iRet;

        }
        public UInt16 wCharacterId = 0;
        public Int32 iCoverID = 0;
        public UInt64 ullRoleID = 0;
        public Int32 iVipLvl = 0;
        /// <summary>
        /// Zero-terminated text kept as raw bytes. The array can be longer than the text, and
        /// unpack replaces it only with a larger array of at most 32 bytes.
        /// </summary>
        public byte[] szName;
        /// <summary>
        /// Same storage rules as szName, with a 256-byte limit.
        /// </summary>
        public byte[] szHeadImgUrl;
        public Int32 iAvatarId = 0;
        /// <summary>
        /// Packed only from version 447; below that, unpack calls construct() on it instead.
        /// </summary>
        public GuildShowInfo stGuildShowInfo;
}
}
