// Stands in for the game's Android activity (the Unity player activity with the game's Java additions) on this
// machine: package and version from the AndroidManifest.xml shipped beside the player, storage and memory of
// this machine.
using System;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayerActivity
    {
        static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";

        string m_PackageName;
        string m_VersionName;
        int m_VersionCode;
        float m_Brightness = -1f;

        public void CSharpEnableInput()
        {
            Debug.Log("[UnityPlayerActivity] input enabled");
        }

        public string getPackageName()
        {
            ReadManifest();
            return m_PackageName;
        }

        /// <summary>
        /// The installed package's version as JSON.
        /// </summary>
        public string GetLocalUtilInfo()
        {
            ReadManifest();
            return "{\"VersionName\":\"" + m_VersionName + "\",\"VersionCode\":" + m_VersionCode + "}";
        }

        /// <summary>
        /// Free bytes on the storage that holds the game's data.
        /// </summary>
        public long GetFreeSDCardSize()
        {
            return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(Application.persistentDataPath))).AvailableFreeSpace;
        }

        /// <summary>
        /// Memory left for apps, in bytes.
        /// </summary>
        public long GetFreeMemory()
        {
            GCMemoryInfo info = GC.GetGCMemoryInfo();
            return Math.Max(0L, info.TotalAvailableMemoryBytes - info.MemoryLoadBytes);
        }

        /// <summary>
        /// This process's memory in use, in KiB.
        /// </summary>
        public int getProcessMemInfo()
        {
            return (int)(System.Diagnostics.Process.GetCurrentProcess().WorkingSet64 / 1024);
        }

        public bool IsSimulatorRuntime()
        {
            return false;
        }

        /// <summary>
        /// The window's brightness, 0 to 1; -1 while it follows the system setting.
        /// </summary>
        public void SetBrightness(float value)
        {
            m_Brightness = value;
        }

        public float GetBrightness()
        {
            return m_Brightness;
        }

        void ReadManifest()
        {
            if (m_PackageName != null) return;
            m_PackageName = string.Empty;
            m_VersionName = string.Empty;
            string path = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
            if (!File.Exists(path)) return;
            XElement manifest = XDocument.Load(path).Root;
            m_PackageName = (string)manifest.Attribute("package") ?? string.Empty;
            m_VersionName = (string)manifest.Attribute(Android + "versionName") ?? string.Empty;
            int.TryParse((string)manifest.Attribute(Android + "versionCode"), out m_VersionCode);
        }
    }
}
