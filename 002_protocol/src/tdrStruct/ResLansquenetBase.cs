/*
 * Decodes one ResLansquenetBase record from a byte buffer. The record holds ids, seven fixed-width
 * strings, combat stats, a matching block of growth values and assorted int and float settings.
 * The byte-array load validates the buffer, wraps it in a TdrReadBuf and delegates to the
 * reader-based load. That load clamps the cut version and reads every field strictly in
 * declaration order, using readInt32, readFloat, readInt8 or readFKString to match the field's
 * type. The first non-zero read result is returned at once, and usedSize reports how far the
 * reader advanced.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResLansquenetBase : tsf4g_csharp_interface
	{
		#region variable
		public int iID;
		public int iPVPParallelKey;
		public int iSelectLansParallelKey;
		public string szPrefabPath;
		public string szDisplayName;
		public string szTitle;
		public string szIntroduction;
		public int iSkillID1;
		public int iSkillID2;
		public int iSkillID3;
		public int iInitQuality;
		public int iMaxQuality;
		public int iSkillQuality;
		public int iAiID;
		public int iMoveSpeed;
		public int iWeaponType;
		public int iDefaultWeaponResId;
		public int iPVPDefaultWeaponResId;
		public int iRefineType;
		public string szBodyPath;
		public string szIcon;
		public string szGoSoundPath;
		public sbyte chAIType;
		public int iIsAutoType;
		public int iIsCanMulitOnBattle;
		public int iHP;
		public int iArmor;
		public float fCriticaPercent;
		public float fDemageAvoid;
		public float fReloadTime;
		public float fAttackInterval;
		public float fHitPercent;
		public int iSkillPower;
		public int iHPGrow;
		public int iArmorGrow;
		public float fCriticaPercentGrow;
		public float fDemageAvoidGrow;
		public float fReloadTimeGrow;
		public float fAttackIntervalGrow;
		public float fHitPercentGrow;
		public int iSkillPowerGrow;
		public float fTauntValue;
		public float fInitBattlePower;
		public float fBattlePowerFactor;
		public int iIsInBookSys;
		public int iCheckNumber;
		public int iParnterID;
		public int iLansquenetSkillType;
		public int iPVPSkillID;
		public int iIsUseSkill;
		public float fPVPWeaponMastarDamageFactor;
		#endregion variable

		#region meta_data
		public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// These are the widths passed to readFKString for the seven string fields, cast to int at
		/// each read. For example, szPrefabPath is read with a width of 128 and szIcon with 32.
		/// </summary>
		public static readonly uint LENGTH_szPrefabPath = 128;
		public static readonly uint LENGTH_szDisplayName = 64;
		public static readonly uint LENGTH_szTitle = 64;
		public static readonly uint LENGTH_szIntroduction = 512;
		public static readonly uint LENGTH_szBodyPath = 128;
		public static readonly uint LENGTH_szIcon = 32;
		public static readonly uint LENGTH_szGoSoundPath = 128;
		#endregion meta_data

		/// <summary>
		/// Returns TDR_NO_ERROR and sets nothing, so a new instance keeps C# defaults (0, 0f and
		/// null strings) until load fills it.
		/// </summary>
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
            // A null array, an empty array or a size larger than the array gets
            // TDR_ERR_INVALID_BUFFER_PARAMETER. In that case no reader is created and usedSize is
            // not assigned.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			

			// This is assigned whatever iRet holds, so on a failed read it tells the caller how
			// many bytes were consumed up to the failing field.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType load(
									ref TdrReadBuf srcBuf,
									uint cutVer)
		{
			// This is applied to the reader before anything is read. A caller that passes its own
			// TdrReadBuf therefore has its setting changed for this record and for any later reads
			// on that reader.
			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0 is treated as the current version, and anything above CURRVERSION is
			// cut down to it. For example, 0 becomes 1 and 3 becomes 1.
			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			// BASEVERSION and CURRVERSION are both 1, so after the clamp cutVer is always 1 and
			// this return cannot be reached while the constants stay equal.
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// "iID"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iID);

			// The reader's error code is returned as is. iID and any other field already read keep
			// their new values, and the rest keep their previous contents.
			if (iRet != 0)
			{
				return iRet;
			}
			// "iPVPParallelKey"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iPVPParallelKey);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iSelectLansParallelKey"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iSelectLansParallelKey);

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
			// "szDisplayName"            尺寸单位: 1
			int iSzDisplayNameLen = (int)LENGTH_szDisplayName;
			iRet = srcBuf.readFKString(ref szDisplayName, iSzDisplayNameLen);

			if (iRet != 0)
			{
				return iRet;
			}
			// "szTitle"            尺寸单位: 1
			int iSzTitleLen = (int)LENGTH_szTitle;
			iRet = srcBuf.readFKString(ref szTitle, iSzTitleLen);

			if (iRet != 0)
			{
				return iRet;
			}
			// "szIntroduction"            尺寸单位: 1
			int iSzIntroductionLen = (int)LENGTH_szIntroduction;
			iRet = srcBuf.readFKString(ref szIntroduction, iSzIntroductionLen);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iSkillID1"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iSkillID1);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iSkillID2"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iSkillID2);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iSkillID3"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iSkillID3);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iInitQuality"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iInitQuality);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iMaxQuality"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iMaxQuality);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iSkillQuality"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iSkillQuality);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iAiID"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iAiID);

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
			// "iWeaponType"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iWeaponType);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iDefaultWeaponResId"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iDefaultWeaponResId);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iPVPDefaultWeaponResId"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iPVPDefaultWeaponResId);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iRefineType"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iRefineType);

			if (iRet != 0)
			{
				return iRet;
			}
			// "szBodyPath"            尺寸单位: 1
			int iSzBodyPathLen = (int)LENGTH_szBodyPath;
			iRet = srcBuf.readFKString(ref szBodyPath, iSzBodyPathLen);

			if (iRet != 0)
			{
				return iRet;
			}
			// "szIcon"            尺寸单位: 1
			int iSzIconLen = (int)LENGTH_szIcon;
			iRet = srcBuf.readFKString(ref szIcon, iSzIconLen);

			if (iRet != 0)
			{
				return iRet;
			}
			// "szGoSoundPath"            尺寸单位: 1
			int iSzGoSoundPathLen = (int)LENGTH_szGoSoundPath;
			iRet = srcBuf.readFKString(ref szGoSoundPath, iSzGoSoundPathLen);

			if (iRet != 0)
			{
				return iRet;
			}
			// "chAIType"          尺寸单位: 1
			iRet = srcBuf.readInt8(ref chAIType);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iIsAutoType"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iIsAutoType);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iIsCanMulitOnBattle"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iIsCanMulitOnBattle);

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
			// "iSkillPower"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iSkillPower);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iHPGrow"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iHPGrow);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iArmorGrow"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iArmorGrow);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fCriticaPercentGrow"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fCriticaPercentGrow);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fDemageAvoidGrow"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fDemageAvoidGrow);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fReloadTimeGrow"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fReloadTimeGrow);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fAttackIntervalGrow"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fAttackIntervalGrow);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fHitPercentGrow"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fHitPercentGrow);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iSkillPowerGrow"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iSkillPowerGrow);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fTauntValue"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fTauntValue);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fInitBattlePower"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fInitBattlePower);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fBattlePowerFactor"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fBattlePowerFactor);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iIsInBookSys"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iIsInBookSys);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iCheckNumber"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iCheckNumber);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iParnterID"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iParnterID);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iLansquenetSkillType"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iLansquenetSkillType);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iPVPSkillID"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iPVPSkillID);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iIsUseSkill"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iIsUseSkill);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fPVPWeaponMastarDamageFactor"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fPVPWeaponMastarDamageFactor);

			if (iRet != 0)
			{
				return iRet;
			}
			// This is reached only when every read returned 0, so it returns the result of the
			// last read, fPVPWeaponMastarDamageFactor.
			return iRet;
		}

	}
}
