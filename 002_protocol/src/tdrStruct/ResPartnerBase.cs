/*
 * Decodes one ResPartnerBase record from a byte buffer: an int id, one fixed-width string, an int
 * move speed and eight floats. The byte-array load validates the buffer, builds a TdrReadBuf and
 * delegates to the reader-based load, which clamps the cut version and reads the fields in
 * declaration order. The first non-zero read result is returned immediately, and usedSize reports
 * the bytes the reader consumed.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResPartnerBase : tsf4g_csharp_interface
	{
		#region variable
		public int iID;
		public string szPrefabPath;
		public int iMoveSpeed;
		public float fAttackRate;
		public float fDemageValue;
		public float fDeamgeGrow;
		public float fSkillDeamgeAdd;
		public float fSkillMoveSpeedAdd;
		public float fSkillAttackRateAdd;
		public float fSkillPower;
		public float fSkillPowerGrow;
		#endregion variable

		#region meta_data
		public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// This is the width for the record's only string field. It is passed to readFKString after
		/// a cast to int.
		/// </summary>
		public static readonly uint LENGTH_szPrefabPath = 128;
		#endregion meta_data

		public TdrError.ErrorType construct()
		{	
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType load(
									ref byte[]	buffer,
									int size,
									ref int usedSize,
									uint cutVer )
        {
            // A null array, an empty array or a size past the array's end is rejected before a
            // reader is built, and usedSize is left unassigned.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			

			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType load(
									ref TdrReadBuf srcBuf,
									uint cutVer)
		{
			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0 or above CURRVERSION becomes CURRVERSION. For example, 0 or 2 becomes
			// 1, which then passes the BASEVERSION check.
			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// "iID"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iID);

			if (iRet != 0)
			{
				return iRet;
			}
			// "szPrefabPath"            尺寸单位: 1
			int iSzPrefabPathLen = (int)LENGTH_szPrefabPath;
			iRet = srcBuf.readFKString(ref szPrefabPath, iSzPrefabPathLen);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iMoveSpeed"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iMoveSpeed);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fAttackRate"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fAttackRate);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fDemageValue"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fDemageValue);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fDeamgeGrow"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fDeamgeGrow);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fSkillDeamgeAdd"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fSkillDeamgeAdd);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fSkillMoveSpeedAdd"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fSkillMoveSpeedAdd);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fSkillAttackRateAdd"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fSkillAttackRateAdd);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fSkillPower"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fSkillPower);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fSkillPowerGrow"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fSkillPowerGrow);

			if (iRet != 0)
			{
				return iRet;
			}
			return iRet;
		}

	}
}
