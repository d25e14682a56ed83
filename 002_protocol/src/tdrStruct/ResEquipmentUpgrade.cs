/*
 * Decodes one equipment-upgrade record: three ints, seven floats and a final int, read in the
 * order the fields are declared. The byte-array load validates the buffer and delegates to the
 * TdrReadBuf load. That load normalises the cut version, reads each field and returns the first
 * non-zero error. Fields read before a failure keep their new values, and later ones keep whatever
 * they held before.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResEquipmentUpgrade : tsf4g_csharp_interface
	{
		#region variable
		public int iLevel;
		public int iHP;
		public int iArmor;
		public float fCriticaPercent;
		public float fDemageAvoid;
		public float fReloadTime;
		public float fAttackInterval;
		public float fHitPercent;
		public float fMovePercent;
		public float fSkillCD;
		public int iSkillPower;
		#endregion variable

		#region meta_data
		public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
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
            // A null or zero-length array is rejected before any reader exists, and usedSize is
            // left unassigned in that case. size is only checked against the array length.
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
			// This runs before the version check and before any read. Every field of the record is
			// therefore decoded under the same byte-order setting, whether the reader came from
			// the overload above or straight from a caller.
			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// "iLevel"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iLevel);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iHP"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iHP);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iArmor"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iArmor);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fCriticaPercent"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fCriticaPercent);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fDemageAvoid"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fDemageAvoid);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fReloadTime"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fReloadTime);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fAttackInterval"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fAttackInterval);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fHitPercent"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fHitPercent);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fMovePercent"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fMovePercent);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fSkillCD"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fSkillCD);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iSkillPower"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iSkillPower);

			if (iRet != 0)
			{
				return iRet;
			}
			return iRet;
		}

	}
}
