/*
 * Describes a reward band for a ranking and loads it from a binary buffer: an id, a maximum and
 * minimum rank, a name, a count and five award slots. The byte-array load validates the buffer,
 * wraps it in a TdrReadBuf and hands off to the reader overload. That overload reads iId,
 * iMaxAwardRank, iMinAwardRank, szAwardNam, iAwardCount and then five ResAward records, in that
 * fixed order. A failed read returns at once, so the fields read before it hold new values and the
 * rest keep their old ones.
 */
namespace tdrStruct
{
	using tsf4g_tdr_csharp;

	public class ResAlarmSpeedRankAwardCfg:tsf4g_csharp_interface
	{
		public  int iId ;
		public  int iMaxAwardRank ;
		public  int iMinAwardRank ;
		public  string szAwardNam ;
		public  int iAwardCount ;
		public  ResAward[] astAwards;
	    public ResAlarmSpeedRankAwardCfg()
	    {
	      astAwards = new ResAward[5];
	      for (int i=0;i<5;++i)
	      {
	        astAwards[i] = new ResAward();
	      }
	    }
		public static readonly uint BASEVERSION = ((uint)(1));
		public static readonly uint CURRVERSION = ((uint)(1));
		public static readonly uint LENGTH_szAwardNam = ((uint)(64));
		public TdrError.ErrorType construct()
		{
		  TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		  return ret;
		}
		public TdrError.ErrorType load(ref byte[] buffer,int size,ref int usedSize,uint cutVer)
		{
		  // A null or empty array, or a size larger than the array, is rejected before any reader
		  // is made, and usedSize is then left untouched.
		  if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
		    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		  var srcBuf = new TdrReadBuf(ref buffer,size);
		  TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
		  usedSize = srcBuf.getUsedSize();
		  return iRet;
		}
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf,uint cutVer)
		{
		srcBuf.disableEndian();
		 TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		    if ((0 == cutVer) || (CURRVERSION < cutVer))
		    {
		      cutVer = CURRVERSION;
		    }
		     
		    if (BASEVERSION > cutVer)
		    {
		      return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }
		 
		    ret = srcBuf.readInt32(ref this.iId);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iMaxAwardRank);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iMinAwardRank);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    // The literal 64 is used here rather than LENGTH_szAwardNam, so the two have to be
		    // changed together.
		    int iSzAwardNam= 64;
		 
		    ret = srcBuf.readFKString(ref this.szAwardNam, iSzAwardNam);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iAwardCount);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		  // If a shorter array was assigned from outside, it is replaced with five fresh entries
		  // so the loop below can index all five.
		  if (this.astAwards.Length < 5)
		  {
		    this.astAwards = new ResAward[5];
		    for (int i=0;i<5;++i)
		    {
		        this.astAwards[i] = new ResAward();
		    }
		  }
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
