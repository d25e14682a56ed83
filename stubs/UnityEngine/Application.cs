// Stands in for the Unity engine: UnityEngine.Application on a desktop player (paths under the host's
// folder, levels that only clear the scene and send OnLevelWasLoaded, Quit ending the player loop).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback s_LogHandler;
        [ThreadStatic] static bool s_InLogHandler;

        internal static bool s_QuitRequested;
        internal static bool s_HasQuit;

        // Level 0 is the scene the player started in; other names get the next numbers as they are loaded.
        static readonly List<string> s_LevelNames = new List<string> { string.Empty };
        static bool s_LoadPending;
        static int s_PendingLevel;
        static AsyncOperation s_PendingOperation;

        public static int targetFrameRate { get; set; }
        public static bool runInBackground { get; set; }
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// A fixed string, whatever runtime actually runs this player.
        /// </summary>
        public static string unityVersion { get { return "4.7.2f1"; } }
        /// <summary>
        /// Always a local network connection, where Unity reports the device's actual reachability,
        /// NotReachable included.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        static string Folder(string path)
        {
            Directory.CreateDirectory(path);
            return path.Replace('\\', '/');
        }

        static string BaseFolder { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static string dataPath { get { return Folder(BaseFolder); } }
        public static string streamingAssetsPath { get { return Folder(Path.Combine(BaseFolder, "StreamingAssets")); } }
        public static string persistentDataPath { get { return Folder(Path.Combine(BaseFolder, "PersistentData")); } }
        public static string temporaryCachePath { get { return Folder(Path.Combine(BaseFolder, "TemporaryCache")); } }

        // ---- log ----

        public static void RegisterLogCallback(LogCallback handler) { s_LogHandler = handler; }

        internal static void Report(string condition, string stackTrace, LogType type)
        {
            string prefix = type == LogType.Log ? string.Empty : "[" + type + "] ";
            Console.WriteLine(prefix + condition);
            if (type == LogType.Exception && stackTrace.Length > 0) Console.WriteLine(stackTrace);
            LogCallback handler = s_LogHandler;
            if (handler == null || s_InLogHandler) return;
            s_InLogHandler = true;
            try
            {
                handler(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.WriteLine("[Exception] " + e);
            }
            finally
            {
                s_InLogHandler = false;
            }
        }

        // ---- outside the player ----

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        // There is no screen to capture.
        public static void CaptureScreenshot(string filename) { }

        public static void Quit() { s_QuitRequested = true; }

        internal static void FinishQuit()
        {
            if (s_HasQuit) return;
            s_HasQuit = true;
            foreach (MonoBehaviour mb in PlayerLoop.LiveBehaviours())
            {
                if (mb.gameObject.activeInHierarchy) Messages.Call(mb, "OnApplicationQuit");
            }
        }

        // ---- levels: the scene is cleared (what DontDestroyOnLoad kept stays), nothing is loaded ----

        public static bool isLoadingLevel { get { return s_LoadPending; } }

        /// <summary>
        /// Any name is accepted and numbered on first use, where Unity refuses a level that is not
        /// in the build settings and logs an error.
        /// </summary>
        static int LevelIndex(string name)
        {
            int index = s_LevelNames.IndexOf(name);
            if (index < 0)
            {
                s_LevelNames.Add(name);
                index = s_LevelNames.Count - 1;
            }
            return index;
        }

        public static void LoadLevel(string name) { RequestLoad(LevelIndex(name), null); }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            AsyncOperation op = new AsyncOperation();
            RequestLoad(LevelIndex(levelName), op);
            return op;
        }

        static void RequestLoad(int index, AsyncOperation op)
        {
            if (s_PendingOperation != null) s_PendingOperation.Finish();
            s_LoadPending = true;
            s_PendingLevel = index;
            s_PendingOperation = op;
        }

        // At the end of a frame: destroys every root not kept, then tells the scripts left.
        internal static void ProcessPendingLevelLoad()
        {
            if (!s_LoadPending) return;
            if (s_PendingOperation != null && !s_PendingOperation.allowSceneActivation)
            {
                s_PendingOperation.m_Progress = 0.9f;
                return;
            }
            AsyncOperation op = s_PendingOperation;
            int level = s_PendingLevel;
            s_LoadPending = false;
            s_PendingOperation = null;
            foreach (GameObject go in GameObject.All.ToArray())
            {
                if (!go.m_Destroyed && go.transform.parent == null && !go.m_KeepOnLoad) go.DestroyNow();
            }
            Time.s_LevelLoadTime = Time.s_Time;
            if (op != null) op.Finish();
            foreach (MonoBehaviour mb in PlayerLoop.LiveBehaviours())
            {
                if (mb.gameObject.activeInHierarchy) Messages.Send(mb, "OnLevelWasLoaded", level);
            }
        }
    }
}
