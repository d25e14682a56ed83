/*
 * Deletes cached picture files under the persistent path that start with the prefix plus "_" but
 * belong to no image URL in the given news list. It first builds the expected file name for each
 * item, then scans the directory tree and deletes every matching file that is not among those
 * names.
 */
using System;
using System.Collections;
using com.tencent.tplay.comm;
using com.tencent.tplay.data;
using System.IO;

namespace com.tencent.tplay.business
{
	class CleanOldPic
	{
		public CleanOldPic ()
		{
		
		}
		
		public static void doClean(string strPreFix, ArrayList aryList){
			// A blank or whitespace-only prefix returns early, and nothing is deleted.
			if(strPreFix.Trim().Equals(string.Empty))
				return;
			
			string path = FileUtils.GetPersistentFilePath();
			
			ArrayList keepKey = new ArrayList();
			CNewsData newsItem;
			for(int i=0; i<aryList.Count; i++){
				newsItem = aryList[i] as CNewsData;
				
				string imgUrl = newsItem.sImgUrl;
				if(imgUrl.Equals(string.Empty))
					continue;	
				
				// Builds the expected file name: with path "/p/", prefix "news" and a URL hash of
				// 123, it gives "/p/news_123".
				string partFileName = path + strPreFix + "_" + imgUrl.GetHashCode();
				keepKey.Add(partFileName);
			}
			
			string[] files = Directory.GetFiles(path, "*",SearchOption.AllDirectories);
			
			
			ArrayList allPicInPath = new ArrayList();
			for(int k=0; k<files.Length; k++){
				// A match at index 0 means the full path begins with path plus prefix plus "_";
				// subdirectories are searched too.
				if(files[k].IndexOf(path + strPreFix + "_") == 0)
					allPicInPath.Add(files[k]);
			}
			

			for(int m=0; m<allPicInPath.Count; m++){
				string strFile = allPicInPath[m] as string;
				Logger.d("strFile:" + strFile);
				
				bool bFound = false;
				
				for(int n=0; n<keepKey.Count; n++){
					
					// Files are kept only on an exact full-path match with an expected name.
					if(keepKey[n].Equals(strFile)){
						bFound = true;
						break;
					}
				}
				
				if(bFound==false){
					Logger.d("prepare to deal:" + strFile);
					FileUtils.DeleteFile(strFile);
				}
			}
			allPicInPath = null;
			keepKey = null;
			
			Logger.d("start to clean-----------------");
		}
		
	}
}
