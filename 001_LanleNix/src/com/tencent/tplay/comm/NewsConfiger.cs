namespace com.tencent.tplay.comm
{
	using System;

	/// <summary>
	/// The news types and their type ids in requests and replies. TYPE_GG and TYPE_ACT equal the
	/// tab numbers of CNews (0 and 1). A type's id is its number written in decimal.
	/// </summary>
	public class NewsConfiger
	{
		//公告
		public static int TYPE_GG = 0;
		//活动
		public static int TYPE_ACT = 1;
		//轮播图片
		public static int TYPE_PIC = 2;
		//弹出评论
		public static int TYPE_PL = 3;

		/// <summary>
		/// The ids of the given types joined by '_', as the request's iNewsType and the reply's
		/// iNewsType list them.
		/// </summary>
		public static string getNewsTypeId( string platid, string acctype, string sServiceType, int[] arrType )
		{
			string[] ids = new string[ arrType.Length ];
			for( int i = 0; i < arrType.Length; i++ )
			{
				ids[ i ] = arrType[ i ].ToString();
			}
			return string.Join( "_", ids );
		}

		/// <summary>
		/// Whether an item's type id is the id of the given type.
		/// </summary>
		public static bool isType( string sTypeId, int iType )
		{
			return sTypeId != null && sTypeId.Trim().Equals( iType.ToString() );
		}
	}
}
