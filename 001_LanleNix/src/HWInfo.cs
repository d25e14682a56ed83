/*
 * Reads Android hardware and storage figures through Unity's Java bridge. Two Java helper objects,
 * one for CPU and one for memory, are created on first use and reused by later calls. CPU name,
 * core count and frequencies are cached in static fields after the first read, with null or zero
 * meaning not yet read. Storage and memory sizes are read fresh on each call and returned in
 * megabytes.
 */
using UnityEngine;
using System;

public class HWInfo
{
    private static string cpuName = null;
    private static uint cpuCoreNum = 0;
    private static int maxFre = 0;
    private static int curFre = 0;
    private static AndroidJavaObject joHWMemory = null;
    private static AndroidJavaObject joHWCPU = null;

    public static T CallHWCPUFunc<T>(string func)
    {
        // The Java class named here must be present in the Android build, or the constructor
        // throws.
        if (joHWCPU == null)
        {
            joHWCPU = new AndroidJavaObject("com.DefaultCompany.HWInfo.CPUInfo");
        }

        return joHWCPU.Call<T>(func);
    }

    public static T CallHWMemoryFunc<T>(string func)
    {
        if (joHWMemory == null)
        {
            joHWMemory = new AndroidJavaObject("com.DefaultCompany.HWInfo.MemoryInfo");
        }

        return joHWMemory.Call<T>(func);
    }

    public static int getSDKVersion()
    {
        return CallHWMemoryFunc<int>("getSDKVersion");
    }

    public static string getCpuName()
    {
        if (cpuName == null)
        {
            AndroidJavaObject jj = CallHWCPUFunc<AndroidJavaObject>("getCpuName");
            // The returned Java string is turned into a char array so that it can be built into a
            // C# string.
            char[] ch = jj.Call<char[]>("toCharArray");
            cpuName = new string(ch);
        }
        return cpuName == null ? string.Empty : cpuName;
    }

    public static uint getCpuCoreNumber()
    {
        // A reported count of zero is not cached, so the Java call runs again next time.
        if (cpuCoreNum == 0) {
            cpuCoreNum = (uint)CallHWCPUFunc<int>("getNumCores");
        }
        return cpuCoreNum;
    }

    public static int getCpuMaxFre()
    {
        if (maxFre == 0)
        {
            try {
                AndroidJavaObject jj = CallHWCPUFunc<AndroidJavaObject>("getMaxCpuFreq");
                char[] ch = jj.Call<char[]>("toCharArray");
                string str = new string(ch);
                maxFre = (int)(UInt64.Parse(str));
            } catch (Exception e) {
                Debug.LogError(e.Message);
                maxFre = 1008600000;
            }
        }
        return maxFre;
    }

    public static int getCpuCurFre()
    {
        // This has no try/catch, so a failed parse throws to the caller. Only the first reading is
        // kept.
        if (curFre == 0) {
            AndroidJavaObject jj = CallHWCPUFunc<AndroidJavaObject>("getCurCpuFreq");
            char[] ch = jj.Call<char[]>("toCharArray");
            string str = new string(ch);
            curFre = (int)(UInt64.Parse(str));
        }
        return curFre;
    }

    /**
     * 总内存
     */
    public static long GetTotalRomSize()
    {
        long res = CallHWMemoryFunc<long>("getRomTotleMemSize");
        // Dividing bytes by 1048576 gives megabytes, e.g. 68719476736 → 65536. The value is
        // narrowed to int before it is returned as long.
        return (int)(res / 1048576L);
    }

    /**
     * 可用内存
     */
    public static int GetFreeRomSize()
    {
        long res = CallHWMemoryFunc<long>("getRomAvailableMemSize");
        return (int)(res / 1048576L);
    }

    /**
     * SD卡是否可用
     */
    public static bool IsSDMounted()
    {
        return CallHWMemoryFunc<bool>("isSDMounted");
    }

    /**
     * SD卡总容量
     */
    public static int GetTotalSDSize()
    {
        long res = CallHWMemoryFunc<long>("getSDTotleMemSize");
        return (int)(res / 1048576L);
    }

    /**
     * SD卡剩余容量
     */
    public static int GetFreeSDSize()
    {
        // This is read from the current activity, not from the memory helper.
        AndroidJavaObject jo = FAndroidUtil.GetCurrentActivity();
        long res = jo.Call<long>("GetFreeSDCardSize");
        return (int)(res / 1048576L);
    }

    /* 添加电量监听 */
    public static void AddBatteryListener()
    {
        string str = SystemInfo.deviceModel;
        // Only device models containing "Xiaomi" register the listener; on all other models this
        // method does nothing.
        if (str.IndexOf("Xiaomi") != -1)
        {
            AndroidJavaObject unityPlayerClass = new AndroidJavaObject("com.DefaultCompany.HWInfo.Battery");
            unityPlayerClass.Call("Create", "_GameRoot", "10");
        }
    }

    /**
     * 获取应用可用内存大小
    */
    public static int GetFreeMemory()
    {
        AndroidJavaObject jo = FAndroidUtil.GetCurrentActivity();
        long res = jo.Call<long>("GetFreeMemory");
        return (int)(res / 1048576L);
    }
}
