/*
 * Reads a record of fifteen 32-bit integer fields from a TDR read buffer. The array overload
 * validates the array and size, wraps them in a TdrReadBuf, delegates, and copies back the used
 * size. The buffer overload normalises the cut version and then reads every field with readInt32
 * in declaration order. It returns the first non-success code, so a short or bad buffer leaves a
 * prefix of fields updated and the rest holding earlier values. No field is range-checked after
 * reading.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    public class ResMultiPveReliveCfg: tsf4g_csharp_interface
    {
    	public static readonly uint BASEVERSION = 1;
    	public static readonly uint CURRVERSION = 1;
    
		public int		iAllDeadTickTime;

		public int		iAutoReliveTickTime;

		public int		iCostResId;

		/// <summary>
		/// iFisrtCostNum through iFifthCostNum are five consecutive fields; their declaration order
		/// is the order in which load reads them from the buffer.
		/// </summary>
		public int		iFisrtCostNum;

		public int		iSecondCostNum;

		public int		iThirdCostNum;

		public int		iForthCostNum;

		public int		iFifthCostNum;

		public int		iAutoReliveInvincibleTime;

		public int		iCostReliveInvincibleTime;

		public int		iCostReliveGiftBuff1;

		public int		iReliveGiftBuff1DuringTime;

		public int		iCostReliveGiftBuff2;

		public int		iReliveGiftBuff2DuringTime;

		public int		iCostReliveGiftScore;

        /// <summary>
        /// construct does no work and changes no field; it only reports success, so fields keep
        /// whatever a previous load or assignment left.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            return iRet;
        }
        
        /// <summary>
        /// Rejects a null array, a zero-length array, or a size greater than the array length
        /// before building a TdrReadBuf. usedSize is assigned after the inner load, whether or not
        /// that load succeeded.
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
        
        /// <summary>
        /// Fields are read strictly in declaration order, so inserting or reordering a field here
        /// changes how every later field lines up with the buffer.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            // A cutVer of 0 means current, and any value above CURRVERSION is capped, so 0, 1 and
            // 4 all become 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {                
                cutVer = CURRVERSION;
            }
            
            // With both constants at 1, the value reaching this comparison is always 1 after the
            // step above.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }           
            
            /* load iAllDeadTickTime */
            iRet = srcBuf.readInt32(ref iAllDeadTickTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iAutoReliveTickTime */
            iRet = srcBuf.readInt32(ref iAutoReliveTickTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iCostResId */
            iRet = srcBuf.readInt32(ref iCostResId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iFisrtCostNum */
            iRet = srcBuf.readInt32(ref iFisrtCostNum);
            // Each remaining read follows the same pattern: read one integer, and return its error
            // code at once if it is not success.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iSecondCostNum */
            iRet = srcBuf.readInt32(ref iSecondCostNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iThirdCostNum */
            iRet = srcBuf.readInt32(ref iThirdCostNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iForthCostNum */
            iRet = srcBuf.readInt32(ref iForthCostNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iFifthCostNum */
            iRet = srcBuf.readInt32(ref iFifthCostNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iAutoReliveInvincibleTime */
            iRet = srcBuf.readInt32(ref iAutoReliveInvincibleTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iCostReliveInvincibleTime */
            iRet = srcBuf.readInt32(ref iCostReliveInvincibleTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iCostReliveGiftBuff1 */
            iRet = srcBuf.readInt32(ref iCostReliveGiftBuff1);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iReliveGiftBuff1DuringTime */
            iRet = srcBuf.readInt32(ref iReliveGiftBuff1DuringTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iCostReliveGiftBuff2 */
            iRet = srcBuf.readInt32(ref iCostReliveGiftBuff2);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iReliveGiftBuff2DuringTime */
            iRet = srcBuf.readInt32(ref iReliveGiftBuff2DuringTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iCostReliveGiftScore */
            iRet = srcBuf.readInt32(ref iCostReliveGiftScore);
            // This is the fifteenth and last read, so on success the buffer has advanced past all
            // fifteen integers.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            return iRet;
        }        
    }
}
