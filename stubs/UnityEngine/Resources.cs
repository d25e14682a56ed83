// Stands in for the Unity engine: UnityEngine.Resources. Data the project ships lies in a "Resources"
// folder beside the host; a file of the asked path with any extension loads as a TextAsset. Prefabs,
// textures, sounds and the like are not shipped: those loads answer null, as for a missing asset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        static readonly Dictionary<string, TextAsset> s_Loaded = new Dictionary<string, TextAsset>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        static TextAsset LoadText(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = path.Replace('\\', '/').Trim('/');
            TextAsset asset;
            if (s_Loaded.TryGetValue(path, out asset) && asset != null) return asset;
            string full = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full);
            string file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            // A path that names the file together with its extension loads here too, where Unity
            // wants the path without an extension and gives null for one that has it.
            if (File.Exists(full))
            {
                asset = new TextAsset(file, File.ReadAllBytes(full));
                s_Loaded[path] = asset;
                return asset;
            }
            foreach (string candidate in Directory.GetFiles(dir, file + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(candidate) != file) continue;
                asset = new TextAsset(file, File.ReadAllBytes(candidate));
                s_Loaded[path] = asset;
                return asset;
            }
            return null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == null || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            return LoadText(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest request = new ResourceRequest();
            request.m_Asset = Load(path, type);
            // The request is done before it returns, where Unity's request may finish only on a
            // later frame.
            request.Finish();
            return request;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            TextAsset text = assetToUnload as TextAsset;
            if (text == null) return;
            foreach (KeyValuePair<string, TextAsset> pair in s_Loaded)
            {
                if (ReferenceEquals(pair.Value, text))
                {
                    s_Loaded.Remove(pair.Key);
                    break;
                }
            }
        }

        /// <summary>
        /// Nothing is unloaded here, and every text asset already loaded stays in the cache, where
        /// Unity frees the assets nothing refers to.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Finish();
            return op;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> found = GameObject.CollectObjects(type, true);
            found.AddRange(Object.LiveAssets(type));
            return found.ToArray();
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfTypeAll(typeof(T)), o => (T)o);
        }
    }
}
