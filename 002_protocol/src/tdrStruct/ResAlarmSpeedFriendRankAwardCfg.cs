/*
 * Holds one rank's reward entry, made of a rank, a count and five award slots, and fills it from a
 * binary buffer. The byte-array load checks the buffer, wraps it in a TdrReadBuf and hands off to
 * the reader overload. That overload reads iRank, iAwardCount and then five ResAward records in
 * that order, and stops at the first read error.
 */
namespace tdrStruct
{
	using tsf4g_tdr_csharp;

	public class ResAlarmSpeedFriendRankAwardCfg:tsf4g_csharp_interface
	{
		public  int iRank ;
		public  int iAwardCount ;
		public  ResAward[] astAwards;
	    public ResAlarmSpeedFriendRankAwardCfg()
	    {
	      // The five slots are created up front because load reads into the existing elements
	      // rather than creating them.
	      astAwards = new ResAward[5];
	      for (int i=0;i<5;++i)
	      {
	        astAwards[i] = new ResAward();
	      }
	    }
		public static readonly uint BASEVERSION = ((uint)(1));
		public static readonly uint CURRVERSION = ((uint)(1));
		public TdrError.ErrorType construct()
		{
		  TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		  return ret;
		}
		public TdrError.ErrorType load(ref byte[] buffer,int size,ref int usedSize,uint cutVer)
		{
		  if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
		    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		  var srcBuf = new TdrReadBuf(ref buffer,size);
		  TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
		  // usedSize is taken from the reader even when the nested load failed, so it reports how
		  // far reading got.
		  usedSize = srcBuf.getUsedSize();
		  return iRet;
		}
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf,uint cutVer)
		{
		srcBuf.disableEndian();
		 TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		    // A cutVer of 0, or one above CURRVERSION, becomes CURRVERSION; with both versions at
		    // 1, any input reads as version 1.
		    if ((0 == cutVer) || (CURRVERSION < cutVer))
		    {
		      cutVer = CURRVERSION;
		    }
		     
		    if (BASEVERSION > cutVer)
		    {
		      return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }
		 
		    ret = srcBuf.readInt32(ref this.iRank);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iAwardCount);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		  if (this.astAwards.Length < 5)
		  {
		    this.astAwards = new ResAward[5];
		    for (int i=0;i<5;++i)
		    {
		        this.astAwards[i] = new ResAward();
		    }
		  }
		  // Exactly five records are read whatever iAwardCount holds; for example, an iAwardCount
		  // of 2 still consumes five ResAward records.
		  for(int i0 = 0;i0 < 5; ++i0)
		  {
		    ret = this.astAwards[i0].load(ref srcBuf,cutVer);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		  }
		  return ret;
		}
	}
}
