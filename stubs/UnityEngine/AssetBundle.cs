// Stands in for the Unity engine: UnityEngine.AssetBundle. Bundles are built for a real player and none
// is shipped here: opening one finds nothing, as for a missing file.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        public static AssetBundle CreateFromFile(string path)
        {
            if (!File.Exists(path)) Debug.LogError("Couldn't open file " + path);
            else Debug.LogError("The AssetBundle '" + path + "' can't be loaded because it was not built for this player.");
            return null;
        }

        public Object Load(string name) { return null; }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            AssetBundleRequest request = new AssetBundleRequest();
            request.Finish();
            return request;
        }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get { return null; } }
    }
}
