/*
 * Converts a list of up to five CSMatchSimpleShootData entries to bytes and back. The list is
 * preceded by a signed 32-bit count and followed by a CSVector3s and three fields gated by
 * version. Pack writes only the first iShotCount entries of astShotList. Unpack validates the
 * count and rebuilds astShotList at exactly that length before reading into it. After clamping,
 * cutVer flows unchanged into every nested call, so one number picks the layout for the entire
 * message.
 */
using System;


namespace protocol
{
    public class CSMatchSimpleShotDataReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public static readonly UInt32 BASEVERSION = 1;
        /// <summary>
        /// Each VERSION_ constant is the first cutVer whose layout carries that field. Example:
        /// cutVer 400 carries iWeaponResId and iCurAmmoInCharge but not stAimPosition, which here
        /// starts at 403.
        /// </summary>
        public static readonly UInt32 CURRVERSION = 685;
        public static readonly UInt32 VERSION_iWeaponResId = 121;
        public static readonly UInt32 VERSION_iCurAmmoInCharge = 247;
        public static readonly UInt32 VERSION_stAimPosition = 403;

        /// <summary>
        /// Fills all five slots, so pack can run with any count up to 5 before any unpack has taken
        /// place.
        /// </summary>
        public CSMatchSimpleShotDataReq()
        {
              this.astShotList = new CSMatchSimpleShootData[5];
              for (int i = 0; i < 5; i++)
              {
                 astShotList[i] = new CSMatchSimpleShootData();
              }
              this.stFaceDirection = new CSVector3s();
              this.stAimPosition = new CSVector3s();
        }


        /// <summary>
        /// This is the count of astShotList entries on the wire; only values 0 through 5 get past
        /// pack or unpack.
        /// </summary>
        public Int32 iShotCount;
        /// <summary>
        /// Unpack replaces this array with one whose length equals the unpacked count.
        /// </summary>
        public CSMatchSimpleShootData[] astShotList;
        public CSVector3s stFaceDirection;
        public Int32 iWeaponResId;
        public Int32 iCurAmmoInCharge;
        public CSVector3s stAimPosition;



        /// <summary>
        /// Returns TDR_NO_ERROR and leaves every field unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Rejects a null or empty array, or a size larger than the array. buffer and usedSize are
        /// updated only when packing succeeds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = srcBuf.getBeginPtr();
                usedSize = srcBuf.getUsedSize();
            }

            return ret;
        }

        /// <summary>
        /// Wire order is the count, the listed entries, stFaceDirection, then iWeaponResId,
        /// iCurAmmoInCharge and stAimPosition as their versions allow. Unpack reads in that same
        /// order.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Example: cutVer 0 or any value above 685 becomes 685, which includes all three
            // versioned fields.
            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

               
               // The count reaches destBuf before the checks below, so a range error still leaves
               // it written.
               iRet = destBuf.writeInt32(iShotCount);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // A negative count, a count above 5, or a count larger than the current array each
            // fail with a separate error. Example: after unpacking 1 entry, packing with
            // iShotCount 2 fails because the array length is 1.
            if (0 > iShotCount)
            {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (5 < iShotCount)
            {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            if (astShotList.Length < iShotCount)
            {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }


            // Only the first iShotCount entries are written; any extra slots are ignored.
            for (int i0=0; i0< iShotCount; ++ i0)
            {


               iRet = astShotList[i0].pack(ref destBuf, cutVer);
               if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
            }
               iRet = stFaceDirection.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (VERSION_iWeaponResId <= cutVer)
            {
                iRet = destBuf.writeInt32(iWeaponResId);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // Example: cutVer 200 passes the weapon-id test (121) but fails this one (247), so the
            // message ends after iWeaponResId.
            if (VERSION_iCurAmmoInCharge <= cutVer)
            {
                iRet = destBuf.writeInt32(iCurAmmoInCharge);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            if (VERSION_stAimPosition <= cutVer)
            {
                iRet = stAimPosition.pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is set from the read buffer even when unpacking fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

               
               // The count read here decides how many entries follow in the stream.
               iRet = srcBuf.readInt32(ref iShotCount);


            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The count is range-checked before the array is allocated, so at most five entries
            // are ever created.
            if (0 > iShotCount)
            {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (5 < iShotCount)
            {
                  return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Fresh entries replace the previous array. A count of 0 gives an empty array and no
            // entry reads.
            this.astShotList = new CSMatchSimpleShootData[iShotCount];
            for (int i = 0; i< iShotCount; ++ i)
            {
                 astShotList[i] = new CSMatchSimpleShootData();
            }

            for (int i0=0; i0< iShotCount; ++ i0)
            {


               iRet = astShotList[i0].unpack(ref srcBuf, cutVer);
               if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
            }
               iRet = stFaceDirection.unpack(ref srcBuf, cutVer);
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
                // Layouts before version 121 lack the weapon id, so it is zeroed rather than kept
                // from an earlier message.
                iWeaponResId = 0;
            }

            if (VERSION_iCurAmmoInCharge <= cutVer)
            {
                iRet = srcBuf.readInt32(ref iCurAmmoInCharge);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else 
            {
                // Layouts before version 247 lack this field, so it is zeroed for the same reason.
                iCurAmmoInCharge = 0;
            }

            if (VERSION_stAimPosition <= cutVer)
            {
                iRet = stAimPosition.unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else 
            {
                // Below version 403 there is no aim data in the stream, so stAimPosition's
                // construct is called instead, and any error it gives is returned.
                iRet = stAimPosition.construct();
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }
    };
}
