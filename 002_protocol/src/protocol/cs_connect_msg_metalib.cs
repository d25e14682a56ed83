/*
 * Defines four match messages that convert between their public fields and a binary form through
 * the TDR read and write buffers. Each class has a byte-array pack and unpack that wrap the
 * caller's array in a TdrWriteBuf or TdrReadBuf and then call the buffer overloads. Those
 * overloads first settle the cut version: 0 or anything above CURRVERSION becomes CURRVERSION.
 * They then write or read fields in one fixed order and stop at the first non-success error.
 * Fields added after BASEVERSION are guarded by their VERSION_ constants, so lower versions leave
 * those fields out of the byte stream, and unpack resets them. Nested members get the same settled
 * cut version, so they apply their own version gates against it.
 */
namespace protocol
{
    using System;
    using tsf4g_tdr_csharp;

    /// <summary>
    /// Carries one Int32, iLocalMapId. Both version constants are 1, so every requested cut version
    /// settles to 1 and the layout never changes.
    /// </summary>
    public class CSMatchHalfWayJoinFinishLoadReq : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public int iLocalMapId = 0;

        /// <summary>
        /// BASEVERSION is the lowest cut version the buffer overloads accept. CURRVERSION is the
        /// value used in place of a requested version of 0 or of anything above it.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Changes no field and returns TDR_NO_ERROR. Resetting to defaults therefore has to be
        /// done by assigning the fields directly.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Rejects a null or empty array, or a size larger than the array, before any writing.
        /// buffer and usedSize are replaced only when the inner pack succeeds, so after a failure
        /// the caller's usedSize keeps its old value.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A size of 0 with a non-empty array passes this check; the writer is then limited to
            // zero bytes.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            // The buffer overload does the actual encoding; this wrapper only adapts the raw array
            // to it and copies back the results.
            TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // Settles the version. For example, cutVer 0 becomes 1, and cutVer 7 is above
            // CURRVERSION so it also becomes 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
		
            // The only field; a failure from the writer is returned unchanged to the caller.
            iRet = destBuf.writeInt32(iLocalMapId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            return iRet;
        }

        /// <summary>
        /// Same parameter checks as pack. Unlike pack, usedSize is set even when unpacking fails,
        /// so it reports how many bytes were consumed before the error.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack(ref srcBuf,cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Reads the Int32 straight into iLocalMapId. The field therefore holds the new value only
        /// if the read succeeds.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
		
