/*
 * Converts a record of three 32-bit integers, iResID, iPower and iAvatarId, to and from a TDR byte
 * stream, with version cutting. The byte-array overloads check the caller's buffer and hand off to
 * the stream overloads, which write or read the fields in a fixed order. iAvatarId is included
 * only when the normalized cutVer is at least 510, so both sides must use the same cutVer to agree
 * on the layout.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    public class WeaponView : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public static readonly UInt32 BASEVERSION = 1;
        /// <summary>
        /// A cutVer of 0, or any value above 510, is treated as 510; a value below BASEVERSION
        /// fails with TDR_ERR_CUTVER_TOO_SMALL.
        /// </summary>
        public static readonly UInt32 CURRVERSION = 510;
        public static readonly UInt32 VERSION_iAvatarId = 510;
        public Int32 iResID;

        public Int32 iPower;

        public Int32 iAvatarId;

        public TdrError.ErrorType construct()
         {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        // 以下是从IPackable接口继承的方法
        public TdrError.ErrorType pack(ref Byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
        {
            // Rejects a null or empty array, and a size larger than the array itself.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // buffer and usedSize change only on success; a failed pack leaves usedSize
                // untouched.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }


        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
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


            iRet = destBuf.writeInt32( iResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            iRet = destBuf.writeInt32( iPower);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }



            // Example: cutVer 400 writes only iResID and iPower (8 bytes). cutVer 0 normalizes to
            // 510 and adds iAvatarId, giving 12 bytes.
            if (VERSION_iAvatarId <= cutVer)
            {
                iRet = destBuf.writeInt32( iAvatarId);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            return iRet;
        }

        public TdrError.ErrorType unpack(ref Byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);

            // Unlike pack, usedSize is set even when unpacking fails.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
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


            iRet = srcBuf.readInt32( ref iResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            iRet = srcBuf.readInt32( ref iPower);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }



            // Reads mirror the pack order. When the cut version predates iAvatarId, the field is
            // set to 0 rather than keeping a value from an earlier unpack.
            if (VERSION_iAvatarId <= cutVer)
            {
                iRet = srcBuf.readInt32( ref iAvatarId);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }
            else
            {
                iAvatarId = 0;
            }

            return iRet;
        }
    }
};
