/*
 * Decodes one player-refine record of nine int fields from a byte buffer. The byte-array load
 * validates the buffer, wraps it in a TdrReadBuf and calls the reader-based load. That load clamps
 * the cut version and reads iRefineLevel through iNeedDiamond in declaration order with readInt32.
 * It returns the first non-zero result and leaves any later fields untouched.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResPlayerRefine : tsf4g_csharp_interface
	{
		#region variable
		public int iRefineLevel;
		public int iSurvival;
		public int iCriticalLevel;
		public int iAgility;
		public int iWeaponKnowledge;
		public int iTacticsKnowledge;
		public int iSkillPower;
		public int iNeedGold;
		public int iNeedDiamond;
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
            // A null array, an empty array or a size past the array's end returns an error here,
            // with no reader created and usedSize unchanged.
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

			// A cutVer of 0 or greater than CURRVERSION is replaced by CURRVERSION. For example, 0
			// or 4 becomes 1, so the BASEVERSION check below passes.
			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// "iRefineLevel"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iRefineLevel);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iSurvival"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iSurvival);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iCriticalLevel"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iCriticalLevel);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iAgility"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iAgility);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iWeaponKnowledge"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iWeaponKnowledge);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iTacticsKnowledge"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iTacticsKnowledge);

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
			// "iNeedGold"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iNeedGold);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iNeedDiamond"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iNeedDiamond);

			if (iRet != 0)
			{
				return iRet;
			}
			return iRet;
		}

	}
}
