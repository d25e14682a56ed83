/*
 * Decodes one weapon-data record of thirty floats and two ints from a byte buffer. The byte-array
 * load validates the buffer and delegates to the TdrReadBuf load, which clamps the cut version and
 * reads each field in declaration order with readFloat or readInt32. The first non-zero result is
 * returned at once, and usedSize reports how far the reader got.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResWeaponData : tsf4g_csharp_interface
	{
		#region variable
		/// <summary>
		/// Only iBulletNumPerShot and iAmmoCountInClip are ints, and they sit between floats. The
		/// load method uses readInt32 for exactly those two positions.
		/// </summary>
		public float fDamage;
		public int iBulletNumPerShot;
		public float fPentrateDmgFactor;
		public float fCriticalRate;
		public float fFireRate;
		public int iAmmoCountInClip;
		public float fReloadTime;
		public float fPrecise;
		public float fKickback;
		public float fFireRange;
		public float fRangeAttenuateFactor;
		public float fMaxHurtRange;
		public float fMinHurtRange;
		public float fCRangeStart;
		public float fCRangeEnd;
		public float fCRangeAttenuateFactor;
		public float fMRangeStart;
		public float fMRangeEnd;
		public float fMRangeAttenuateFactor;
		public float fFRangeStart;
		public float fFRangeEnd;
		public float fFRangeAttenuateFactor;
		public float fHeadScale;
		public float fHeadScaleCrit;
		public float fChestScale;
		public float fChestScaleCrit;
		public float fChrunkScale;
		public float fChrunkScaleCrit;
		public float fLimbScale;
		public float fLimbScaleCrit;
		public float fWidgetScale;
		public float fWidgetScaleCrit;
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
            // A null array, an empty array or a size larger than the array is rejected with
            // TDR_ERR_INVALID_BUFFER_PARAMETER, and usedSize is not assigned.
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			

			// This is set from the reader regardless of iRet, so a failure part-way through still
			// reports the bytes consumed by the fields before it.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType load(
									ref TdrReadBuf srcBuf,
									uint cutVer)
		{
			// This is applied before the first read, so all thirty-two fields are decoded under
			// the same byte-order setting.
			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION. For example, 0 or 7
			// becomes 1, so with BASEVERSION also 1 the next check never fails.
			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// "fDamage"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fDamage);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iBulletNumPerShot"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iBulletNumPerShot);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fPentrateDmgFactor"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fPentrateDmgFactor);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fCriticalRate"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fCriticalRate);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fFireRate"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fFireRate);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iAmmoCountInClip"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iAmmoCountInClip);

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
			// "fPrecise"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fPrecise);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fKickback"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fKickback);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fFireRange"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fFireRange);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fRangeAttenuateFactor"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fRangeAttenuateFactor);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fMaxHurtRange"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fMaxHurtRange);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fMinHurtRange"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fMinHurtRange);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fCRangeStart"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fCRangeStart);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fCRangeEnd"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fCRangeEnd);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fCRangeAttenuateFactor"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fCRangeAttenuateFactor);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fMRangeStart"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fMRangeStart);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fMRangeEnd"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fMRangeEnd);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fMRangeAttenuateFactor"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fMRangeAttenuateFactor);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fFRangeStart"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fFRangeStart);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fFRangeEnd"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fFRangeEnd);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fFRangeAttenuateFactor"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fFRangeAttenuateFactor);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fHeadScale"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fHeadScale);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fHeadScaleCrit"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fHeadScaleCrit);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fChestScale"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fChestScale);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fChestScaleCrit"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fChestScaleCrit);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fChrunkScale"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fChrunkScale);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fChrunkScaleCrit"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fChrunkScaleCrit);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fLimbScale"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fLimbScale);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fLimbScaleCrit"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fLimbScaleCrit);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fWidgetScale"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fWidgetScale);

			if (iRet != 0)
			{
				return iRet;
			}
			// "fWidgetScaleCrit"            尺寸单位: 1
			iRet = srcBuf.readFloat(ref fWidgetScaleCrit);

			if (iRet != 0)
			{
				return iRet;
			}
			// This is reached only when every read returned 0, so it returns the result of the
			// last read, fWidgetScaleCrit.
			return iRet;
		}

	}
}
