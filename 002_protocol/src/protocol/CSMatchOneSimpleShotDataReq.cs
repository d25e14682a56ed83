/*
 * Converts one message to bytes and back. The message holds a nested CSMatchSimpleShootData, a
 * CSVector3s, and three later fields, each of which is written only when cutVer has reached the
 * version recorded for it. Pack and unpack clamp cutVer first and then pass the same value into
 * the nested structures, so the whole tree follows one layout. On unpack, fields that the chosen
 * version leaves out are reset instead of read, so values from an earlier message do not survive.
 */
using System;


namespace protocol
{
    public class CSMatchOneSimpleShotDataReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public static readonly UInt32 BASEVERSION = 1;
        /// <summary>
        /// CURRVERSION is the newest layout, and each VERSION_ constant is the first cutVer whose
        /// layout carries that field. Example: cutVer 300 carries iWeaponResId (121) and
        /// iCurAmmoInCharge (247) but not stAimPosition (403).
        /// </summary>
        public static readonly UInt32 CURRVERSION = 685;
        public static readonly UInt32 VERSION_iWeaponResId = 121;
        public static readonly UInt32 VERSION_iCurAmmoInCharge = 247;
        public static readonly UInt32 VERSION_stAimPosition = 403;

        /// <summary>
        /// Allocates all three nested objects up front, so pack, unpack and the construct fallback
        /// can call into them directly.
        /// </summary>
        public CSMatchOneSimpleShotDataReq()
        {
              this.stSimpleShootData = new CSMatchSimpleShootData();
              this.stFaceDirection = new CSVector3s();
              this.stAimPosition = new CSVector3s();
        }


        public CSMatchSimpleShootData stSimpleShootData;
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
        /// Validates the array and size, packs through a TdrWriteBuf, and updates buffer and
        /// usedSize only on success.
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
        /// Wire order is stSimpleShootData, then stFaceDirection, then the versioned fields in
        /// rising version order. A lower cutVer therefore produces a prefix of the full layout.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Example: cutVer 0 or 900 both become 685, which includes every versioned field.
            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

               // The nested structure gets the clamped cutVer, so its own version gates use the
               // same number as this message.
               iRet = stSimpleShootData.pack(ref destBuf, cutVer);
               if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
               iRet = stFaceDirection.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Each versioned field is written only if cutVer has reached its threshold; otherwise
            // it is skipped and takes up no bytes.
            if (VERSION_iWeaponResId <= cutVer)
            {
                iRet = destBuf.writeInt32(iWeaponResId);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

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
        /// usedSize is taken from the read buffer even on failure; only the return code tells
        /// whether the fields are complete.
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

        /// <summary>
        /// Mirrors pack: it clamps cutVer the same way, reads the two nested structures, and then
        /// applies the same version tests so the reads line up with what pack wrote.
        /// </summary>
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

               iRet = stSimpleShootData.unpack(ref srcBuf, cutVer);
               if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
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
                // Layouts before version 121 carry no weapon id, so it is zeroed rather than left
                // from a previous unpack.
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
                // Zeroed for layouts before version 247, for the same reason.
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
                // When the stream has no aim data, stAimPosition's construct is called instead of
                // reading it, and any error from construct is returned just as a read error would
                // be.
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
