/*
 * Converts a weapon compose request to and from the TDR wire format. The request carries a
 * material ID, the source weapon ID and a modification ID. The byte-array overloads check the
 * caller's array and wrap it in a TDR buffer, and the buffer overloads write or read the three
 * ints in declaration order. Both version constants are 1, so every accepted cutVer yields the
 * same three-field layout.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    public class CSWeaponComposeReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Wire order is iRawResID, iWeaponResID, then iWeaponRevID. pack and unpack must keep this
        /// order in step.
        /// </summary>
        public int iRawResID;  //!< 材料ID
        public int iWeaponResID;  //!< 原武器ID
        public int iWeaponRevID;  //!< 武器改造ID

        public CSWeaponComposeReq()
        {
        }

        public static readonly UInt32 BASEVERSION = (UInt32)(1);
        public static readonly UInt32 CURRVERSION = (UInt32)(1);

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (null == buffer
                || buffer.GetLength(0) == 0
                || size > buffer.GetLength(0))
            {
                // Returned for a null or empty array, or when size exceeds the array length. No
                // buffer object is created in that case.
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // Only a successful pack updates buffer and usedSize. An error leaves them as the
                // caller passed them.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // CURRVERSION is 1, so cutVer always normalises to 1, and the following BASEVERSION
            // check is never hit.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // pack the entries one by one
            ret = destBuf.writeInt32(this.iRawResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = destBuf.writeInt32(this.iWeaponResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            // If an earlier write fails, the method returns before this line, so the output never
            // holds a partial trailing field after an error.
            ret = destBuf.writeInt32(this.iWeaponRevID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }




            return ret;
        }


        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (null == buffer
                || buffer.GetLength(0) == 0
                || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // usedSize is set even on failure, reflecting how many bytes were consumed before the
            // error.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // unpack the entries one by one
            ret = srcBuf.readInt32(ref this.iRawResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = srcBuf.readInt32(ref this.iWeaponResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            // Read last, matching its place in pack. A short buffer fails here after the first two
            // IDs have already been stored.
            ret = srcBuf.readInt32(ref this.iWeaponRevID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }





            return ret;
        }
    }
}
