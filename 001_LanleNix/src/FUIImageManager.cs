/*
 * Keeps a use count per UI image name in a lazily created singleton, searching one list linearly
 * on each call. An entry is added on its first use and dropped when its count returns to zero.
 */
using System;
using System.Collections;

public class FUIImageUsage
{
	public string imageName;
	public int    imageUseCount;
}

public class FUIImageManager
{
	private static FUIImageManager mInstance = null;
	public static FUIImageManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new FUIImageManager();
			}
			
			return mInstance;
		}
	}
	
	ArrayList beUsingAtlas = new ArrayList();
	
	public int UseImage(string imageName)
	{
		// An empty name is rejected with -1 and never counted.
		if (imageName == string.Empty)
		{
			return -1;
		}
		
		bool found = false;
		
		FUIImageUsage imageUsageInfo = null;
		for (int pos = 0; pos < beUsingAtlas.Count; pos++)
		{
			imageUsageInfo = beUsingAtlas[pos] as FUIImageUsage;
			if (String.Compare(imageName, imageUsageInfo.imageName) == 0)
			{
				found = true;
				break;
			}
		}
		
		// Example: two UseImage("x") calls return 1 then 2. Two UnuseImage("x") calls then return
		// 1 and 0, dropping the entry, and a third returns -1.
		if (found)
		{
			imageUsageInfo.imageUseCount++;

			return imageUsageInfo.imageUseCount;
		}
		else
		{
			FUIImageUsage newUsedImage = new FUIImageUsage();
			newUsedImage.imageName = imageName;
			newUsedImage.imageUseCount = 1;
			beUsingAtlas.Add(newUsedImage);

			return newUsedImage.imageUseCount;
		}
	}
	
	// 使用完图片后，需要通过这里去减少引用计数
	public int UnuseImage(string imageName)
	{
		if (imageName == string.Empty)
		{
			return -1;
		}
		
		bool found = false;
		
		FUIImageUsage imageUsageInfo = null;
		for (int pos = 0; pos < beUsingAtlas.Count; pos++)
		{
			imageUsageInfo = beUsingAtlas[pos] as FUIImageUsage;
			if (String.Compare(imageName, imageUsageInfo.imageName) == 0)
			{
				found = true;
				break;
			}
		}
		
		if (found)
		{
			imageUsageInfo.imageUseCount--;
			if (imageUsageInfo.imageUseCount == 0)
			{
				beUsingAtlas.Remove(imageUsageInfo);

				return 0;
			}
			return imageUsageInfo.imageUseCount;
		}
		else
		{
			return -1;
		}
	}
}
