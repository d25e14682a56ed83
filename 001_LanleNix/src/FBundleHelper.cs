/*
 * Loads Unity asset bundles from the download directory, and loads each bundle's listed
 * dependencies before the bundle itself. Init reads a dependency map from BundleDepends.json. Load
 * and LoadAsync walk that map and load dependencies through a reference-counted cache, then load
 * the requested bundle directly. UnLoadAll releases the cached bundles except font bundles. Init
 * has to run first; otherwise the map stays empty and no dependencies are loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.IO;

public class FBundleHelper
{
    /// <summary>
    /// Cache entry for a dependency bundle; refCount counts how many Load or LoadAsync calls have
    /// asked for it.
    /// </summary>
    class Item
    {
        public string bundleName { get; set; }
        public AssetBundle bundle { get; set; }
        public int refCount { get; set; }
    }
    Dictionary<string, BundleDependInfo> bundleDepends = new Dictionary<string, BundleDependInfo>();
    Dictionary<string, Item> loadedBundles = new Dictionary<string, Item>();
    /// <summary>
    /// Creates the download directory if it is absent, so later file access there does not fail on
    /// a missing folder. When the dependency file exists, its contents replace the whole map.
    /// </summary>
    public void Init()
    {
        if (!Directory.Exists(FGlobalConfig.DownloadDir()))
        {
            Directory.CreateDirectory(FGlobalConfig.DownloadDir());
        }
        string dependFile = FGlobalConfig.DownloadDir() + "/BundleDepends.json";
        if (File.Exists(dependFile))
        {
            string content = File.ReadAllText(dependFile);
            bundleDepends = JsonMapper.ToObject<Dictionary<string, BundleDependInfo>>(content);
        }
    }
    /// <summary>
    /// Dependencies go through the cache. The requested bundle is loaded directly by LoadBundle and
    /// is not added to loadedBundles.
    /// </summary>
    public AssetBundle Load(string bundleName)
    {
        BundleDependInfo depends;
        if (bundleDepends.TryGetValue(bundleName, out depends))
        {
            for (int i = 0; i < depends.dependBundles.Count; i++)
            {
                LoadDependBundle(depends.dependBundles[i]);
            }
        }
        return LoadBundle(bundleName);
    }

    /// <summary>
    /// A cached entry with a live bundle only gains a reference. An entry whose bundle is null is
    /// replaced: the bundle is loaded again and the count restarts at 1. A failed load is also
    /// cached, with a null bundle.
    /// </summary>
    AssetBundle LoadDependBundle(string bundleName)
    {
        Item loadedItem;
        if (loadedBundles.TryGetValue(bundleName, out loadedItem))
        {
            if (loadedItem.bundle != null)
            {
                loadedItem.refCount++;
                return loadedItem.bundle;
            }
        }
        AssetBundle bundle = LoadBundle(bundleName); 
        loadedItem = new Item();
        loadedItem.bundleName = bundleName;
        loadedItem.bundle = bundle;
        loadedItem.refCount = 1;
        loadedBundles[bundleName] = loadedItem;
        return bundle;
    }

    AssetBundle LoadBundle(string bundleName)
    {
        // Example: bundle name "ui/main" gives DownloadDir() + "/ui/main.unity3d".
        string filePath = FGlobalConfig.DownloadDir() + "/" + bundleName + ".unity3d";
        AssetBundle bundle = AssetBundle.CreateFromFile(filePath);
        if (bundle == null)
        {
            FDebug.LogError("ResourceMgr, LoadBundle: " + filePath + " not exists!");
            return null;
        }
        return bundle;
    }

    public WWW LoadAsync(string bundleName)
    {
        BundleDependInfo depends;
        if (bundleDepends.TryGetValue(bundleName, out depends))
        {
            for (int i = 0; i < depends.dependBundles.Count; i++)
            {
                LoadDependBundle(depends.dependBundles[i]);
            }
        }
        return LoadBundleAsync(bundleName);
    }
    WWW LoadBundleAsync(string bundleName)
    {
        string filePath = FGlobalConfig.DownloadDir() + "/" + bundleName + ".unity3d";
        // The value of LocalVersion.ToABC(), cast to int, is used as the cache version, so a copy
        // cached under a different version number is not reused.
        return WWW.LoadFromCacheOrDownload("file:///" + filePath, (int)FVersionManager.Instance.LocalVersion.ToABC());
    }
    public void UnLoadAll()
    {
		FFileLogger.Log("FBundleHelper::UnAllBundle ===============================");	
		
        // Values are copied to an array first, because removing entries from the dictionary while
        // enumerating it would throw.
        Item[] items = new Item[loadedBundles.Count];
        loadedBundles.Values.CopyTo(items, 0);
        foreach (Item item in items)
        {
			if(item.bundleName.Contains(".ttf") ||item.bundleName.Contains(".TTF"))	// 不卸载字体
				continue;
			
            // Unload(false) frees the bundle but keeps assets already loaded from it in use.
            if (item.bundle != null)		
            {
                item.bundle.Unload(false);
                item.bundle = null;
            }
            loadedBundles.Remove(item.bundleName);
        }
    }
    /// <summary>
    /// Drops one reference. When the count falls to zero or below, the bundle is unloaded and its
    /// entry is removed.
    /// </summary>
    void UnLoadBundle(string bundleName)
    {
        Item loadedItem;
        if (loadedBundles.TryGetValue(bundleName, out loadedItem))
        {
            loadedItem.refCount--;
            if (loadedItem.refCount <= 0)
            {
                loadedItem.bundle.Unload(false);
                loadedItem.bundle = null;
                loadedBundles.Remove(bundleName);
            }
        }

    }


}
