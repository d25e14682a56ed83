/*
 * Reads two string-bearing records from a TDR read buffer. ResSpecialVersionDesc reads an integer,
 * a string with a length argument of 128, and a string with a length argument of 512.
 * ResSpecialVersionIDList reads a single string with a length argument of 64. Both follow the same
 * pattern: the array overload validates its input and wraps it in a TdrReadBuf, and the buffer
 * overload normalises the cut version and reads fields in declaration order, stopping at the first
 * error.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResSpecialVersionDesc: tsf4g_csharp_interface
    {
    	public static readonly uint BASEVERSION = 1;
    	public static readonly uint CURRVERSION = 1;
    	/// <summary>
    	/// These constants match the literals passed in load but are not used by it, so both must
    	/// be changed together for the limit to change.
    	/// </summary>
    	public static readonly uint LENGTH_szUrl = 128;
    	public static readonly uint LENGTH_szVersionDesc = 512;
    
		public int		iVersion;

		public string		szUrl;

		public string		szVersionDesc;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            return iRet;
        }
        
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
        
        /// <summary>
        /// Reads iVersion first, then the two strings; a failure on any step returns at once with
        /// the earlier fields updated.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            if (cutVer == 0 || CURRVERSION < cutVer)
            {                
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }           
            
            /* load iVersion */
            iRet = srcBuf.readInt32(ref iVersion);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            // readFKString is given 128 for szUrl and 512 for szVersionDesc, so the two strings
            // have different length arguments.
            int unLen_szUrl = 128;
            /* load szUrl */
            iRet = srcBuf.readFKString(ref szUrl, unLen_szUrl);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            int unLen_szVersionDesc = 512;
            /* load szVersionDesc */
            iRet = srcBuf.readFKString(ref szVersionDesc, unLen_szVersionDesc);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            return iRet;
        }        
    }
    /// <summary>
    /// Holds one string field and follows the same load pattern as the other records.
    /// </summary>
    public class ResSpecialVersionIDList: tsf4g_csharp_interface
    {
    	public static readonly uint BASEVERSION = 1;
    	public static readonly uint CURRVERSION = 1;
    	public static readonly uint LENGTH_szOpenID = 64;
    
		public string		szOpenID;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            return iRet;
        }
        
        /// <summary>
        /// Returns an error without reading for a null or empty array or an oversized size;
        /// otherwise usedSize is set after loading, even on failure.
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
            
            // Cut version 0 or anything above CURRVERSION becomes CURRVERSION, so 0, 1 and 2 all
            // reach the next check as 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {                
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }           
            
            // The literal 64 passed to readFKString, not LENGTH_szOpenID, is the value that
            // decides how the string is read.
            int unLen_szOpenID = 64;
            /* load szOpenID */
            iRet = srcBuf.readFKString(ref szOpenID, unLen_szOpenID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            return iRet;
        }        
    }
}
