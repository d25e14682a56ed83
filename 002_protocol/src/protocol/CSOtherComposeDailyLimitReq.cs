/*
 * Converts a request carrying a single item resource ID to and from the TDR wire format. The
 * byte-array overloads check the caller's array and wrap it in a TDR buffer, then the buffer
 * overloads write or read iResID. BASEVERSION and CURRVERSION are both 1, so every accepted cutVer
 * gives the same one-field layout.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    public class CSOtherComposeDailyLimitReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public int iResID;  //!< 道具资源ID

        public CSOtherComposeDailyLimitReq()
        {
        }

        public static readonly UInt32 BASEVERSION = (UInt32)(1);
        public static readonly UInt32 CURRVERSION = (UInt32)(1);

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// Packs into a caller array. It returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or
        /// empty array, or when size exceeds the array length.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (null == buffer
                || buffer.GetLength(0) == 0
                || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // Copied back only on success. After an error, buffer and usedSize keep their
                // previous values.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // With CURRVERSION at 1, a cutVer of 0 or anything larger becomes 1. The
            // smaller-than-base check below can then never trigger.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // pack the entries one by one
            ret = destBuf.writeInt32(this.iResID);
            // A failed write is passed straight back as the result of pack.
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
            // Reports the bytes consumed even when unpacking fails partway.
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
            ret = srcBuf.readInt32(ref this.iResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }





            return ret;
        }
    }
}
