/*
 * Describes one pickup spawn point and decodes it from a TDR byte stream: ten 32-bit integers
 * followed by exactly five ResSpawnConfig records. The array-based load validates its input and
 * delegates to the buffer-based load, which clamps the version and reads in declaration order. The
 * same TdrReadBuf and clamped version are passed to each ResSpawnConfig, so the five records are
 * read back to back after the integers. The constructor creates the five config objects that load
 * later fills.
 */
namespace tdrStruct
{
    public class ResPickupSpawn :tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public ResPickupSpawn()
        {
            // Exactly five slots are created here. load indexes 0 to 4 on this array without
            // allocating.
            this.astSpawnConfig = new ResSpawnConfig[5];
            for (int iIdx = 0; iIdx < 5;iIdx ++ )
            {
                this.astSpawnConfig[iIdx] = new ResSpawnConfig();
            }
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Invalid input (a null or empty array, or a size over the array length) returns
            // TDR_ERR_INVALID_BUFFER_PARAMETER.
            if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);

            // Set after the load on both success and failure.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }


        public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 selects CURRVERSION, and a higher value is capped to it. Both are 1
            // here.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
              
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The ten integers are read in declaration order. A nonzero code returns immediately.
            iRet = srcBuf.readInt32(ref this.iSpawnId);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iMapId);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iSpawnPointType);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iTeamNum);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iGroupId);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iMaxNumPerMap);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iFirstSpwanTime);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iSpawnInterval);
            if (iRet != 0)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iPropSpawnType);
            if (iRet != 0)
            {
                return iRet;
            }

            // iSpawnCount is stored only. It does not limit the loop below, which always reads
            // five configs.
            iRet = srcBuf.readInt32(ref this.iSpawnCount);
            if (iRet != 0)
            {
                return iRet;
            }

            // Each config consumes its two integers from the shared buffer in turn. A failure in
            // config k leaves configs after k unchanged.
            for (int iIdx_astSpawnConfig = 0; iIdx_astSpawnConfig < 5; iIdx_astSpawnConfig++)
            {
                iRet = this.astSpawnConfig[iIdx_astSpawnConfig].load(ref srcBuf, cutVer);
                if (iRet != 0)
                {
                    return iRet;
                }

            }

            return iRet;
        }


        public int iSpawnId;
        public int iMapId;
        public int iSpawnPointType;
        public int iTeamNum;
        public int iGroupId;
        public int iMaxNumPerMap;
        public int iFirstSpwanTime;
        public int iSpawnInterval;
        public int iPropSpawnType;
        public int iSpawnCount;
        public ResSpawnConfig[] astSpawnConfig;
    }
}
