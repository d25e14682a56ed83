/*
 * Encodes and decodes one armor record as four fixed fields in a set order: armor id, display id,
 * expiry time as an unsigned 32-bit value, and a one-byte flag. There is no count or variable
 * part, so every record has the same layout. The byte-array overloads check and wrap the buffer,
 * then call the buffer overloads, which other structures also call directly when records are
 * nested inside them. Pack and unpack must keep the same field order.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    //
    //Actor-Armer系统客户端协议
    //
    public class ArmerInfo : tsf4g_csharp_interface, IPackable, IUnpackable
    {
		// -------------------------------------------------------------
		//!!the element's define of Struct[ARMERINFO]!!!
		// -------------------------------------------------------------
		//铠甲id
		public int iArmerId;
		//铠甲表现id
		public int iArmerResId;
		//铠甲到期时间
		public uint dwExpireTime;
		//铠甲状态标识
		public byte bFlag;

        public ArmerInfo()
        {
		}
        
		/****************************tdr function************************/
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Rejects a null or empty buffer, or a size above its length. buffer and usedSize are set
        /// only after a successful pack.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer
                || 0 == buffer.GetLength(0)
                || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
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

            // Example: cutVer 0 or 3 becomes 1. The clamped value is only range-checked here,
            // because every field is written in every version.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

		//pack iArmerId	
		iRet = destBuf.writeInt32(iArmerId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	


		//pack iArmerResId	
		iRet = destBuf.writeInt32(iArmerResId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	


		//pack dwExpireTime	
		iRet = destBuf.writeUInt32(dwExpireTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	


		//pack bFlag	
		iRet = destBuf.writeUInt8(bFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

            return iRet;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer
                || 0 == buffer.GetLength(0)
                || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // usedSize is set even on failure, reflecting how much was consumed.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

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

		//unpack iArmerId	
		iRet = srcBuf.readInt32(ref iArmerId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	


		//unpack iArmerResId	
		iRet = srcBuf.readInt32(ref iArmerResId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	


		//unpack dwExpireTime	
		iRet = srcBuf.readUInt32(ref dwExpireTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	


		//unpack bFlag	
		iRet = srcBuf.readUInt8(ref bFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

            return iRet;
        }
    }
}
