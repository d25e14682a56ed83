/*
 * Holds one pickup definition and decodes it from a TDR byte stream: an id, a name and a prefab
 * path read as strings capped at their declared lengths, then eight 32-bit integers. The
 * array-based load checks the buffer, wraps it in a TdrReadBuf, runs the buffer-based load, and
 * reports the bytes consumed. The buffer-based load clamps the version, reads fields in
 * declaration order, and stops at the first error.
 */
namespace tdrStruct
{
    public class ResPickupInfo :tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// String sizes given to readFKString: 64 for the name and 128 for the prefab path.
        /// </summary>
        public static readonly uint LENGTH_szName = 64;
        public static readonly uint LENGTH_szPrefabPath = 128;
        public ResPickupInfo()
        {
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null or empty array, or a size that runs past the array, is refused before
            // reading.
            if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);

            // Reported even on failure, so the caller sees the reader's position at the point
            // reading stopped.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Clamp example: with CURRVERSION at 1, a cutVer of 0 or 3 becomes 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
              
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref this.iPickupId);
            if (iRet != 0)
            {
                return iRet;
            }

            // The count is the constant length, not the current string's length, so the name is
            // read with a size of 64.
            int iCount_szName;
            iCount_szName = (int)LENGTH_szName;
            iRet = srcBuf.readFKString(ref this.szName, iCount_szName);
            if (iRet != 0)
            {
                return iRet;
            }

            int iCount_szPrefabPath;
            iCount_szPrefabPath = (int)LENGTH_szPrefabPath;
            // The prefab path is read the same way, with its count set to 128.
            iRet = srcBuf.readFKString(ref this.szPrefabPath, iCount_szPrefabPath);
            if (iRet != 0)
            {
                return iRet;
            }

            // The remaining eight integers follow the path in declaration order. A failure on any
            // of them leaves earlier fields already overwritten.
            iRet = srcBuf.readInt32(ref this.iAddItemResId);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iAddHealth);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iBuffId);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iAddShield);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iHealth);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iExplodeDamage);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iSkillId);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iSkillValue);
            if (iRet != 0)
            {
                return iRet;
            }

            // iRet is the last read's result, which is known to be no error here.
            return iRet;
        }


        public int iPickupId;
        public string szName;
        public string szPrefabPath;
        public int iAddItemResId;
        public int iAddHealth;
        public int iBuffId;
        public int iAddShield;
        public int iHealth;
        public int iExplodeDamage;
        public int iSkillId;
        public int iSkillValue;
    }
}
