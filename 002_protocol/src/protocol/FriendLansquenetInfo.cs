/*
 * Packs one companion entry of the friend-detail reply into the TDR wire form and reads it back.
 * The entry holds four Int32 values, a nested WeaponDetail, and a combat-power value that is on
 * the wire only from schema version 47. The byte-array overloads check and wrap the caller's array
 * and then defer to the buffer overloads. FriendDetailRes calls those buffer overloads directly
 * for each entry it holds, passing its own clamped cutVer.
 */
using System;
using tsf4g_tdr_csharp;

// 好友生命旗手信息
namespace protocol
{
    public class FriendLansquenetInfo : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// dwCombatPower is written and read only when the effective cutVer is at least 47.
        /// </summary>
        public static readonly uint CURRVERSION = 497; public static readonly uint VERSION_dwCombatPower = 47; 

        public Int32 iId;
        public Int32 iResId;
        public Int32 iLevel;
        public Int32 iQuality;
        /// <summary>
        /// Packed and unpacked between iQuality and dwCombatPower, with the same clamped cutVer
        /// this record uses.
        /// </summary>
        public WeaponDetail stMainHand = new WeaponDetail();
        /// <summary>
        /// Unsigned, written with writeUInt32. Streams older than version 47 leave it at 0 after
        /// unpack.
        /// </summary>
        public uint dwCombatPower;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Fails with TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array or a size beyond
        /// the array. buffer and usedSize are updated only when packing succeeds.
        /// </summary>
        public TdrError.ErrorType pack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // 0 or any value above 497 becomes 497. A caller passing FriendDetailRes's clamped 674
            // therefore packs this record at 497, with combat power included.
            if (System.UInt32.MinValue == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // These four Int32 values go out unconditionally and in this order. unpack reads them
            // back in the same order.
            iRet = destBuf.writeInt32(this.iId);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(this.iResId);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(this.iLevel);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(this.iQuality);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stMainHand.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // With cutVer 40 the record ends after the weapon. With cutVer 47 or more, four more
            // bytes of combat power follow.
            if (VERSION_dwCombatPower <= cutVer)
            {
                iRet = destBuf.writeUInt32(this.dwCombatPower);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is filled in even when unpacking fails.
        /// </summary>
        public TdrError.ErrorType unpack(ref Byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (System.UInt32.MinValue == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iId);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iResId);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iLevel);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iQuality);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stMainHand.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (VERSION_dwCombatPower <= cutVer)
            {
                iRet = srcBuf.readUInt32(ref this.dwCombatPower);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                // Older streams have no combat power, so it is zeroed rather than left from a
                // previous read.
                this.dwCombatPower = 0;
            }

            return iRet;
        }


    }
}
