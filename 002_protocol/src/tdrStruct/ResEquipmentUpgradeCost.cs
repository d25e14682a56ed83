/*
 * Decodes equipment upgrade cost records from a binary buffer. ResEquipmentUpgradeMaterialType
 * holds two integers, and ResEquipmentUpgradeCost is a flat record: a level, value-and-count pairs
 * for materials and cards, and two floats. Both use the same two-step load. The byte-array entry
 * point validates the array, wraps it in a reader and delegates to the reader-based load, which
 * clamps the version and reads each field in order, returning on the first error.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    /// <summary>
    /// Holds two integers, read in order: the type, then the count.
    /// </summary>
    public class ResEquipmentUpgradeMaterialType :  tsf4g_csharp_interface 
    {
        public  ResEquipmentUpgradeMaterialType()
        {
        }
        public int iMaterialType;
		public int iCount;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

        /// <summary>
        /// Null, empty, or a size beyond the array length returns the invalid-buffer error and
        /// leaves usedSize untouched.
        /// </summary>
        public TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || (buffer.GetLength(0)) == 0 || size > (buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf tempSrcBuf = new TdrReadBuf(ref buffer, size);

			TdrError.ErrorType iRet = this.load(ref tempSrcBuf, cutVer);

			// usedSize is taken from the reader after the load, whether it succeeded or not.
			usedSize = tempSrcBuf.getUsedSize();

			return iRet;
		}

        public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			
			// A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION; with both versions at
			// 1, every input ends as 1 and the too-small check passes.
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}


			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			iRet = srcBuf.readInt32(ref iMaterialType);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iCount);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			return iRet;
		}
    }
    /// <summary>
    /// Holds no nested objects, so the constructor has nothing to allocate and load fills every
    /// field directly from the reader.
    /// </summary>
    public class ResEquipmentUpgradeCost :  tsf4g_csharp_interface 
    {
        public  ResEquipmentUpgradeCost()
        {
        }
        /// <summary>
        /// Each value field is followed by its count field, and the load reads them in that
        /// interleaved order: value, then count.
        /// </summary>
        public int iEquipmentLevel;
		public int iMaterial_White;
		public int iMaterial_White_Count;
		public int iMaterial_Green;
		public int iMaterial_Green_Count;
		public int iMaterial_Blue;
		public int iMaterial_Blue_Count;
		public int iMaterial_Purple;
		public int iMaterial_Purple_Count;
		public int iMaterial_Orange;
		public int iMaterial_Orange_Count;
		public int iCard_Green;
		public int iCard_Green_Count;
		public int iCard_Blue;
		public int iCard_Blue_Count;
		public int iCard_Purple;
		public int iCard_Purple_Count;
		public int iCard_Orange;
		public int iCard_Orange_Count;
		public float fGold;
		public float fDiamond;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		

		/// <summary>
		/// construct leaves every field as it is and always reports no error.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

        public TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || (buffer.GetLength(0)) == 0 || size > (buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf tempSrcBuf = new TdrReadBuf(ref buffer, size);

			TdrError.ErrorType iRet = this.load(ref tempSrcBuf, cutVer);

			usedSize = tempSrcBuf.getUsedSize();

			return iRet;
		}

        public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}


			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			// The level is read first; the record is 19 integers followed by 2 floats, 21 reads in
			// all.
			iRet = srcBuf.readInt32(ref iEquipmentLevel);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iMaterial_White);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iMaterial_White_Count);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iMaterial_Green);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iMaterial_Green_Count);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iMaterial_Blue);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iMaterial_Blue_Count);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iMaterial_Purple);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iMaterial_Purple_Count);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iMaterial_Orange);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iMaterial_Orange_Count);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iCard_Green);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iCard_Green_Count);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iCard_Blue);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iCard_Blue_Count);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iCard_Purple);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iCard_Purple_Count);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readInt32(ref iCard_Orange);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// If any read fails, fields before it hold the new values and the rest keep what they
			// had before the call.
			iRet = srcBuf.readInt32(ref iCard_Orange_Count);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// Gold and diamond are the only floats and come last, after every integer.
			iRet = srcBuf.readFloat(ref fGold);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readFloat(ref fDiamond);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			return iRet;
		}
    }
}
