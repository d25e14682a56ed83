/*
 * Encodes and decodes up to ten full ArmerInfo records behind a leading count. Each record's
 * encoding is handed to ArmerInfo's own pack and unpack with the same cutVer. The byte-array
 * overloads check and wrap the caller's buffer, then pass it to the buffer overloads. Those write
 * or read the count, check its range, and walk the records in order. Unpack replaces the record
 * array with one sized to the count and fills it with new ArmerInfo objects before reading into
 * them.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    //
    //Actor-Armer系统客户端协议
    //
    public class ArmerEquipSchemeDetail : tsf4g_csharp_interface, IPackable, IUnpackable
    {
		// -------------------------------------------------------------
		//!!the element's define of Struct[ARMER_EQUIP_SCHEME_DETAIL]!!!
		// -------------------------------------------------------------
		//铠甲数量，范围为0-10
		public int iArmerPartNum;
		//铠甲容器，铠甲信息保存在其中，大小由iArmerPartNum定
		public ArmerInfo[] astArmerSetDetail = new ArmerInfo[10];

        /// <summary>
        /// All ten slots are pre-filled, so pack finds a non-null record at every index for any
        /// count up to 10.
        /// </summary>
        public ArmerEquipSchemeDetail()
        {
			for (int i = 0; i < 10; ++i)
			{
				astArmerSetDetail[i] = new ArmerInfo();
			}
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
        /// Rejects a null or empty buffer, or a size beyond the buffer's length. On success the
        /// caller gets back buffer and usedSize; on failure neither is touched.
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

            // A cutVer of 0 or above CURRVERSION becomes CURRVERSION (1). The clamped value is
            // then passed to every nested record, so all records use the same version.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

		//pack iArmerPartNum	
		iRet = destBuf.writeInt32(iArmerPartNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

			if (0 > iArmerPartNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (10 < iArmerPartNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// After an unpack the array holds exactly the count read, for example 2. Setting
			// iArmerPartNum to 3 without growing astArmerSetDetail returns this error instead of
			// indexing past the end.
			if (astArmerSetDetail.Length < iArmerPartNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}


		// Records follow the count back to back: the count, then record 0, then record 1, with no
		// separators. The first record that fails stops the loop, and its error code is returned
		// unchanged.
		for (int i = 0; i < iArmerPartNum; ++i)
		{

		//pack astArmerSetDetail	
		iRet = astArmerSetDetail[i].pack(ref destBuf, cutVer);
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
        
		//unpack iArmerPartNum	
		iRet = srcBuf.readInt32(ref iArmerPartNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

			if (0 > iArmerPartNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			// Counts outside 0 to 10 are refused before allocation. A wire value of 11 therefore
			// cannot create a larger array.
			if (10 < iArmerPartNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// New objects are needed because the loop below reads into existing instances rather
			// than creating them.
			astArmerSetDetail = new ArmerInfo[iArmerPartNum];
			for (int j = 0; j < iArmerPartNum; ++j)
			{
				astArmerSetDetail[j] = new ArmerInfo();
			}

		// If record i fails, records 0 to i-1 are already filled, and the array and count stay
		// replaced.
		for (int i = 0; i < iArmerPartNum; ++i)
		{
		//unpack astArmerSetDetail	
		iRet = astArmerSetDetail[i].unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

		}

            return iRet;
        }
    }
}
