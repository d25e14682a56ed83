namespace com.tencent.tplay.data
{
	/// <summary>
	/// The player and the page a news request is made for; the strings go into the request url as
	/// they are.
	/// </summary>
	public class CUserInfoData
	{
		public string strOpenId = string.Empty;
		public string sServiceType = string.Empty;
		public string acctype = string.Empty;
		public string platid = string.Empty;
		public string strArea = string.Empty;
		public string sPartition = string.Empty;
		public string iNewsType = string.Empty;
		public int iNumPerPage;
		public int iPage;
	}
}
