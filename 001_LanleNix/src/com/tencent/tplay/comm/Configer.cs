/*
 * Static shared settings: the no-news message, the more-news and no-news state strings, alignment
 * codes, global state flags, cache type numbers and two test switches, all public and writable.
 */
namespace com.tencent.tplay.comm
{
	using System;
	
	internal class Configer
	{
		//显示新闻页无新闻
		public static string WORD_NO_NEWS = "没有最新的消息";
		
		public static string STATE_HAS_MORE_NEWS = "1";
		
		public static string STATE_HAS_NO_NEWS = "0";
		
		public static int ALIGN_TOP_LEFT = 1;
		
		public static int ALIGN_CENTER = 0;
		
		//全局状态
		public static int GLOBAL_STATE = 1;
		//全局新闻状态
		public static int GLOBAL_NEWS_STATE = 1;
		public static int G_CACHE_TYPE_NEWS = 0;
		
		public static int G_CACHE_TYPE_PL_NEWS = 1;
		
		public static int G_CACHE_TYPE_ACT = 2;
			
		public static Boolean isSelfTest = false;
		
		public static Boolean isFenbevoTest = false;
	}
}
