/*
 * Static logging gate over Unity's Debug.Log: each method prints only when LOG_LEVEL is strictly
 * above its own level, so the default of 0 prints nothing. For example, LOG_LEVEL 5 enables e, w,
 * i and d but not v; e and d also print the current time first.
 */
namespace com.tencent.tplay.comm
{
	using System;
	
	using UnityEngine;
	
	public class Logger
	{
		public static Component sender;
		
		public static int ERROR = 1;
		
		public static int WARN = 2;
		
	    public static int INFO = 3;
		
		public static int DEBUG = 4;
		
		public static int VERBOS = 5;
		
		public static int LOG_LEVEL = 0;
		
		
		public static void e( string msg)
		{
			if( LOG_LEVEL > ERROR )
			{
				Debug.Log( DateTime.Now.ToLongTimeString()  );
				Debug.Log( msg );
			}
    	}

		public static void w(string msg)
		{
			if( LOG_LEVEL > WARN )
			{
				Debug.Log( msg );
			}
		}

		public static void i( string msg)
		{
			if( LOG_LEVEL > INFO )
			{
				Debug.Log( msg );
			}
		}
		
		public static void d(string msg)
		{
			if( LOG_LEVEL > DEBUG )
			{
				Debug.Log( DateTime.Now.ToLongTimeString() );
				Debug.Log( msg );
			}
		}
		
		public static void v(string msg)
		{
			if( LOG_LEVEL > VERBOS )
			{
				Debug.Log( msg );
			}
		}
	}
}
