/*
 * Encodes and decodes the ids of expired armor as a count from 0 to 100 followed by that many
 * 32-bit integers. The byte-array overloads check and wrap the caller's buffer and delegate to the
 * buffer overloads, which hold the field logic. Unpack resizes ExpireList to exactly the count
 * read, so its length after a read can be anywhere from 0 to 100.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    //
    //Actor-Armer系统客户端协议
    //
    public class ArmerExpireList : tsf4g_csharp_interface, IPackable, IUnpackable
    {
		// -------------------------------------------------------------
		//!!the element's define of Struct[ARMER_EXPIRE_LIST]!!!
		// -------------------------------------------------------------
		//到期的铠甲数量
		public int iExpireNum;
		//到期的铠甲容器，大小由iExpireNum定
		public int[] ExpireList = new int[100];

        /// <summary>
        /// ExpireList starts with 100 zeroed entries, enough for the largest allowed count.
        /// </summary>
        public ArmerExpireList()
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
        /// A null or empty buffer, or a size past the buffer's end, is rejected. buffer and
        /// usedSize are updated only on success.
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

            // Version clamping: 0 or any value above CURRVERSION becomes CURRVERSION, so 0 and 4
            // both give 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

		//pack iExpireNum	
		iRet = destBuf.writeInt32(iExpireNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

			if (0 > iExpireNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (100 < iExpireNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// This guards the case where unpack shrank ExpireList. For example, after reading 2
			// ids, setting iExpireNum to 5 fails here.
			if (ExpireList.Length < iExpireNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}


		// Only the first iExpireNum ids are sent. A count of 0 writes just the count.
		for (int i = 0; i < iExpireNum; ++i)
		{

		//pack ExpireList	
		iRet = destBuf.writeInt32(ExpireList[i]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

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
            // usedSize is filled in whether or not unpack succeeded.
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
        
		//unpack iExpireNum	
		iRet = srcBuf.readInt32(ref iExpireNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

			if (0 > iExpireNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			// Values like 101 or -3 from the wire stop the read before any array is allocated.
			if (100 < iExpireNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// The old list is discarded. If a later id cannot be read, the count and the partly
			// filled new list remain.
			ExpireList = new int[iExpireNum];

		for (int i = 0; i < iExpireNum; ++i)
		{
		//unpack ExpireList	
		iRet = srcBuf.readInt32(ref ExpireList[i]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

		}

            return iRet;
        }
    }
}
