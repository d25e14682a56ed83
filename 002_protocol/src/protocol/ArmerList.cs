/*
 * Encodes and decodes a player's owned armor: a count from 0 to 100, that many ArmerInfo records,
 * then one ArmerEquipScheme for the currently equipped set. Nested objects encode themselves, each
 * given the same clamped cutVer. The byte-array overloads check and wrap the buffer, then delegate
 * to the buffer overloads. Unpack resizes the record array to the count read but reads the
 * equipped scheme into the existing object, so stArmerPresent must be non-null when unpack runs.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    //
    //Actor-Armer系统客户端协议
    //
    public class ArmerList : tsf4g_csharp_interface, IPackable, IUnpackable
    {
		// -------------------------------------------------------------
		//!!the element's define of Struct[COMMON_ARMER_LIST]!!!
		// -------------------------------------------------------------
		//铠甲拥有总数
		public int iArmerNum;
		//铠甲容器，铠甲信息保存在其中，大小由iArmerNum定
		public ArmerInfo[] astInfoList = new ArmerInfo[100];
		//当前装备的铠甲方案
		public ArmerEquipScheme stArmerPresent;

        /// <summary>
        /// One hundred records are built up front, plus the equipped scheme. Both pack and unpack
        /// use stArmerPresent without creating it.
        /// </summary>
        public ArmerList()
        {
			for (int i = 0; i < 100; ++i)
			{
				astInfoList[i] = new ArmerInfo();
			}

			stArmerPresent = new ArmerEquipScheme();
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
        /// Null, empty, or undersized buffers are rejected. Outputs reach the caller only on
        /// success.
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

            // A cutVer of 0 or above CURRVERSION is replaced by CURRVERSION, so 0 and 8 both
            // become 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

		//pack iArmerNum	
		iRet = destBuf.writeInt32(iArmerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

			if (0 > iArmerNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (100 < iArmerNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// unpack leaves astInfoList exactly iArmerNum long. Growing the count without growing
			// the array returns this error rather than overrunning it.
			if (astInfoList.Length < iArmerNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}


		// Each record appends its four fields in turn. Example: 2 records, then the scheme, give
		// the stream: count 2, record 0, record 1, scheme count, scheme ids.
		for (int i = 0; i < iArmerNum; ++i)
		{

		//pack astInfoList	
		iRet = astInfoList[i].pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

		}


		{
		//pack stArmerPresent	
		iRet = stArmerPresent.pack(ref destBuf, cutVer);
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
        
		//unpack iArmerNum	
		iRet = srcBuf.readInt32(ref iArmerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

			if (0 > iArmerNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (100 < iArmerNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// A new array of new records is allocated because the loop below reads into existing
			// ArmerInfo objects.
			astInfoList = new ArmerInfo[iArmerNum];
			for (int j = 0; j < iArmerNum; ++j)
			{
				astInfoList[j] = new ArmerInfo();
			}

		for (int i = 0; i < iArmerNum; ++i)
		{
		//unpack astInfoList	
		iRet = astInfoList[i].unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

		}

		
		{
		//unpack stArmerPresent	
		iRet = stArmerPresent.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

		}

            return iRet;
        }
    }
}
