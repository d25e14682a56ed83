/*
 * Reads a two-integer record, iAddLootId followed by iWeigh, from a TDR read buffer. The
 * byte-array overload checks its arguments, wraps them in a TdrReadBuf and reports how much was
 * used. The buffer overload does the version check and the reads.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResMultiPveAddition: tsf4g_csharp_interface
    {
    	public static readonly uint BASEVERSION = 1;
    	public static readonly uint CURRVERSION = 1;
    
		public int		iAddLootId;

		public int		iWeigh;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            return iRet;
        }
        
        /// <summary>
        /// If the array is null or empty, or size exceeds its length, this returns an error with
        /// usedSize unchanged.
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
            
            // Cut versions of 0 or above CURRVERSION fall back to CURRVERSION, so the range check
            // below sees 1 for 0, 1 or 9.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {                
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }           
            
            /* load iAddLootId */
            iRet = srcBuf.readInt32(ref iAddLootId);
            // A failed first read returns at once, so iWeigh is not read and keeps its previous
            // value.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iWeigh */
            iRet = srcBuf.readInt32(ref iWeigh);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            return iRet;
        }        
    }
}
