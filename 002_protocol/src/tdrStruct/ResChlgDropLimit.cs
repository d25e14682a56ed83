/*
 * Reads a two-field record, iQuality then iDropLimit, from a TDR read buffer. The byte-array load
 * wraps the array in a TdrReadBuf and hands it to the buffer load. The buffer load normalises the
 * cut version and then reads both integers in declaration order, stopping at the first read that
 * does not succeed.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResChlgDropLimit: tsf4g_csharp_interface
    {
    	public static readonly uint BASEVERSION = 1;
    	public static readonly uint CURRVERSION = 1;
    
		public int		iQuality;

		public int		iDropLimit;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            return iRet;
        }
        
        /// <summary>
        /// A null array, an empty array, or a size larger than the array is rejected before
        /// anything is read, and usedSize is then left untouched. Otherwise usedSize is assigned
        /// even when the inner load fails.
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
            
            // A cutVer of 0 or above CURRVERSION becomes CURRVERSION, so 0 and 7 both end up as 1
            // here.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {                
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }           
            
            /* load iQuality */
            iRet = srcBuf.readInt32(ref iQuality);
            // The method returns at once on a failed read, so iQuality may already hold a new
            // value while iDropLimit keeps its old one.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iDropLimit */
            iRet = srcBuf.readInt32(ref iDropLimit);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            return iRet;
        }        
    }
}
