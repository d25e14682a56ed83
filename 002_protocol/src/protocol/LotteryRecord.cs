/*
 * Serializes a pair of 32-bit integers, an ID and a count, to and from TDR byte buffers. The
 * byte-array pack and unpack overloads check the array, wrap it in a TdrWriteBuf or TdrReadBuf,
 * and hand it to the stream overloads. The stream overloads clamp the requested version, then
 * write or read the two fields in declaration order. Pack and unpack must keep the same field
 * order, because nothing in the data marks which value is which.
 */
using tsf4g_tdr_csharp;

namespace protocol {
    public class LotteryRecord : tsf4g_csharp_interface, IPackable, IUnpackable {
        public int iLotteryID;
        public int iLotteryCount;

        /// <summary>
        /// Oldest and newest layout versions; both are 1, so this record has a single layout.
        /// </summary>
        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public TdrError.ErrorType construct() {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }
        /// <summary>
        /// A null or empty array, or a size larger than the array, fails before a writer is
        /// created. buffer and usedSize are written back only when packing succeeds, so on an error
        /// the caller's values stay as they were.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);	
        
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        public TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0, or any value above CURRVERSION, is treated as CURRVERSION; for
            // example cutVer 7 becomes 1.
            if (cutVer == 0 || LotteryRecord.CURRVERSION < cutVer)
            {
                cutVer = LotteryRecord.CURRVERSION;
            }
            if (LotteryRecord.BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            iRet = destBuf.writeInt32(this.iLotteryID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(this.iLotteryCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

        /// <summary>
        /// Unlike pack, this sets usedSize from the reader even when unpacking fails.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);	
        
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        
        public TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || LotteryRecord.CURRVERSION < cutVer) {
                cutVer = LotteryRecord.CURRVERSION;
            }
            if (LotteryRecord.BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
         
            // Fields are read in the same order pack wrote them. A failed first read returns at
            // once, so iLotteryCount keeps its previous value.
            iRet = srcBuf.readInt32(ref this.iLotteryID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref this.iLotteryCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }
    }
}
