/*
 * Reads a two-integer record, iNegativeBattleTimes and then iPunishHour, from a TDR read buffer.
 * The array overload checks its input and builds the buffer. The buffer overload normalises the
 * cut version and reads the two fields in order, returning the first error it meets.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResMultiPveBattlePunishCfg: tsf4g_csharp_interface
    {
    	public static readonly uint BASEVERSION = 1;
    	public static readonly uint CURRVERSION = 1;
    
		public int		iNegativeBattleTimes;

		public int		iPunishHour;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            return iRet;
        }
        
        /// <summary>
        /// usedSize is written only after the buffer has been built and loaded, including when the
        /// load reports an error; bad array arguments return before that point.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }            
           
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);                        
            
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            
            usedSize = srcBuf.getUsedSize();
                        
            return iRet;     
        }
        
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            // For example, a cutVer of 0 or 3 is replaced by CURRVERSION, 1, before the
            // BASEVERSION comparison.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {                
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }           
            
            /* load iNegativeBattleTimes */
            iRet = srcBuf.readInt32(ref iNegativeBattleTimes);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iPunishHour */
            iRet = srcBuf.readInt32(ref iPunishHour);
            // A failure here leaves iNegativeBattleTimes already updated from the buffer while
            // iPunishHour keeps its old value.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            return iRet;
        }        
    }
}
