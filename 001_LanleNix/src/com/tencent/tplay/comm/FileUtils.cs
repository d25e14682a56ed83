namespace com.tencent.tplay.comm
{
	using System;
	using System.Collections;
	using System.IO;

	using UnityEngine;

	/// <summary>
	/// The news cache's files. A name without a folder lies in the persistent data folder.
	/// </summary>
	public class FileUtils
	{
		/// <summary>
		/// The persistent data folder, ending in '/', so a file name can be appended.
		/// </summary>
		public static string GetPersistentFilePath()
		{
			return Application.persistentDataPath + "/";
		}

		public static void WriteFile( string strFile, string strContent )
		{
			try
			{
				File.WriteAllText( FullPath( strFile ), strContent );
			}
			catch( Exception ex )
			{
				Logger.e( "write " + strFile + " fail:" + ex.Message );
			}
		}

		/// <summary>
		/// The file's lines, or null when it cannot be read.
		/// </summary>
		public static ArrayList LoadFile( string strFile )
		{
			string path = FullPath( strFile );
			if( !File.Exists( path ) )
			{
				return null;
			}
			try
			{
				return new ArrayList( File.ReadAllLines( path ) );
			}
			catch( Exception ex )
			{
				Logger.e( "read " + strFile + " fail:" + ex.Message );
				return null;
			}
		}

		public static void DeleteFile( string strFile )
		{
			try
			{
				File.Delete( FullPath( strFile ) );
			}
			catch( Exception ex )
			{
				Logger.e( "delete " + strFile + " fail:" + ex.Message );
			}
		}

		private static string FullPath( string strFile )
		{
			return Path.IsPathRooted( strFile ) ? strFile : GetPersistentFilePath() + strFile;
		}
	}
}
