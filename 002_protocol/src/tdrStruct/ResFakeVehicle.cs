/*
 * Holds one vehicle stat record made of 21 signed 32-bit integers and decodes it from a TDR byte
 * stream. The array-based load checks its arguments, wraps them in a TdrReadBuf, runs the
 * buffer-based load, and then reports the bytes used. The buffer-based load clamps the version and
 * reads every field in declaration order, returning the first error it meets. No nested records
 * are involved, so the record's layout in the stream is exactly the field list in order.
 */
namespace tdrStruct
{
    public class ResFakeVehicle :tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Nothing to set up, since all members are ints that start at 0.
        /// </summary>
        public ResFakeVehicle()
        {
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Guards against a null or empty array and against a size beyond the array's length,
            // before any read happens.
            if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);

            // Taken from the reader after the load whether or not it succeeded.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Version clamp: 0 means use the current version, and anything newer than CURRVERSION
            // is lowered to it. With CURRVERSION at 1, every accepted input becomes 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
              
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The first of 21 consecutive Int32 reads. Their order must match the field order
            // below, because the stream carries no field tags.
            iRet = srcBuf.readInt32(ref this.iLevelID);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iSection);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iHardness);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iLevel);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iVehicleID);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iVehicleLevel);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iBulletProof);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iArmourStrength);
            if (iRet != 0)
            {
                return iRet;
            }

            // The machine-gun values sit in a contiguous run. Moving one of them changes where
            // every later value is read from.
            iRet = srcBuf.readInt32(ref this.iMachineGunDamage);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iMachineGunFireRate);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iMagazineCapacity);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iReloadSpeed);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iMachineGunCritRate);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iMachineAccuracy);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iRocketDamage);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iRocketRange);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iRuningFire);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iOverHeatTime);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iMachineCrazeTime);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iArmourRecovery);
            if (iRet != 0)
            {
                return iRet;
            }

            // The last field. A short buffer that fails here leaves the other 20 fields already
            // updated from the stream.
            iRet = srcBuf.readInt32(ref this.iNuclearDamage);
            if (iRet != 0)
            {
                return iRet;
            }

            // Reaching this point means every read reported no error, so iRet holds the final
            // read's result.
            return iRet;
        }


        /// <summary>
        /// Public fields hold the decoded values. Their declaration order mirrors the read order in
        /// load.
        /// </summary>
        public int iLevelID;
        public int iSection;
        public int iHardness;
        public int iLevel;
        public int iVehicleID;
        public int iVehicleLevel;
        public int iBulletProof;
        public int iArmourStrength;
        public int iMachineGunDamage;
        public int iMachineGunFireRate;
        public int iMagazineCapacity;
        public int iReloadSpeed;
        public int iMachineGunCritRate;
        public int iMachineAccuracy;
        public int iRocketDamage;
        public int iRocketRange;
        public int iRuningFire;
        public int iOverHeatTime;
        public int iMachineCrazeTime;
        public int iArmourRecovery;
        public int iNuclearDamage;
    }
}