            iRet = srcBuf.readInt32(ref this.iLocalMapId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            return iRet;
        }
    }

    /// <summary>
    /// Holds a nested player record, then a reconnect flag and two CSVector3s values added in later
    /// versions. With cutVer 480, only stPlayerData and chIsReconnectPlayer (470 &lt;= 480) are
    /// written; both vectors need 488 and are left out. With cutVer 0, the version settles to 618
    /// and all four members are written.
    /// </summary>
    public class CSMatchHalfWayJoinFinishLoadNotify : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public CSMatchPlayerData stPlayerData = new  CSMatchPlayerData();
        public sbyte chIsReconnectPlayer = 0;
        public CSVector3s stCurPosition = new  CSVector3s();
        public CSVector3s stFaceDirection = new  CSVector3s();

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// The VERSION_ values are the lowest cut versions that include each field; both vectors
        /// share 488, so they always appear or vanish together.
        /// </summary>
        public static readonly uint CURRVERSION = 618;
        public static readonly uint VERSION_chIsReconnectPlayer = 470;
        public static readonly uint VERSION_stCurPosition = 488;
        public static readonly uint VERSION_stFaceDirection = 488;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Wrapper with the same validation and copy-back rules as every byte-array pack in this
        /// namespace.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// The field order here must stay identical to the unpack below, because the stream has no
        /// field tags. A reader locates each value only by its position and by the cut version.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
		
            // The nested pack receives the already settled cutVer, not the caller's raw value, so
            // its own gates compare against the same number.
            iRet = this.stPlayerData.pack(ref destBuf,cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // For cut versions below 470, the flag is not written at all, so the bytes of the next
            // field follow directly after the player data.
            if (VERSION_chIsReconnectPlayer <= cutVer) {
                iRet = destBuf.writeInt8(chIsReconnectPlayer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // Position and facing are written only from version 488 onward, in this order;
            // swapping them would swap the values on the reading side.
            if (VERSION_stCurPosition <= cutVer) {
                iRet = this.stCurPosition.pack(ref destBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            if (VERSION_stFaceDirection <= cutVer) {
                iRet = this.stFaceDirection.pack(ref destBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is set even on failure, which shows where reading stopped inside the caller's
        /// array.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack(ref srcBuf,cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Mirrors pack field by field, using the same settled version. If any read fails, it
        /// returns at once, so fields after the failing one keep whatever values they held before
        /// this call.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
		
            // The nested record reads its own portion of the stream; its size depends on its own
            // version gates evaluated against cutVer.
            iRet = this.stPlayerData.unpack(ref srcBuf,cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            if (VERSION_chIsReconnectPlayer <= cutVer)
            {
                iRet = srcBuf.readInt8(ref this.chIsReconnectPlayer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else {
                // When the version predates the flag, it is forced to 0 rather than left as it
                // was. This keeps a reused object from reporting a flag read by an earlier call.
                this.chIsReconnectPlayer = 0;
            }

            if (VERSION_stCurPosition <= cutVer) {
                iRet = this.stCurPosition.unpack(ref srcBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else {
                // For versions below 488 no bytes are read for the position; instead the member's
                // own construct is called and any error it returns aborts the unpack.
                iRet = this.stCurPosition.construct();
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            // Same rule for the facing direction: it is read only from 488 onward, otherwise it is
            // handed to construct.
            if (VERSION_stFaceDirection <= cutVer) {
                iRet = this.stFaceDirection.unpack(ref srcBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else {
                iRet = this.stFaceDirection.construct();
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
		
            return iRet;
        }
    }

    /// <summary>
    /// Carries two count-prefixed lists of at most 32 entries each: spawned widgets and destroyed
    /// static widgets. Each list is written as an Int32 count followed by exactly that many nested
    /// records. The destroyed list and its count exist only from version 386.
    /// </summary>
    public class CSMatchSyncAllWidgetInfoNotify : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public int iSpawnedWidgetCount = 0;
        /// <summary>
        /// Starts at 32 entries so pack can index any count up to the limit. Unpack replaces this
        /// array with one whose length equals the received count.
        /// </summary>
        public CSMatchSpawnPickupNotify[] astSpawnedWidgetList = new  CSMatchSpawnPickupNotify[32];
        public int iDestroyedStaticWidgetCount = 0;
        public CSMatchDestroyWidgetNotify[] astDestroyedStaticWidgetList = new  CSMatchDestroyWidgetNotify[32];

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 386;
        /// <summary>
        /// The count and the list share version 386, so the count is never present without its
        /// list, or the list without its count.
        /// </summary>
        public static readonly uint VERSION_iDestroyedStaticWidgetCount = 386;
        public static readonly uint VERSION_astDestroyedStaticWidgetList = 386;

        /// <summary>
        /// Fills both arrays with new objects so that pack never meets a null entry for counts up
        /// to 32.
        /// </summary>
        public CSMatchSyncAllWidgetInfoNotify()
        {
            for (int i = 0; i < 32; ++i)
            {
                astSpawnedWidgetList[i] = new CSMatchSpawnPickupNotify();
            }
            for (int i = 0; i < 32; ++i)
            {
                astDestroyedStaticWidgetList[i] = new CSMatchDestroyWidgetNotify();
            }
        }

        /// <summary>
        /// Leaves both counts and arrays unchanged and returns success.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Same wrapper behaviour: buffer and usedSize are updated only if the whole message,
        /// including both lists, was written.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes the spawned count, then its entries, then the destroyed count and entries when
        /// the version allows. The counts, not the array lengths, decide how many entries are
        /// written.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
	
            int i;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
		
            // The count is written before it is range-checked. A count outside 0..32 therefore
            // fails after its four bytes are already in destBuf, and the byte-array wrapper leaves
            // usedSize untouched.
            iRet = destBuf.writeInt32(iSpawnedWidgetCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            if (0 > iSpawnedWidgetCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (32 < iSpawnedWidgetCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // This matters after an unpack has shrunk the array. For example, unpacking a count of
            // 3 leaves an array of length 3; setting the count to 5 and packing then returns
            // TDR_ERR_VAR_ARRAY_CONFLICT.
            if (astSpawnedWidgetList.Length < iSpawnedWidgetCount)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first iSpawnedWidgetCount entries are written; any entries beyond the count
            // are ignored.
            for (i = 0; i < iSpawnedWidgetCount; ++i)
            {
                iRet = this.astSpawnedWidgetList[i].pack(ref destBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
		
            // Below version 386 the message ends after the spawned list, so a reader at that
            // version must not expect a second count.
            if (VERSION_iDestroyedStaticWidgetCount <= cutVer)
            {
                iRet = destBuf.writeInt32(iDestroyedStaticWidgetCount);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            // The destroyed list is checked against the same 0..32 range and array length as the
            // spawned list before any entry is written.
            if (VERSION_astDestroyedStaticWidgetList <= cutVer)
            {
                if (0 > iDestroyedStaticWidgetCount)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }
                if (32 < iDestroyedStaticWidgetCount)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                if (astDestroyedStaticWidgetList.Length < iDestroyedStaticWidgetCount)
                {
                    return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
                }
                for (i = 0; i < iDestroyedStaticWidgetCount; ++i)
                {
                    iRet = this.astDestroyedStaticWidgetList[i].pack(ref destBuf,cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            return iRet;
        }

        /// <summary>
        /// As with the other byte-array unpacks, usedSize is updated even if reading fails part-way
        /// through a list.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack(ref srcBuf,cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Reads each count, checks it, then allocates a new array of exactly that length and fills
        /// it. Previous entries are discarded rather than overwritten in place.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
	
            int i;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
		
            // The count is stored in the field before validation, so a rejected count remains in
            // iSpawnedWidgetCount after the error return.
            iRet = srcBuf.readInt32(ref this.iSpawnedWidgetCount);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            // A negative count or one above 32 is refused before allocation, which caps the array
            // at 32 entries.
            if (0 > iSpawnedWidgetCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (32 < iSpawnedWidgetCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Allocation matches the count exactly. A count of 0 gives an empty array, and a later
            // pack with a larger count then hits the length check.
            astSpawnedWidgetList = new CSMatchSpawnPickupNotify[iSpawnedWidgetCount];
            for(i=0; i < iSpawnedWidgetCount; ++i)
            {
                astSpawnedWidgetList[i] = new CSMatchSpawnPickupNotify();
            }
            // Entries are unpacked in order, each consuming its own bytes from srcBuf. A failure
            // leaves the rest of the new array as freshly created objects.
            for (i = 0; i < iSpawnedWidgetCount; ++i)
            {
                iRet = this.astSpawnedWidgetList[i].unpack(ref srcBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            if (VERSION_iDestroyedStaticWidgetCount <= cutVer)
            {
                iRet = srcBuf.readInt32(ref this.iDestroyedStaticWidgetCount);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                // When the version predates 386, the destroyed count is set to 0 instead of being
                // read.
                this.iDestroyedStaticWidgetCount = 0;
            }
            if (VERSION_astDestroyedStaticWidgetList <= cutVer)
            {
                if (0 > iDestroyedStaticWidgetCount)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }
                if (32 < iDestroyedStaticWidgetCount)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                // For version 386 and above, the array is replaced with one of the received
                // length, as with the spawned list.
                astDestroyedStaticWidgetList = new CSMatchDestroyWidgetNotify[iDestroyedStaticWidgetCount];
                for(i=0; i < iDestroyedStaticWidgetCount; ++i)
                {
                    astDestroyedStaticWidgetList[i] = new CSMatchDestroyWidgetNotify();
                }
                for (i = 0; i < iDestroyedStaticWidgetCount; ++i)
                {
                    iRet = this.astDestroyedStaticWidgetList[i].unpack(ref srcBuf,cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }
            else {
                if (0 > iDestroyedStaticWidgetCount)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }
                if (32 < iDestroyedStaticWidgetCount)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                for (i = 0; i < iDestroyedStaticWidgetCount; ++i)
                {
                    iRet = this.astDestroyedStaticWidgetList[i].construct();
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }
		
            return iRet;
        }
    }

    /// <summary>
    /// Holds one player's state snapshot: twelve fields present from version 1, followed by four
    /// fields added at later versions. With cutVer 520, wAIHosterCharId (516) and wEloValue (517)
    /// are written, while iWeaponSkinAvatarId (534) and chBigHeadAtt (683) are left out.
    /// </summary>
    public class CSMatchPlayerStatusData : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public UInt16 wCharactorId = 0;
        public CSVector3s stCurPosition = new  CSVector3s();
        public CSVector3s stFaceDirection = new  CSVector3s();
        public sbyte chPlayerState = 0;
        public int iSrcCoverId = 0;
        public int iDestCoverId = 0;
        public int iCurUsingSkillId = 0;
        public int iCurUsingSkillPhase = 0;
        public int iWeaponResId = 0;
        public int iWeaponStatus = 0;
        public int iCurHP = 0;
        public int iMaxHp = 0;
        public UInt16 wAIHosterCharId = 0;
        public UInt16 wEloValue = 0;
        public int iWeaponSkinAvatarId = 0;
        public sbyte chBigHeadAtt = 0;

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// The gate values increase in the same order as the fields are written, so each higher
        /// version only appends fields at the end of the record.
        /// </summary>
        public static readonly uint CURRVERSION = 683;
        public static readonly uint VERSION_wAIHosterCharId = 516;
        public static readonly uint VERSION_wEloValue = 517;
        public static readonly uint VERSION_iWeaponSkinAvatarId = 534;
        public static readonly uint VERSION_chBigHeadAtt = 683;

        /// <summary>
        /// Leaves all sixteen fields unchanged and returns success.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Same validation and copy-back rules as the other byte-array packs.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes the fields in declaration order. The order and integer widths here must match the
        /// unpack below exactly, because the reader relies only on position.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
		
            // wCharactorId and the later wAIHosterCharId and wEloValue use UInt16; the cover,
            // skill, weapon and HP values use Int32, and the two sbyte fields use Int8.
            iRet = destBuf.writeUInt16(wCharactorId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            // Both vectors are packed through their own pack with the settled cutVer.
            iRet = this.stCurPosition.pack(ref destBuf,cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = this.stFaceDirection.pack(ref destBuf,cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = destBuf.writeInt8(chPlayerState);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = destBuf.writeInt32(iSrcCoverId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = destBuf.writeInt32(iDestCoverId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = destBuf.writeInt32(iCurUsingSkillId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = destBuf.writeInt32(iCurUsingSkillPhase);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = destBuf.writeInt32(iWeaponResId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = destBuf.writeInt32(iWeaponStatus);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = destBuf.writeInt32(iCurHP);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = destBuf.writeInt32(iMaxHp);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Each later field is written only if the settled version reaches its gate. Leaving
            // out a middle gate while writing a later one is impossible here, because the gates
            // rise in write order.
            if (VERSION_wAIHosterCharId <= cutVer)
            {
                iRet = destBuf.writeUInt16(wAIHosterCharId);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            if (VERSION_wEloValue <= cutVer)
            {
                iRet = destBuf.writeUInt16(wEloValue);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
        
            if (VERSION_iWeaponSkinAvatarId <= cutVer)
            {
                iRet = destBuf.writeInt32(iWeaponSkinAvatarId);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            // Only a cut version of 683, which is also CURRVERSION, includes this last Int8. A
            // request of 0 settles to 683 and so includes it.
            if (VERSION_chBigHeadAtt <= cutVer)
            {
                iRet = destBuf.writeInt8(chBigHeadAtt);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
		
            return iRet;
        }

        /// <summary>
        /// usedSize is set whether or not the inner unpack succeeds.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack(ref srcBuf,cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Reads the twelve base fields unconditionally, then the four gated fields. Each field
        /// missing at the settled version is set to 0, so an object reused across messages of
        /// different versions holds no leftover values.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
		
            iRet = srcBuf.readUInt16(ref this.wCharactorId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            // Both vectors are read through their own unpack; any error they return stops the read
            // before chPlayerState.
            iRet = stCurPosition.unpack(ref srcBuf,cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = stFaceDirection.unpack(ref srcBuf,cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = srcBuf.readInt8(ref this.chPlayerState);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = srcBuf.readInt32(ref this.iSrcCoverId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = srcBuf.readInt32(ref this.iDestCoverId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = srcBuf.readInt32(ref this.iCurUsingSkillId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = srcBuf.readInt32(ref this.iCurUsingSkillPhase);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = srcBuf.readInt32(ref this.iWeaponResId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = srcBuf.readInt32(ref this.iWeaponStatus);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = srcBuf.readInt32(ref this.iCurHP);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            iRet = srcBuf.readInt32(ref this.iMaxHp);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
		
            // Below 516 no bytes are consumed for this field, and it is reset to 0 instead.
            if (VERSION_wAIHosterCharId <= cutVer)
            {
                iRet = srcBuf.readUInt16(ref this.wAIHosterCharId);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else {
                this.wAIHosterCharId = 0;
            }
            if (VERSION_wEloValue <= cutVer)
            {
                iRet = srcBuf.readUInt16(ref this.wEloValue);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else {
                this.wEloValue = 0;
            }

            // The Int32 skin id is read only from version 534; at 517 through 533 it is reset to 0
            // while wEloValue is still read.
            if (VERSION_iWeaponSkinAvatarId <= cutVer) {
                iRet = srcBuf.readInt32(ref this.iWeaponSkinAvatarId);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else {
                this.iWeaponSkinAvatarId = 0;
            }

            // Below 683 this flag is zeroed. Since 683 is CURRVERSION, only a request for 683, 0
            // or anything higher reads it from the stream.
            if (VERSION_chBigHeadAtt <= cutVer)
            {
                iRet = srcBuf.readInt8(ref this.chBigHeadAtt);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else {
                this.chBigHeadAtt = 0;
            }

            return iRet;
        }
    }
}
