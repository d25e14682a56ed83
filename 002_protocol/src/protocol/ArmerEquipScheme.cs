/*
 * Converts a list of up to ten armor display ids to and from a wire format: a count, then that
 * many 32-bit integers, written and read through TDR buffers. Each direction has a byte-array
 * entry point that checks and wraps the caller's buffer, then calls the buffer overload that does
 * the field work. Pack and unpack must handle the same fields in the same order. After unpack,
 * ArmerSet holds exactly the count that was read, not ten entries.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    //
    //Actor-Armer系统客户端协议
    //
    public class ArmerEquipScheme : tsf4g_csharp_interface, IPackable, IUnpackable
    {
		// -------------------------------------------------------------
		//!!the element's define of Struct[ARMER_EQUIP_SCHEME]!!!
		// -------------------------------------------------------------
		//铠甲数量，范围为0-10
		public int iArmerPartNum;
		//铠甲表现id容器，大小由iArmerPartNum定
		public int[] ArmerSet = new int[10];

        /// <summary>
        /// The field initializer gives ArmerSet ten zeroed slots, so a fresh object can pack any
        /// count from 0 to 10.
        /// </summary>
        public ArmerEquipScheme()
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
        /// A null or empty buffer, or a size larger than the buffer, is rejected. A size of 0 on a
        /// non-empty buffer passes this check. buffer and usedSize are written back only on
        /// success, so after a failure usedSize keeps the caller's value.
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

            // This clamps the requested version: 0 or anything above CURRVERSION means the current
            // one. For example, cutVer 0 and cutVer 7 both become 1.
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

			// This check matters because unpack replaces ArmerSet with an array exactly as long as
			// the count it read. Raising iArmerPartNum from 3 to 4 on that 3-element array is
			// caught here rather than as an index error in the loop.
			if (ArmerSet.Length < iArmerPartNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}


		// Only the first iArmerPartNum entries are sent. With a count of 3 and ArmerSet {5, 6, 7,
		// 9, ...}, the output is 3, 5, 6, 7.
		for (int i = 0; i < iArmerPartNum; ++i)
		{

		//pack ArmerSet	
		iRet = destBuf.writeInt32(ArmerSet[i]);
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
            // usedSize is reported even when unpack fails, showing how far the read got.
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
	

			// A count of -1 or 11 from the wire is rejected before anything is allocated, so
			// ArmerSet never grows past ten entries.
			if (0 > iArmerPartNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (10 < iArmerPartNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// The previous contents are dropped. If a later element read fails, iArmerPartNum and
			// the new, partly filled array keep their new values.
			ArmerSet = new int[iArmerPartNum];

		for (int i = 0; i < iArmerPartNum; ++i)
		{
		//unpack ArmerSet	
		iRet = srcBuf.readInt32(ref ArmerSet[i]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	

		}

            return iRet;
        }
    }
}
