/*
 * Encodes and decodes a player's saved armor schemes: a count of at most five, the scheme bodies
 * in order, then the id of the current scheme. Each scheme's count and id list is written or read
 * by ArmerEquipScheme itself, with the same clamped cutVer. The byte-array overloads only check
 * and wrap the buffer before calling the buffer overloads. Both directions follow the same order,
 * count, schemes, current id, so the trailing id sits after a variable-length section.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    //
    //Actor-Armer系统客户端协议
    //
    public class ArmerEquipSchemeList : tsf4g_csharp_interface, IPackable, IUnpackable
    {
		// -------------------------------------------------------------
		//!!the element's define of Struct[ARMER_EQUIP_SCHEME_LIST]!!!
		// -------------------------------------------------------------
		//玩家保存的铠甲方案数量
		public int iSchemeNum;
		//铠甲搭配方案容器，大小由iSchemeNum定
		public ArmerEquipScheme[] astSchemeList = new ArmerEquipScheme[5];
		//当前铠甲方案的ID编号
		public int iCurSchemeID;

        /// <summary>
        /// Five schemes are pre-built so pack has a non-null object at every index up to the
        /// maximum count.
        /// </summary>
        public ArmerEquipSchemeList()
        {
			for (int i = 0; i < 5; ++i)
			{
				astSchemeList[i] = new ArmerEquipScheme();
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
        /// Invalid buffer parameters mean null, empty, or a size above the buffer length. Outputs
        /// are assigned only when packing succeeds.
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

            // For example, cutVer 0 or 9 is treated as version 1, the current and only version.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

		//pack iSchemeNum	
		iRet = destBuf.writeInt32(iSchemeNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

			if (0 > iSchemeNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (5 < iSchemeNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// unpack leaves astSchemeList exactly iSchemeNum long. Raising the count afterwards
			// without growing the array is stopped here.
			if (astSchemeList.Length < iSchemeNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}


		// Worked example: with 2 schemes, the first holding the single id 4 and the second empty,
		// and a current id of 1, the stream is 2, 1, 4, 0, 1.
		for (int i = 0; i < iSchemeNum; ++i)
		{

		//pack astSchemeList	
		iRet = astSchemeList[i].pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

		}

		

		//pack iCurSchemeID	
		iRet = destBuf.writeInt32(iCurSchemeID);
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
        
		//unpack iSchemeNum	
		iRet = srcBuf.readInt32(ref iSchemeNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

			if (0 > iSchemeNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			// A wire count above 5 or below 0 is refused before allocation.
			if (5 < iSchemeNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Fresh schemes are created because the loop below unpacks into existing objects. A
			// nested failure leaves this new, partly read array in place.
			astSchemeList = new ArmerEquipScheme[iSchemeNum];
			for (int j = 0; j < iSchemeNum; ++j)
			{
				astSchemeList[j] = new ArmerEquipScheme();
			}

		for (int i = 0; i < iSchemeNum; ++i)
		{
		//unpack astSchemeList	
		iRet = astSchemeList[i].unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

		}

		
		

		//unpack iCurSchemeID	
		iRet = srcBuf.readInt32(ref iCurSchemeID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

            return iRet;
        }
    }
}
