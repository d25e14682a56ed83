/*
 * Fetches a news list with a raw HTTP/1.0 request over TCP inside a Unity coroutine, parses the
 * JSON reply into CNewsData entries and caches the raw reply in news.dat. getNetNewsInfo or
 * getPlInfo build the query URL with strGetUrl and start GetUrlData_Socket2. That coroutine
 * resolves, connects, sends and receives across several frames, then hands strContent to
 * InitNewsJson. InitNewsJson runs parseJson, writes the cache and sets isFinish and isUpdate to
 * signal the outcome. The strMd5 field links runs: parseJson sets it from the cache or from a
 * reply, and strGetUrl sends it with the next request.
 */
namespace com.tencent.tplay.business
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using UnityEngine;
	using com.tencent.tplay.comm;
	using com.tencent.tplay.data;
	using com.tencent.tplay.tools;
	
	internal class GetNewsInfo : MonoBehaviour
	{
		/// <summary>
		/// Resets the result fields, then runs each stage between yields so the blocking DNS,
		/// connect, send and receive steps fall on separate frames. A failing stage sets iResult to
		/// -1, and the later stages then skip their work.
		/// </summary>
		public IEnumerator GetUrlData_Socket2( string strUrl, string strCacheFile )
		{
			iResult = 0;
			strContent = string.Empty;
			isFinish = false;
			isUpdate = false;
			string strDomain = "news.game.example";
			// Only the path and query of the URL built by strGetUrl go into the request line; the
			// host travels in the Host header.
			strUrl = strUrl.Replace( "http://apps.game.example", string.Empty );
			Logger.d( strDomain + strUrl );
			// Connection: close with HTTP/1.0 has the server end the stream after the reply, which
			// is the end the receive loop waits for.
			string reqest= "GET " + strUrl + " HTTP/1.0\r\nX-Real-IP: 203.0.113.13\r\nX-Forwarded-For: 203.0.113.13\r\nX-Forwarded-For: 203.0.113.13\r\nHost: news.game.example\r\nConnection: close\r\n\r\n\r\n";
			yield return strUrl;
			IPAddress[] ips = null;
			try
			{
				Dns.GetHostAddresses( strDomain );
				ips = Dns.GetHostAddresses( strDomain );
				if( ips.Length <= 0 )
				{
					iResult = -1;
					Logger.d( "DNS Prase Error, iResult:" + iResult );
				}
				for( int i = 0; i < ips.Length; i++ )
				{
					Logger.d( ips[i].ToString() );
				}
			}	
			catch (Exception ex)
			{
				// If resolution throws, a fixed fallback address is used so the connect stage
				// still runs.
				Logger.e( ex.Message );
				ips = new IPAddress[1];
				ips[0] = IPAddress.Parse( "203.0.113.111" );
			}
			yield return 1;
			IAsyncResult result = null;
			try
			{
				if( ips.Length > 0 )
				{
					Logger.d( "start to connect, iresult:" + iResult );
					// Only the first resolved address is tried, on a fixed port.
					IPEndPoint ipEndpoint = new IPEndPoint( ips[0], 65101 );
					clientSocket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
					Logger.d( "connect" );
					result = clientSocket.BeginConnect( ipEndpoint, null, clientSocket );
					ipEndpoint = null;
				}
			}
			catch (Exception ex)
			{
				Logger.d( "connect fail:" + ex.ToString() );
				iResult = -1;
			}
			// Polls the pending connect up to 10 times at 0.5 s intervals, about 5 seconds, before
			// treating it as a timeout.
			int connectTime = 0;
			while( result != null && !( result.AsyncState as Socket ).Connected && connectTime < 10 )
			{
				connectTime++;
				yield return new WaitForSeconds( 0.5f );
			}
			if( result != null && ( result.AsyncState as Socket ).Connected )
			{
				iResult = 0;
				Logger.d( "connect succ" );
			}
			else
			{
				// closeSocket also nulls clientSocket; setting iResult to -1 keeps the send and
				// receive stages from using it.
				closeSocket();
				iResult = -1;
				Logger.d( "connect Time Out" );
			}
			yield return 1;
			
			///把请求参数，转成字节数组成，发收过去
			try
			{
				
				Logger.d( "start to send, iResult:" + iResult );
				if( iResult >= 0 )
				{
					clientSocket.SetSocketOption( SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 1000 );
					// The 3000 ms receive timeout makes a stalled Receive throw, and the receive
					// stage catches that as a failure.
					clientSocket.SetSocketOption( SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 3000 );
        			clientSocket.Send( Encoding.UTF8.GetBytes( reqest ) );
				}
			}
			catch (Exception ex)
			{
				iResult = -1;
				Logger.d( ex.Message );
			}
			
			yield return 1;
			try
			{
				Logger.d( "start to rev" );
				if( iResult >= 0 )
				{
					// Reads into tmpData in chunks of up to 4096 bytes and appends each chunk to
					// data. iMaxNum is decremented before the check, so at most 39 reads happen,
					// and 39 × 4096 = 159744 bytes fits the 163840-byte buffer.
					int iOnceLength = 4096;
	        		byte[] data = new Byte[iOnceLength * 40];  
					byte[] tmpData = new Byte[iOnceLength + 1];
					int iOffSet = 0;
					int iStart = 0;
					int iMaxNum = 40;
					while( true )
					{
						iMaxNum--;
						Logger.d( "iMaxNum:" + iMaxNum );
						if( iMaxNum <= 0 )
						{
							Logger.d( "max rev Num break" );
							break;
						}
						int length = clientSocket.Receive( tmpData, iOffSet, iOnceLength, SocketFlags.None );
						System.Array.Copy( tmpData, 0, data, iStart, length );
						iStart += length;
						// A zero-length read means the server closed the stream, which ends the
						// loop.
						if ( length <= 0 )
						{
							Logger.d( "length is zero ,break" );
							closeSocket();
							break;
						}
	        		}
					// The reply is decoded only after the loop, so an exception during receive
					// leaves strContent empty and the final stage reports no update.
					strContent = Encoding.UTF8.GetString( data, 0, iStart );
					data = null;
					tmpData = null;
					Logger.d( "content get finish" );
				}
			}
			catch( System.Net.Sockets.SocketException ex )
			{
				iResult = -1;
				Logger.e( ex.Message );
			}
			catch (Exception ex)
			{
				iResult = -1;
				Logger.e( ex.Message );
			}
			yield return 1;
			
			if( strContent != string.Empty )
			{
				// Cutting at the first brace drops the HTTP status line and headers; if no brace
				// is found, the whole reply is passed on as it is.
				int ibegin = strContent.IndexOf( "{" );
				if( ibegin >= 0 )
				{
					strContent = strContent.Substring( ibegin );
				}
				InitNewsJson( strCacheFile );
			}
			else
			{
				// Empty content ends the run as finished with no update, and iResult tells whether
				// the request itself failed.
				isUpdate = false;
				isFinish = true;
			}
		}
		
		public int iResult = 0;
		
		/// <summary>
		/// Returns 0 after filling lstData, -2 when gacRet.isUpdate is "0", and -1 on a null list,
		/// a missing key or any exception. It stores gacRet.sMd5 in strMd5 before any entries are
		/// read.
		/// </summary>
		private int parseJson( string strString, ref ArrayList lstData )
		{
			try
			{
				// Clearing first means every failed or no-update parse leaves the list empty
				// rather than holding old entries.
				lstData.Clear();
			}
			catch( Exception ex )
			{
				Logger.e( "lstData is null:" + ex.Message );
				return ( -1 );
			}
			try
			{
				Dictionary<string, object> jsonObjects = Json.Deserialize( strString ) as Dictionary<string, object>;
				if( jsonObjects == null ) 
				{
					Logger.d( "jsonObjects is null" );
					return ( -1 );
				}
				if( !jsonObjects.ContainsKey( "gacRet" ) ) 
				{
					Logger.d( "no gacRet" );
					return ( -1 );
				}
				Dictionary<string, object> news_result = jsonObjects[ "gacRet" ] as Dictionary<string, object>;
				if( !news_result.ContainsKey( "isUpdate" ) )
				{
					Logger.d( "no isUpdate" );
					return ( -1 );
				}
				if( news_result[ "isUpdate" ].ToString().Equals( "0" ) )
				{
					Logger.d( "没更新" );
					return ( -2 );
				}
				if( !news_result.ContainsKey( "sMd5" ) )
				{
					Logger.d( "no sMd5" );
					return ( -1 );
				}
				strMd5 = news_result[ "sMd5" ].ToString().Trim();
				Logger.d( "strMd5 is:" + strMd5 );
				if( !news_result.ContainsKey( "iNewsType" ) )
				{
					Logger.d( "no iNewsType" );
					return ( -1 );	
				}
				string strTypeIds = news_result[ "iNewsType" ].ToString();
				// For example, iNewsType "3_7" reads the blocks under keys ID3 and ID7; an id
				// without a block, or with a missing or null jData, is skipped.
				string[] arrTypeIds = strTypeIds.Split( new char[]{ '_' } );
				foreach( string strTypeId in arrTypeIds )
				{
					if( !news_result.ContainsKey( "ID" + strTypeId ) )
					{
						continue;
					}
					Dictionary<string, object> info_result = news_result[ "ID" + strTypeId ] as Dictionary<string, object>;
					if( !info_result.ContainsKey( "jData" ) )
					{
						continue;
					}
					if( info_result[ "jData" ] == null )
					{
						continue;
					}
					List<object> objNews = info_result[ "jData" ] as List<object>;
					foreach( object objOne in objNews )
					{
						CNewsData data = new CNewsData();
						Dictionary<string, object> headInfo = objOne as Dictionary<string, object>;
						if( headInfo.ContainsKey( "sDesc" ) )
						{
							data.sDesc = headInfo[ "sDesc" ].ToString();
						}
						if( headInfo.ContainsKey( "sImgUrl" ) )
						{
							data.sImgUrl = headInfo[ "sImgUrl" ].ToString();
						}
						if ( headInfo.ContainsKey( "sName" ) )
						{
							data.sName = headInfo[ "sName" ].ToString();
						}
						if ( headInfo.ContainsKey( "iActId" ) )
						{
							data.iActId = headInfo[ "iActId" ].ToString();
						}
						if( headInfo.ContainsKey( "iconClass" ) )
						{
							data.iconClass = headInfo[ "iconClass" ].ToString();
						}
						if( headInfo.ContainsKey( "sTitleClass" ) )
						{
							data.sTitleClass = headInfo[ "sTitleClass" ].ToString();
						}
						if( headInfo.ContainsKey( "sDetailUrl" ) )
						{
							data.sDetailUrl = headInfo[ "sDetailUrl" ].ToString();
							// A placeholder detail address is treated as no address.
							if( data.sDetailUrl.Trim().Equals( "输入详情地址" ) )
							{
								data.sDetailUrl = string.Empty;
							}
						}
						if( headInfo.ContainsKey( "dtShowBegTime" ) )
						{
							data.dtShowBegTime = headInfo[ "dtShowBegTime" ].ToString();
						}
						if( headInfo.ContainsKey( "dtShowEndTime" ) )
						{
							data.dtShowEndTime = headInfo[ "dtShowEndTime" ].ToString();
						}
						if( headInfo.ContainsKey( "sNotice" ) )
						{
							data.sNotice = headInfo[ "sNotice" ].ToString();
						}
						// Each entry records which type block it came from.
						data.sTypeId = strTypeId;
						lstData.Add( data );
					}
				}
				return ( 0 );
			}
			catch( Exception ex )
			{
				Logger.d( "cotent:" + strContent );
				Logger.d( ex.Message );
				return ( -1 );
			}
		}
		///可以用来通知，结果返回
		public bool isFinish = false;
		
		public bool isUpdate = false;
		
		//新闻列表
		public string strContent = string.Empty;
		
		public ArrayList lstNews = new ArrayList();
		
		/// <summary>
		/// Returns false after marking the run finished when the request failed, the content is
		/// empty or parseJson returns -1. Otherwise it sets isUpdate by whether new data arrived
		/// and marks the run finished.
		/// </summary>
		public bool InitNewsJson( string strCacheFile )
		{
			if( iResult < 0 )
			{
				Logger.e( "请求失败，生成空数据" );
				genNoDataNews();
				return ( false );
			}
			if( strContent.Equals( string.Empty ) )
			{
				Logger.d( "content is empty" );
			}
			else
			{
				Logger.d( "content is not empty" );
			}
			if( strContent.Equals( string.Empty ) )
			{
				genNoDataNews();
				return ( false );
			}
			int iReturn = parseJson( strContent, ref lstNews );
			Logger.d( "iReturn:" + iReturn );
			if( iReturn == -1 )
			{
				genNoDataNews();
				return ( false );
			}
			if( iReturn == -2 )
			{
				isUpdate = false;
			}
			else
			{
				// Only new data is cached, and only when a file name is given, so getPlInfo's
				// replies are never written.
				if( strCacheFile != string.Empty )
				{
					FileUtils.WriteFile( strCacheFile, strContent );
				}
				isUpdate = true;		
			}
			isFinish = true;
			return ( true );
		}
		
		//新闻缓存列表
		
		public ArrayList lstCacheData = new ArrayList();
		
		/// <summary>
		/// Searches the fresh list first and then the cached one, matching on iActId; returns null
		/// when neither list holds the id.
		/// </summary>
		public CNewsData GetOneNews( string id )
		{
			for( int i = 0; i < lstNews.Count; i++ )
			{
				if( ( ( CNewsData )lstNews[i] ).iActId.Equals( id ) )
				{
					return ( ( CNewsData )lstNews[i] ) ;
				}
			}
			for( int i = 0; i < lstCacheData.Count; i++ )
			{
				if( ( ( CNewsData )lstCacheData[i] ).iActId.Equals( id ) )
				{
					return ( ( CNewsData )lstCacheData[i] ) ;
				}
			}
			return ( null );
		}
		
		/// <summary>
		/// Marks the run finished without touching isUpdate or the lists.
		/// </summary>
		private void genNoDataNews()
		{
			isFinish = true;
		}
		
		/// <summary>
		/// Leaves both lists null after emptying them.
		/// </summary>
		public void clean()
		{
			lstNews.Clear();
			lstNews = null;
			lstCacheData.Clear();
			lstCacheData = null;
		}
		
		private string strMd5 = string.Empty;
		
		/// <summary>
		/// Builds the request URL from the current user's fields, always asking for page 1, and
		/// sends the last parsed strMd5. strType goes in as iNewsType, which parseJson later splits
		/// on underscores.
		/// </summary>
		private string strGetUrl( string strType )
		{
			string url = "http://apps.game.example/DataPullBin/?iTaskId=1&sServiceType="+CUserData.user.sServiceType;
			url += "&acctype="+CUserData.user.acctype;
			url += "&platid="+CUserData.user.platid;
			url += "&iNumPerPage="+CUserData.user.iNumPerPage;
			url += "&iPage=1&sVer=1.0&sMd5="+strMd5;
			url += "&iNewsType=" + strType;
			url += "&sRtnType=JSON&iUin=&sOpenId="+CUserData.user.strOpenId;
			url += "&sPartition="+CUserData.user.sPartition;
			return ( url );
		}
		private bool isReadCacheFile = false;
		
		/// <summary>
		/// Loads news.dat, joins its lines without separators and parses them into lstCacheData,
		/// which GetOneNews falls back on; strMd5 is updated as well.
		/// </summary>
		public void getGGCacheFile()
		{
			string strCacheFile = "news.dat";
			string strContent = string.Empty;
			ArrayList lstLines = FileUtils.LoadFile( strCacheFile );
			if ( lstLines != null && lstLines.Count > 0 )
			{
				for( int i = 0; i < lstLines.Count; i++ )
				{
					strContent += lstLines[i].ToString();
				}
			}
			lstLines = null;
			if( strContent != string.Empty )
			{
				parseJson( strContent, ref lstCacheData );
			}
			else
			{
				Logger.d( "cache is empty" );
			}
			isReadCacheFile = true;
		}
		
		/// <summary>
		/// Parses the cache only for its strMd5 side effect and discards the entries, so the next
		/// request sends the cached checksum.
		/// </summary>
		public void getGGCacheFileMd5()
		{
			string strCacheFile = "news.dat";
			string strContent = string.Empty;
			ArrayList lstLines = FileUtils.LoadFile( strCacheFile );
			if ( lstLines != null && lstLines.Count > 0 )
			{
				for( int i = 0; i < lstLines.Count; i++ )
				{
					strContent += lstLines[i].ToString();
				}
			}
			lstLines = null;
			if( strContent != string.Empty )
			{
				ArrayList lstData = new ArrayList();
				parseJson( strContent, ref lstData );
				lstData = null;
			}
			else
			{
			}
			isReadCacheFile = true;
		}
		
		///获取新闻，广告等数据
		public bool getNetNewsInfo( string platid, string acctype, string sServiceType )
		{
			// The cache checksum is read once, before the first URL is built, so strGetUrl can
			// include it.
			if( !isReadCacheFile )
			{
				getGGCacheFileMd5();
			}
			int[] arrType = {
								NewsConfiger.TYPE_GG,
								NewsConfiger.TYPE_ACT,
								NewsConfiger.TYPE_PIC
							};
			string strUrl = strGetUrl( NewsConfiger.getNewsTypeId( platid, acctype, sServiceType, arrType ) );
			// Returns true as soon as the coroutine starts; the result arrives later through
			// isFinish, isUpdate and lstNews.
			StartCoroutine( GetUrlData_Socket2( strUrl, "news.dat" ) );
			return ( true );
		}
		
		///获取评论数据
		public bool getPlInfo( string platid, string acctype, string sServiceType )
		{
			int[] arrType = {
								NewsConfiger.TYPE_PL,
							};
			string strUrl = strGetUrl( NewsConfiger.getNewsTypeId( platid, acctype, sServiceType, arrType ) );
			StartCoroutine( GetUrlData_Socket2( strUrl, string.Empty ) );
			return ( true );
		}
		
		///关闭连接
		public void closeSocket()
		{
			try
			{
				// Shutdown is attempted only on a connected socket, but the field is always
				// cleared.
				if( clientSocket != null && clientSocket.Connected )
				{
					clientSocket.Shutdown( SocketShutdown.Both );
					clientSocket.Close();
				}
				clientSocket = null;
			}
			catch( Exception ex )
			{
				Logger.d( "close fail:" + ex.Message );
			}
			
		}
		
		/// <summary>
		/// Stops every coroutine this component started, including a fetch in progress.
		/// </summary>
		public void BreakCoroutine()
		{
			StopAllCoroutines();
		}
		
		private Socket clientSocket = null;
	}
	
}
