namespace com.tencent.tplay.comm
{
	using com.tencent.tplay.business;

	/// <summary>
	/// Where the news prefabs lie under Resources; "fenbevo" has its own set, as CNewsDialog loads
	/// its TPlayNews.
	/// </summary>
	public class LoadSource
	{
		public static string getPrefebPath()
		{
			if( CUserData.user.sServiceType.Equals( "fenbevo" ) )
			{
				return "TPlay/Prefebs/tj/";
			}
			return "TPlay/";
		}
	}
}
