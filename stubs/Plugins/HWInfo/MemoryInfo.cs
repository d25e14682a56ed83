// Stands in for the Java plug-in class com.DefaultCompany.HWInfo.MemoryInfo: sizes in bytes of this machine's
// storage; the internal storage and the SD card are both the drive that holds the game's data.
using System.IO;
using UnityEngine;

namespace com.DefaultCompany.HWInfo
{
    public class MemoryInfo
    {
        static DriveInfo DataDrive()
        {
            return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(Application.persistentDataPath)));
        }

        public long getRomTotleMemSize()
        {
            return DataDrive().TotalSize;
        }

        public long getRomAvailableMemSize()
        {
            return DataDrive().AvailableFreeSpace;
        }

        public bool isSDMounted()
        {
            return DataDrive().IsReady;
        }

        public long getSDTotleMemSize()
        {
            return DataDrive().TotalSize;
        }
    }
}
