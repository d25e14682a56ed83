/*
 * Reads a global ranking setting from a binary buffer: an id, a begin-time string and a cycle
 * value. The byte-array load checks the buffer and wraps it in a TdrReadBuf. The reader overload
 * then reads the three fields in order and returns the first read error it meets.
 */
namespace tdrStruct
{
	using tsf4g_tdr_csharp;

	public class ResAlarmSpeedRankGlobalCfg:tsf4g_csharp_interface
	{
		public  int iId ;
		public  string szBeginTime ;
		public  int iCycle ;
	    /// <summary>
	    /// There are no arrays to allocate, so the fields keep their defaults and szBeginTime stays
	    /// null until it is loaded.
	    /// </summary>
	    public ResAlarmSpeedRankGlobalCfg()
	    {
	    }
		public static readonly uint BASEVERSION = ((uint)(1));
		public static readonly uint CURRVERSION = ((uint)(1));
		public static readonly uint LENGTH_szBeginTime = ((uint)(64));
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
		  // usedSize is set from the reader whether or not the load succeeded.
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
		
		 
		    // szBeginTime is read as a fixed 64-length string, the same value as
		    // LENGTH_szBeginTime, and is kept as text; nothing here parses it as a time.
		    int iSzBeginTime= 64;
		 
		    ret = srcBuf.readFKString(ref this.szBeginTime, iSzBeginTime);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		 
		    ret = srcBuf.readInt32(ref this.iCycle);
		    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		      return ret;
		
		  return ret;
		}
	}
}
