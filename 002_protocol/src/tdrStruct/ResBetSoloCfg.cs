/*
 * Holds one bet mode's settings and fills them from a binary buffer. Among these settings are
 * three StepOpen stages, entry cost, win and loss rewards, and Elo and AI-matching values. The
 * byte-array load checks the buffer and wraps it in a TdrReadBuf. The reader overload then reads
 * every field in declaration order, with the three StepOpen records placed right after iCount and
 * one double among the int32 values. The first failed read ends the load and returns its error,
 * leaving the later fields as they were.
 */
namespace tdrStruct
{
	using tsf4g_tdr_csharp;

	public class ResBetSoloCfg:tsf4g_csharp_interface
	{
		public  int iBetId ;
		public  int iBetMatchType ;
		public  string szName ;
		public  int iIsOpen ;
		public  int iDayBetTimes ;
		public  int iCount ;
		public  StepOpen[] astStepOpen;
		public  int iApplyResType ;
		public  int iApplyResNum ;
		public  int iWinAwardType ;
		public  int iWinAwardNum ;
		public  int iWinPKMoney ;
		public  int iFailAwardType ;
		public  int iFailAwardNum ;
		public  int iFailPKMoney ;
		public  int iInitElo ;
		public  int iK1Rank ;
		public  int iK1 ;
		public  int iK2 ;
		public  int iMatchAiWinningRateUpper ;
		public  int iMatchAiEloUpper ;
		public  int iMatchAiK1 ;
		public  int iMatchAiK2 ;
		public  double dInitEloBackFactor ;
		public  int iInitEloLower ;
		public  int iInitEloUpper ;
		public  int iRecentMatchRoleLimitNum ;
	    public ResBetSoloCfg()
	    {
	      // Three StepOpen entries are made here because load reads into the existing elements
	      // rather than creating them.
	      astStepOpen = new StepOpen[3];
	      for (int i=0;i<3;++i)
	      {
	        astStepOpen[i] = new StepOpen();
	      }
	    }
		public static readonly uint BASEVERSION = ((uint)(1));
		public static readonly uint CURRVERSION = ((uint)(1));
		public static readonly uint LENGTH_szName = ((uint)(64));
		/// <summary>
		/// Returns success without touching any field, so it does not reset a previously loaded
		/// object.
		/// </summary>
		public TdrError.ErrorType construct()
		{
		  TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		  return ret;
		}
		public TdrError.ErrorType load(ref byte[] buffer,int size,ref int usedSize,uint cutVer)
		{
		  // A null or empty array, or a size beyond the array's length, returns the invalid-buffer
		  // error and leaves usedSize unchanged.
		  if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
		    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		  var srcBuf = new TdrReadBuf(ref buffer,size);
		  TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
		  // usedSize reflects the bytes the reader consumed, and it is set even when the load
		  // returned an error.
		  usedSize = srcBuf.getUsedSize();
		  return iRet;
		}
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf,uint cutVer)
		{
		srcBuf.disableEndian();
		 TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		    // A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION, and that clamped value
		    // is also what each StepOpen load receives.
		    if ((0 == cutVer) || (CURRVERSION < cutVer))
		    {
		      cutVer = CURRVERSION;
		    }
		     
		    if (BASEVERSION > cutVer)
		    {
		      return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }
		 
		    ret = srcBuf.readInt32(ref this.iBetId);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iBetMatchType);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    int iSzName= 64;
		 
		    ret = srcBuf.readFKString(ref this.szName, iSzName);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iIsOpen);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iDayBetTimes);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    // iCount is stored as a plain value; the loop below always reads three StepOpen
		    // records, so an iCount of 1 still consumes three.
		    ret = srcBuf.readInt32(ref this.iCount);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		  // An array shorter than three, for example one assigned from outside, is rebuilt with
		  // fresh entries before it is indexed.
		  if (this.astStepOpen.Length < 3)
		  {
		    this.astStepOpen = new StepOpen[3];
		    for (int i=0;i<3;++i)
		    {
		        this.astStepOpen[i] = new StepOpen();
		    }
		  }
		  for(int i0 = 0;i0 < 3; ++i0)
		  {
		    // Each StepOpen continues from the same reader position, so these records sit between
		    // iCount and iApplyResType in the byte layout.
		    ret = this.astStepOpen[i0].load(ref srcBuf,cutVer);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		  }
		 
		    ret = srcBuf.readInt32(ref this.iApplyResType);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iApplyResNum);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iWinAwardType);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iWinAwardNum);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iWinPKMoney);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iFailAwardType);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iFailAwardNum);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iFailPKMoney);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iInitElo);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iK1Rank);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iK1);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iK2);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iMatchAiWinningRateUpper);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iMatchAiEloUpper);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iMatchAiK1);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iMatchAiK2);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    // dInitEloBackFactor is the only floating-point field and is read with readDouble;
		    // reading it as an int32 would shift every field after it.
		    ret = srcBuf.readDouble(ref this.dInitEloBackFactor);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iInitEloLower);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iInitEloUpper);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    // This is the last field, so after it the reader's used size marks the end of this
		    // record.
		    ret = srcBuf.readInt32(ref this.iRecentMatchRoleLimitNum);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		  return ret;
		}
	}
}
