/*
 * Serializes the bodies of single-player team requests and responses, team cancel requests,
 * responses and notifications, and a per-role network entry to and from byte buffers. Each class
 * has two pack and two unpack overloads. The byte-array overload checks the buffer, wraps it in a
 * TdrWriteBuf or TdrReadBuf and hands off to the buffer overload. The buffer overload writes or
 * reads fields one at a time in a fixed order and returns the first error code it meets. A cutVer
 * argument picks the schema version, and zero or anything above a class's CURRVERSION means its
 * newest. Only CSTeamSingleReq has version-gated fields and nested structures, and its pack and
 * unpack must walk identical field orders for packed bytes to read back.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    /// <summary>
    /// Request carrying room, map and difficulty, a play list of up to 10 entries, an equipment
    /// scheme id and scheme, network requirements and three trailing ids. Fields added in later
    /// schema versions are written and read only when cutVer reaches their VERSION_ constant, so
    /// one object can produce several wire layouts.
    /// </summary>
    public class CSTeamSingleReq : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Pre-fills every play-list slot and the scheme so pack can dereference any entry below
        /// iPlayListCount without a null check. Callers only set iPlayListCount and fill that many
        /// leading entries.
        /// </summary>
        public CSTeamSingleReq()
        {
            // Ten slots match the upper bound of 10 that pack and unpack enforce on
            // iPlayListCount.
            astPlayList = new PlayListDetail[10];
            for (int i = 0; i < astPlayList.Length; ++i)
            {
                astPlayList[i] = new PlayListDetail();
            }

            stArmerEquipScheme = new ArmerEquipScheme();
        }

        ///
        /// <summary>
        ///
        /// Field iRoomType
        /// </summary>
        /// 
        public int iRoomType;
        ///
        /// <summary>
        ///
        /// Field iMapID
        /// </summary>
        /// 
        public int iMapID;
        ///
        /// <summary>
        ///
        /// Field iHardLevel
        /// 
        /// 0
        /// </summary>
        /// 
        public int iHardLevel;
        ///
        /// <summary>
        /// Field iPlayListCount
        /// </summary>
        /// 
        public int iPlayListCount;
        ///
        /// <summary>
        /// iPlayListCount
        /// Field astPlayList
        /// </summary>
        /// 
        public PlayListDetail[] astPlayList;
        ///
        /// <summary>
        ///
        /// Field chMatchSubType
        /// 
        /// 0
        /// </summary>
        /// 
        public SByte chMatchSubType;
        ///
        /// <summary>
        ///
        /// Field bReconfirm
        /// 
        /// 0
        /// </summary>
        /// 
        public byte bReconfirm;
        ///
        /// <summary>
        ///
        /// Field iArmerSchemeID
        /// 
        /// 0
        /// </summary>
        /// 
        public int iArmerSchemeID;
        ///
        /// <summary>
        ///
        /// Field stArmerEquipScheme
        /// </summary>
        /// 
        public ArmerEquipScheme stArmerEquipScheme;
        ///
        /// <summary>
        ///匹配要求的网络类型
        /// Field chNetworkType
        /// </summary>
        /// 
        public SByte chNetworkType;
        ///
        /// <summary>
        ///网络延迟要求
        /// Field iNetworkDelay
        /// </summary>
        /// 
        public int iNetworkDelay;
        /// <summary>
        /// These three ids have no VERSION_ constant. pack writes them and unpack reads them after
        /// every gated field for any cutVer, so they always close the body.
        /// </summary>
        public uint iModelID;
        public uint iCarrerID;
        public uint iLookID;

        /// <summary>
        /// BASEVERSION and CURRVERSION bound the accepted cutVer, and each VERSION_ constant is the
        /// lowest cutVer whose layout contains that field. Example: cutVer 400 includes
        /// iPlayListCount and astPlayList (216) and chMatchSubType (378). It leaves out bReconfirm
        /// (454), the scheme fields (464) and the network fields (614).
        /// </summary>
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 614;
        public static readonly UInt32 VERSION_iPlayListCount = 216;
        public static readonly UInt32 VERSION_astPlayList = 216;
        public static readonly UInt32 VERSION_chMatchSubType = 378;
        public static readonly UInt32 VERSION_bReconfirm = 454;
        public static readonly UInt32 VERSION_iArmerSchemeID = 464;
        public static readonly UInt32 VERSION_stArmerEquipScheme = 464;
        public static readonly UInt32 VERSION_chNetworkType = 614;
        public static readonly UInt32 VERSION_iNetworkDelay = 614;

        /// <summary>
        /// Does no work and reports success. unpack uses the nested structures' construct to reset
        /// parts the selected version leaves out.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Rejects a null or empty buffer, or a size larger than the array, then packs through a
        /// TdrWriteBuf bounded by size. Only on success is the caller's buffer reference replaced
        /// by the write buffer's start array and usedSize set to the bytes written. On any error
        /// both ref arguments keep what the caller passed.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes the body in the same field order unpack reads it, skipping each field newer than
        /// the resolved cutVer. It stops at the first write or nested pack that does not return
        /// TDR_NO_ERROR and returns that code.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Zero and any value above 614 both resolve to the newest layout, so passing 0 writes
            // every field.
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The first three ints belong to every version and are written ahead of all gated
            // fields.
            iRet = destBuf.writeInt32(this.iRoomType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(this.iMapID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(this.iHardLevel);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }


            if (VERSION_iPlayListCount <= cutVer)
            {
                iRet = destBuf.writeInt32(this.iPlayListCount);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            // Only entries 0 to iPlayListCount-1 are written, with nothing separating them. A
            // reader learns how many follow only from the count written just before, so the count
            // and the entries must agree.
            if (VERSION_astPlayList <= cutVer)
            {
                // The count is bounded to 0..10 before any entry is touched, matching the checks
                // unpack applies to the value it reads.
                if (this.iPlayListCount < 0)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (this.iPlayListCount > 10)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                // astPlayList may be shorter than 10, for instance the exact-size array unpack
                // allocates. With length 2 and count 3 this returns an error instead of indexing
                // past the end.
                if (this.astPlayList.Length < this.iPlayListCount)
                {
                    return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
                }
                for (int i = 0; i < this.iPlayListCount; ++i)
                {
                    // Nested entries get the already-resolved cutVer, so a caller passing 0 has
                    // 614 forwarded rather than 0.
                    iRet = this.astPlayList[i].pack(ref destBuf, cutVer);

                    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return iRet;
                    }

                }
            }

            // Both one-byte fields are written with the single-byte writers, chMatchSubType signed
            // and bReconfirm unsigned. A reader must use the matching widths or every later field
            // shifts.
            if (VERSION_chMatchSubType <= cutVer)
            {
                iRet = destBuf.writeInt8(this.chMatchSubType);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (VERSION_bReconfirm <= cutVer)
            {
                iRet = destBuf.writeUInt8(this.bReconfirm);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (VERSION_iArmerSchemeID <= cutVer)
            {
                iRet = destBuf.writeInt32(this.iArmerSchemeID);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            // The scheme is packed as a nested structure under the same version as iArmerSchemeID,
            // so both appear together from 464 on.
            if (VERSION_stArmerEquipScheme <= cutVer)
            {
                iRet = this.stArmerEquipScheme.pack(ref destBuf, cutVer);

                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }

            }

            // Both network fields share version 614, so a cutVer of 613 or below omits the pair.
            if (VERSION_chNetworkType <= cutVer)
            {
                iRet = destBuf.writeInt8(this.chNetworkType);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (VERSION_iNetworkDelay <= cutVer)
            {
                iRet = destBuf.writeInt32(this.iNetworkDelay);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            // Written for every cutVer. With cutVer 1 the body is iRoomType, iMapID and iHardLevel
            // followed directly by these three values.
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

        /// <summary>
        /// Mirrors the pack entry point with a TdrReadBuf. Unlike pack, usedSize is assigned
        /// whether or not unpack succeeds, so on failure it holds the read buffer's used size at
        /// the point reading stopped.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Reads fields in exactly the order pack writes them. Any field the selected version lacks
        /// is set to 0, or its structure reset through construct, so values from a message
        /// previously unpacked into this object do not survive.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iRoomType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iMapID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iHardLevel);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }


            // The count and the list share version 216, so the else branch below runs only when
            // the count was also absent.
            if (VERSION_iPlayListCount <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iPlayListCount);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                // Below 216 there is no count on the wire. Forcing 0 here makes the play-list
                // fallback further down loop zero times.
                this.iPlayListCount = 0;
            }

            if (VERSION_astPlayList <= cutVer)
            {
                // The count comes straight from the buffer, so it is bounded to 0..10 before it is
                // used as an array size.
                if (this.iPlayListCount < 0)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (this.iPlayListCount > 10)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                // The array is replaced by one sized exactly to the count, so afterwards
                // astPlayList.Length equals iPlayListCount. A count of 3 leaves a 3-element array
                // and 0 an empty one. A later pack still works because its length check only needs
                // the count not to exceed the length.
                this.astPlayList = new PlayListDetail[this.iPlayListCount];

                // Every entry is allocated before reading starts, so each unpack call below has an
                // object to fill.
                for (int i = 0; i < this.iPlayListCount; ++i)
                {
                    this.astPlayList[i] = new PlayListDetail();
                }

                for (int i = 0; i < this.iPlayListCount; ++i)
                {
                    iRet = this.astPlayList[i].unpack(ref srcBuf, cutVer);

                    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return iRet;
                    }
                }



            }
            else
            {
                // Reached only for cutVer below 216, where iPlayListCount was just set to 0. The
                // range checks pass, no entry is constructed, and the existing array stays in
                // place.
                if (this.iPlayListCount < 0)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (this.iPlayListCount > 10)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                for (int i = 0; i < this.iPlayListCount; ++i)
                {
                    iRet = this.astPlayList[i].construct();
                    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return iRet;
                    }
                }
            }

            // Each later field follows one pattern: read it when the resolved version includes it,
            // otherwise reset it to 0 so the object reflects the older layout.
            if (VERSION_chMatchSubType <= cutVer)
            {
                iRet = srcBuf.readInt8(ref this.chMatchSubType);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                this.chMatchSubType = 0;
            }

            if (VERSION_bReconfirm <= cutVer)
            {
                iRet = srcBuf.readUInt8(ref this.bReconfirm);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                this.bReconfirm = 0;
            }

            if (VERSION_iArmerSchemeID <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iArmerSchemeID);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                this.iArmerSchemeID = 0;
            }

            // The scheme is read as a nested structure at the same cutVer, using the same 464
            // threshold that gates iArmerSchemeID.
            if (VERSION_stArmerEquipScheme <= cutVer)
            {
                iRet = this.stArmerEquipScheme.unpack(ref srcBuf, cutVer);

                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }

            }
            else
            {
                // For versions below 464 the existing scheme object is kept and reset through
                // construct instead of being read.
                iRet = this.stArmerEquipScheme.construct();
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (VERSION_chNetworkType <= cutVer)
            {
                iRet = srcBuf.readInt8(ref this.chNetworkType);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                this.chNetworkType = 0;
            }

            if (VERSION_iNetworkDelay <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iNetworkDelay);
                if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                this.iNetworkDelay = 0;
            }

            // Read for every cutVer after all gated fields, matching the unconditional writes at
            // the end of pack.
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

    /// <summary>
    /// Response body holding one reserved int. Version 1 is both base and current, so cutVer
    /// selects nothing and the layout never changes.
    /// </summary>
    public class CSTeamSingleRsp : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public CSTeamSingleRsp()
        {
        }


        ///
        /// <summary>
        ///占位字段
        /// Field iReserve
        /// </summary>
        /// 
        public int iReserve;

        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Same buffer checks as CSTeamSingleReq.pack, and buffer and usedSize are updated only
        /// when packing succeeds.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Every incoming cutVer resolves to 1 here: 0 and anything larger are clamped, and 1
            // stays as is.
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The body is the single int; pack and unpack read and write nothing else.
            iRet = destBuf.writeInt32(this.iReserve);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is assigned even when the inner unpack fails.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Same clamp as pack, so the version argument has no effect on what is read.
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iReserve);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            return iRet;
        }
    }

    /// <summary>
    /// Cancel request with the same single reserved int and version 1. Its bytes are identical in
    /// layout to CSTeamSingleRsp and CSTeamCancelRsp, so only the surrounding message context tells
    /// them apart.
    /// </summary>
    public class CSTeamCancelReq : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public CSTeamCancelReq()
        {
        }


        ///
        /// <summary>
        ///占位字段
        /// Field iReserve
        /// </summary>
        /// 
        public int iReserve;

        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Rejects a null or empty buffer or an oversized size before packing. buffer and usedSize
        /// change only on success.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // 0 or any value above 1 becomes 1, so every call produces the same one-field layout.
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32(this.iReserve);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// usedSize reflects the read buffer's used size whether the inner unpack succeeded or not.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iReserve);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            return iRet;
        }
    }

    /// <summary>
    /// Cancel response with one reserved int at version 1. It packs and unpacks exactly like
    /// CSTeamCancelReq.
    /// </summary>
    public class CSTeamCancelRsp : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public CSTeamCancelRsp()
        {
        }


        ///
        /// <summary>
        ///占位字段
        /// Field iReserve
        /// </summary>
        /// 
        public int iReserve;

        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Same validation and success-only update of the ref arguments as the other pack entry
        /// points.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Any cutVer resolves to 1, so the version argument cannot change the layout.
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32(this.iReserve);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is set even on failure.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iReserve);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            return iRet;
        }
    }

    ///
    /// <summary>
    ///CSTeamCancelNotify: 系统取消队伍（异常解散队伍）
    /// </summary>
    /// 
    public class CSTeamCancelNotify : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// The body is one unsigned 64-bit operator id at version 1, written with writeUInt64 and
        /// read with readUInt64. Nothing else is on the wire.
        /// </summary>
        public CSTeamCancelNotify()
        {
        }


        ///
        /// <summary>
        ///操作者ROLEID
        /// Field ullOperaterID
        /// 
        /// 0
        /// </summary>
        /// 
        public UInt64 ullOperaterID;

        /// <summary>
        /// Base and current version are both 1, so the clamp in pack and unpack maps every cutVer
        /// to 1.
        /// </summary>
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Validates the array and size, packs through a TdrWriteBuf, and updates buffer and
        /// usedSize only when packing succeeds.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The id's width must match readUInt64 in unpack or the read will not line up with
            // what was written.
            iRet = destBuf.writeUInt64(this.ullOperaterID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is reported even if reading the id fails.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt64(ref this.ullOperaterID);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            return iRet;
        }
    }

    /// <summary>
    /// Per-role network entry of role id, network type and delay, always written in that order with
    /// no version gating. It carries the same two network fields, at the same widths, that
    /// CSTeamSingleReq adds at version 614.
    /// </summary>
    public class TeamNetworkItem : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public TeamNetworkItem()
        {
        }


        ///
        /// <summary>
        ///
        /// Field ullRoleId
        /// 
        /// 0
        /// </summary>
        /// 
        public UInt64 ullRoleId;
        ///
        /// <summary>
        ///
        /// Field chNetworkType
        /// 
        /// 0
        /// </summary>
        /// 
        public SByte chNetworkType;
        ///
        /// <summary>
        ///
        /// Field iNetworkDelay
        /// 
        /// 0
        /// </summary>
        /// 
        public int iNetworkDelay;

        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Same buffer checks and success-only update of buffer and usedSize as the other classes'
        /// pack entry points.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Any cutVer resolves to 1, so this structure always has its full three-field layout.
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The order must match unpack exactly: 64-bit id, then the signed type byte, then the
            // int delay.
            iRet = destBuf.writeUInt64(this.ullRoleId);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = destBuf.writeInt8(this.chNetworkType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(this.iNetworkDelay);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is set from the read buffer whether or not the three reads succeed.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reads the id, type byte and delay in the order pack wrote them, returning at the
            // first failing read with the earlier fields already overwritten.
            iRet = srcBuf.readUInt64(ref this.ullRoleId);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = srcBuf.readInt8(ref this.chNetworkType);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iNetworkDelay);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
