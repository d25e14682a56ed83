/*
 * Converts a fixed record of scalar fields to bytes and back through the TDR buffers: an unsigned
 * 16-bit value, a float, a signed 32-bit value, a signed byte, an unsigned byte and, from version
 * 458 on, one more unsigned byte. The byte-array overloads check the caller's array and delegate
 * to the buffer overloads. Those clamp cutVer, then write or read each field in declaration order
 * and return at the first error. Unpack has to mirror pack's order and version test exactly for
 * the bytes to line up.
 */
using System;


namespace protocol
{
    public class CSMatchShootData_Anti : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public static readonly UInt32 BASEVERSION = 1;
        /// <summary>
        /// CURRVERSION equals VERSION_bMutiRaycastIndex. The last field is therefore present at the
        /// current version and dropped for any cutVer from 1 to 457.
        /// </summary>
        public static readonly UInt32 CURRVERSION = 458;
        public static readonly UInt32 VERSION_bMutiRaycastIndex = 458;


        public UInt16 wTargetId;
        public float fHitDist;
        public Int32 iFinalDamage;
        public SByte chHitBodyType;
        public Byte bMask;
        public Byte bMutiRaycastIndex;



        /// <summary>
        /// Returns TDR_NO_ERROR and leaves every field unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Validates the caller's array and size, then packs through a TdrWriteBuf. buffer and
        /// usedSize change only when packing succeeds.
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
        /// Each writer call matches its field's C# type: writeUInt16, writeFloat, writeInt32,
        /// writeInt8 for the SByte and writeUInt8 for the Bytes. Changing a field's type means
        /// changing the matching call in both pack and unpack.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Example: cutVer 0 becomes 458, so bMutiRaycastIndex is written; cutVer 1000 also
            // becomes 458.
            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

               iRet = destBuf.writeUInt16(wTargetId);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


               iRet = destBuf.writeFloat(fHitDist);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


               iRet = destBuf.writeInt32(iFinalDamage);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


               iRet = destBuf.writeInt8(chHitBodyType);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


               iRet = destBuf.writeUInt8(bMask);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // Example: cutVer 400 fails this test, so the record ends after bMask.
            if (VERSION_bMutiRaycastIndex <= cutVer)
            {
                iRet = destBuf.writeUInt8(bMutiRaycastIndex);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

        /// <summary>
        /// usedSize is set from the read buffer even when unpack fails.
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
        /// Reads fields with the reader call that matches each one's type, in the same order pack
        /// writes them.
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

               iRet = srcBuf.readUInt16(ref wTargetId);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


               iRet = srcBuf.readFloat(ref fHitDist);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


               iRet = srcBuf.readInt32(ref iFinalDamage);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


               iRet = srcBuf.readInt8(ref chHitBodyType);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


               iRet = srcBuf.readUInt8(ref bMask);

            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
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
                // For layouts before version 458 the byte is absent, so the field is zeroed
                // instead of keeping a previous value.
                bMutiRaycastIndex = 0;
            }

            return iRet;
        }
    };
}
