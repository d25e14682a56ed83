/*
 * Serializes one request record to and from a byte buffer in a fixed field order. Three trailing
 * fields are written or read only when the effective version reaches the number tied to each
 * field. Each byte-array overload checks the array, wraps it in a TDR read or write buffer and
 * hands off to the buffer overload. The buffer overload does the field-by-field work and stops at
 * the first step that does not return TDR_NO_ERROR. The four vector members are delegated to their
 * own pack and unpack calls with the same cutVer, so both sides must use the same cutVer for the
 * byte layout to line up.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    //
    // <protocol/CSMatchHeadShootReq>
    //
    public class CSMatchHeadShootReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        //
        // Members
        public ushort wTargetId;
        /// <summary>
        /// Created in the constructor, as are the other three vectors, so pack and unpack call
        /// straight into them with no null check; setting one to null makes those calls throw.
        /// </summary>
        public CSVector3s stSourcePos;
        public CSVector3s stSourceDir;
        public CSVector3s stTargetPos;
        public CSVector3s stHitPos;
        public Int32 iFinalDamage;
        public byte bMask;
        public Int32 iWeaponResId;
        public byte bMutiRaycastIndex;
        public byte bCurAmmoInCharge;
        //
        // Constructor && Destructor
        public CSMatchHeadShootReq()
        {
            //Members
            stSourcePos = new CSVector3s();
            stSourceDir = new CSVector3s();
            stTargetPos = new CSVector3s();
            stHitPos = new CSVector3s();
        }
        // Versions: default, cur
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// Upper bound for cutVer: a cutVer of 0 or above 460 is treated as 460, which includes
        /// every optional field.
        /// </summary>
        public static readonly uint CURRVERSION = 460;
        // Version: iWeaponResId
        public static readonly uint VERSION_iWeaponResId = 121;
        // Version: bMutiRaycastIndex
        public static readonly uint VERSION_bMutiRaycastIndex = 458;
        // Version: bCurAmmoInCharge
        public static readonly uint VERSION_bCurAmmoInCharge = 460;
        // Interface: construct

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            // Returns success without touching any field, so calling it does not reset a reused
            // instance.
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// On success the caller's buffer reference is replaced by the start array reported by the
        /// write buffer, and usedSize receives the used size. On any error both ref arguments are
        /// left as passed in.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, or a size larger than the array, before anything is
            // written.
            if ((null == buffer)
                || (0 == buffer.GetLength(0))
                || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = srcBuf.getBeginPtr();
                usedSize = srcBuf.getUsedSize();
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Worked example: cutVer 0 becomes 460 and cutVer 9999 becomes 460. cutVer 300 stays
            // 300 and later drops the two fields tied to 458 and 460.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Fixed part of the layout, in order: an unsigned 16-bit target id, four vectors, a
            // 32-bit damage value and one mask byte. Unpack reads in the same order, so reordering
            // one side alone breaks the other.
            iRet = destBuf.writeUInt16(wTargetId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The vectors receive the clamped cutVer, e.g. 460 when the caller passed 0.
            iRet = stSourcePos.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = stSourceDir.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = stTargetPos.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = stHitPos.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iFinalDamage);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bMask);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Optional fields are appended in ascending version order. With cutVer 121 to 457 only
            // iWeaponResId follows bMask; with 458 or 459 bMutiRaycastIndex follows as well; only
            // at 460 are all three written.
            if (VERSION_iWeaponResId <= cutVer)
            {
                iRet = destBuf.writeInt32(iWeaponResId);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            if (VERSION_bMutiRaycastIndex <= cutVer)
            {
                iRet = destBuf.writeUInt8(bMutiRaycastIndex);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            if (VERSION_bCurAmmoInCharge <= cutVer)
            {
                iRet = destBuf.writeUInt8(bCurAmmoInCharge);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // Every earlier failure has already returned, so this is TDR_NO_ERROR.
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer)
                || (0 == buffer.GetLength(0))
                || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            // usedSize below is set even when unpack fails, telling the caller how far reading got
            // before the error.
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Fields read before a failure keep their new values, so after an error the object can
        /// hold a mix of old and new data.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Same clamp as pack. A sender and receiver that pass different cutVer values disagree
            // on whether the trailing fields are present.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt16(ref wTargetId);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = stSourcePos.unpack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = stSourceDir.unpack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = stTargetPos.unpack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = stHitPos.unpack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iFinalDamage);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bMask);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (VERSION_iWeaponResId <= cutVer)
            {
                iRet = srcBuf.readInt32(ref iWeaponResId);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                // A field newer than cutVer is absent from the stream, so it is zeroed rather than
                // keeping a stale value from an earlier unpack into this instance.
                iWeaponResId = 0;
            }

            if (VERSION_bMutiRaycastIndex <= cutVer)
            {
                iRet = srcBuf.readUInt8(ref bMutiRaycastIndex);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                bMutiRaycastIndex = 0;
            }

            if (VERSION_bCurAmmoInCharge <= cutVer)
            {
                iRet = srcBuf.readUInt8(ref bCurAmmoInCharge);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                bCurAmmoInCharge = 0;
            }

            return iRet;
        }
    }
}
