/*
 * Static helpers used across the client: UTF-8 conversion for NUL-terminated TDR byte buffers,
 * scaling between Unity vectors and short-integer protocol vectors, second-based time conversion,
 * file size and MD5 checks, host and URL resolution to packed IPv4 values, and thin calls into the
 * current Android activity for memory, brightness and emulator queries. The methods keep no shared
 * state. The network helpers chain: ConverUrl and HostNameToIpAdd are both built on HostNameToIp.
 * Several platform queries return fixed values or do nothing.
 */
using System;
using System.Net;
using System.Text;
using protocol;
using UnityEngine;

public class Utility
{
    public Utility()
    {
    }

    public static void OutputDebugString(string message)
    {
    }

    /// <summary>
    /// 用于打印日志，在各个平台上都生效
    /// </summary>
    /// <param name="message"></param>
    public static void DebugOut(string message)
    {
        // OutputDebugString has an empty body, so DebugOut currently produces no output on any
        // platform.
        OutputDebugString(message);
    }


    //获取设备平台
    /// <summary>
    /// 当前设备平台类型
    /// </summary>
    /// <returns>platformtype_meta.xml</returns>
    public static int GetPlatform()
    {
        int nPlatformType = 0;
        nPlatformType = 3;
        return nPlatformType;
    }

    /// <summary>
    /// 将TDR类型的byte数组转换成string
    /// </summary>
    /// <param name="bytes"></param>
    /// <returns></returns>
    public static string TdrBytesToString(byte[] bytes)
    {
        // The whole buffer is decoded, and only the characters before the first NUL are kept. With
        // no NUL the full decoded text is returned, and an empty array gives an empty string.
        char[] charinfo = Encoding.UTF8.GetChars(bytes);
        int i;
        for (i = 0; i < charinfo.Length; i++)
        {
            if (charinfo[i] == '\0')
                break;
        }
        return new string(charinfo, 0, i);
    }

    /// <summary>
    /// 将string类型放进TDR-Byte
    /// </summary>
    public static void StringToTdrBytes(byte[] bytes, string str)
    {
        if (bytes == null || str == null)
            return;
        // The UTF-8 bytes are written from offset 0 with no terminating NUL, so bytes past the
        // encoded length keep their old values. Encoding.GetBytes throws when the buffer is too
        // small.
        Encoding.UTF8.GetBytes(str, 0, str.Length, bytes, 0);
    }

    /// <summary>
    /// 根据字符串计算视野上长度，中文两个字符，英文符号数字一个字符，用于GM语句判断
    /// </summary>
    /// <param name="str">字符串</param>
    public static int GetStringVisualLength(string str)
    {
        if (str == null)
            return 0;
        // Characters up to 255 count as one and all others as two, and counting stops at the first
        // NUL; "ab中" gives 1 + 1 + 2 = 4.
        Char[] chr = str.ToCharArray();
        int nCount = 0;
        foreach (char c in chr)
        {
            if (c == '\0')
            {
                break;
            }
            if (c <= 255)
                nCount++;
            else
                nCount += 2;
        }
        return nCount;
    }

    /// <summary>
    ///  Unity Color转字符串
    /// </summary>
    public static string ToHexColor(Color color)
    {
        // Alpha is ignored and each channel is truncated after scaling, so Color(1, 0.5, 0) gives
        // "#ff7f00".
        return string.Format("#{0}{1}{2}", ((int)(color.r * 255)).ToString("x2"), ((int)(color.g * 255)).ToString("x2"), ((int)(color.b * 255)).ToString("x2"));
    }

    /// <summary>
    /// 服务器时间转时间结构体
    /// </summary>
    public static DateTime ServerTimeToLocalTime(uint nTime)
    {
        // Server times are whole seconds counted from this base, and one second is 10,000,000
        // ticks, so nTime 60 is one minute after the base. Because nTime is uint, the product is
        // computed as long.
        DateTime time = new DateTime(1970, 1, 1, 8, 0, 0);
        long addTime = time.Ticks + nTime * 10000000;
        return new DateTime(addTime);
    }

    /// <summary>
    /// 时间结构体转服务器时间
    /// </summary>
    public static uint LocalTimeToServerTime(DateTime LocalTime)
    {
        DateTime time = new DateTime(1970, 1, 1, 8, 0, 0);
        // This is the inverse of ServerTimeToLocalTime. Sub-second ticks are dropped by the
        // integer division.
        return (uint)((LocalTime.Ticks - time.Ticks) / 10000000);
    }

    /// <summary>
    /// 获得文件大小，如果文件不存在返回0
    /// </summary>
    /// <param name="filePath"></param>
    public static long GetFileSize(string filePath)
    {
        // A missing file returns 0, the same as an empty file; the stream is opened only to read
        // its length.
        if (System.IO.File.Exists(filePath))
            using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open))
                return fs.Length;
        return 0;
    }

    public static void ChangeEntityShaderLod(GameObject entity, int lod)
    {
        // Level 0 maps to LOD 300, 1 to 200 and 2 to 100, and any other value falls back to 200.
        int nLod = 200;
        if (lod == 0) //最高
        {
            nLod = 300; //mobile/bumped specular
        }
        else if (lod == 1) //高
        {
            nLod = 200; //diffuse bump
        }
        else if (lod == 2) //低
        {
            nLod = 100; // diffuse
        }
        else
        {
            nLod = 200; //diffuse bump		
        }

        Renderer[] renderer = entity.GetComponentsInChildren<Renderer>();
        foreach (Renderer render in renderer)
        {
            // maximumLOD is set on the shared shader, so the limit reaches every material using
            // that shader, not only this entity.
            if (render.sharedMaterial && render.sharedMaterial.shader)
                render.sharedMaterial.shader.maximumLOD = nLod;
            else
                FDebug.Log("no material in entity");
        }
    }

    //协议转换
    public static CSVector3s ToProtoSpeed(Vector3 speed)
    {
        // Speeds use the same ×100 encoding and clamp as positions.
        return ToProtoPos(speed.x, speed.y, speed.z);
    }

    public static Vector3 ToNormalSpeed(CSVector3s speed)
    {
        return ToNormalPos(speed);
    }

    public static CSVector3s ToProtoPos(float x, float y, float z)
    {
         // x Limit
        if (x > 320 || x < -320
        // y Limit
            || y > 320 || y < -320
        // z Limit
            || z > 320 || z < -320)
        {
            // Clamping runs only when some axis leaves ±320, and it then bounds every axis to ±326
            // so that ×100 fits a short. For example, x = 400 becomes 326 and is sent as 32600,
            // while 323 passes unchanged.
            x = Mathf.Clamp(x, -326, 326);
            y = Mathf.Clamp(y, -326, 326);
            z = Mathf.Clamp(z, -326, 326);
        }
        // Two decimals are kept by truncating toward zero, so 1.239 is sent as 123 and -1.239 as
        // -123.
        return new CSVector3s()
        {
            x = (short)(x * 100),
            y = (short)(y * 100),
            z = (short)(z * 100),
        };
    }

    public static CSVector3s ToProtoPos(Vector3 position)
    {
        return ToProtoPos(position.x, position.y, position.z);
    }

    public static void ToProtoPos(CSVector3s protocalPos, Vector3 position)
    {

        // Unlike the float overload, this one applies no clamping before the ×100 cast.
        protocalPos.x = (short)(position.x * 100);
        protocalPos.y = (short)(position.y * 100); 
        protocalPos.z = (short)(position.z * 100);
    }

    public static void ToNormalPos(CSVector3s cspos, ref float x, ref float y, ref float z)
    {
        // This reverses the ×100 encoding, so 123 becomes 1.23.
        x = cspos.x * 0.01f;
        y = cspos.y * 0.01f;
        z = cspos.z * 0.01f;
    }

    public static Vector3 ToNormalPos(CSVector3s cspos)
    {
        return new Vector3(cspos.x * 0.01f, cspos.y * 0.01f, cspos.z * 0.01f);
    }

    public static Vector3 ToNormalVector(CSVector3f csVector)
    {
        // CSVector3f already carries floats, so the components are copied without scaling.
        return new Vector3(csVector.x, csVector.y, csVector.z);
    }

    public static CSVector3s ToProtoDir(float x, float y, float z)
    {
        // Components in −1..1 are scaled by 32000, so (1, 0, 0) is sent as (32000, 0, 0) and fits
        // a short.
        return new CSVector3s()
        {
            x = (short)(x * 32000),
            y = (short)(y * 32000),
            z = (short)(z * 32000),
        };
    }

    public static CSVector3s ToProtoDir(Vector3 dir)
    {
        return ToProtoDir(dir.x, dir.y, dir.z);
    }

    public static void ToProtoDir(CSVector3s protocalDir, Vector3 dir)
    {
        protocalDir.x = (short)(dir.x * 32000);
        protocalDir.y = (short)(dir.y * 32000);
        protocalDir.z = (short)(dir.z * 32000);
    }

    public static Vector3 ToNormalDir(CSVector3s csdir)
    {
        Vector3 dir;
        dir.x = csdir.x / 32000.0f;
        dir.y = csdir.y / 32000.0f;
        dir.z = csdir.z / 32000.0f;
        // Normalizing removes the scale's rounding error. An all-zero input stays zero, because
        // Unity's normalized returns the zero vector for tiny lengths.
        return dir.normalized;
    }

    public static string TdrToString(tsf4g_csharp_interface package)
    {
        // Returns an empty string for any package; the msgId overload below does the same.
        return string.Empty;
    }

    public static string TdrToString(ushort msgId, CSMsgBody package)
    {
        return string.Empty;
    }

    public static string GetStackTrace()
    {
        System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
        return st.ToString();
    }

    static public string SpawnMD5(string path)
    {
        string ret = null;
        try
        {
            //文件 IO 流
            System.IO.FileStream file = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

            //MD5 值计算对象。
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

            //计算文件的哈希值
            byte[] retVal = md5.ComputeHash(file);
            file.Close();            

            // BitConverter yields dash-separated uppercase hex, and removing the dashes and
            // lowering the case gives a 32-character lowercase digest.
            ret = System.BitConverter.ToString(retVal);
            ret = ret.Replace("-", string.Empty);
            ret = ret.ToLower();
        }
        catch (Exception e)
        {
            // Any failure, such as a missing or locked file, is logged and makes the method return
            // null.
            Debug.LogError(e.Message);
        }
        return ret;
    }

    public static ulong DateTimeToTDRDatetime(DateTime dateTime)
    {

        // The calendar fields are copied into a TdrDateTime, and its toDateTime packs them into
        // the returned ulong. Milliseconds are not carried over.
        tsf4g_tdr_csharp.TdrDateTime tdrDateTime = new tsf4g_tdr_csharp.TdrDateTime();
        ulong makeCreateTime;
        tdrDateTime.tdrDate.nYear = (short)dateTime.Year;
        tdrDateTime.tdrDate.bMon = (byte)dateTime.Month;
        tdrDateTime.tdrDate.bDay = (byte)dateTime.Day;
        tdrDateTime.tdrTime.nHour = (short)dateTime.Hour;
        tdrDateTime.tdrTime.bMin = (byte)dateTime.Minute;
        tdrDateTime.tdrTime.bSec = (byte)dateTime.Second;
        tdrDateTime.toDateTime(out makeCreateTime);
        return makeCreateTime;
    }

    /// <summary>
    /// 获得ip数值
    /// </summary>
    public static uint GetClientIP()
    {
        try
        {
            string hostname = System.Net.Dns.GetHostName();
            System.Net.IPAddress[] ipaddress = System.Net.Dns.GetHostAddresses(hostname);
            uint ipValue = 0;
            foreach (System.Net.IPAddress ip in ipaddress)
            {
                byte[] values = ip.GetAddressBytes();

                // Byte i is shifted by 8·i, so bytes [a, b, c, d] pack as a + (b<<8) + (c<<16) +
                // (d<<24), with the first byte lowest. Because the shift is masked to 0–31, the
                // later bytes of a 16-byte address fall on the same positions and are added in.
                for (int i = 0; i < values.Length; i++)
                {
                    uint tempValue = values[i];
                    ipValue += tempValue << ((i * 8) & 31);
                }
                FFileLogger.LogWarning("GetIP: ip =" + ip + ",ipValue=" + ipValue);
                // ipValue is not reset between addresses, and the loop ends at the first point
                // where the running total is non-zero.
                if (ipValue > 0)
                    break;
            }
            return ipValue;
        }
        catch (System.Exception ex)
        {
            FFileLogger.LogError("GetClientIP Exception: " + ex.Message);
            // A lookup failure returns 0, the same value as having no usable address.
            return 0;
        }
    }

    public static void GotoAppStore(string url)
    {
        FFileLogger.Log("GotoAppStore: " + url);
    }

    public static ulong GetAvailableMemory()
    {
        return 0;
    }

    public static ulong GetUsedMemory()
    {
        AndroidJavaObject jo = FAndroidUtil.GetCurrentActivity();
        // The activity's integer result is multiplied by 1024 before it is returned.
        int ret = jo.Call<int>("getProcessMemInfo");
        return (ulong)(ret * 1024);
    }

    public static string GetCountry()
    {
        return "unknown";
    }

    public static void StartProductRequest()
    {

    }

    public static string GetStoreCountry()
    {
        return "unknown";
    }

    //设置屏幕亮度
    public static void SetBrightness(float val)
    {
        FFileLogger.Log("Utility SetBrightness: " + val);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = FAndroidUtil.GetCurrentActivity();
        // No call is made when there is no current activity.
        if (jo != null)
        {
            jo.Call("SetBrightness", val);
        }
    }

    //获得屏幕亮度
    public static float GetBrightness()
    {
        AndroidJavaObject jo = FAndroidUtil.GetCurrentActivity();
        if (jo != null)
        {
            return jo.Call<float>("GetBrightness");
        }
        return 0;
    }

    public static uint HostNameToIp(string hostName)
    {
        try
        {
            // 先尝试解释为IP地址
            IPAddress localIP;
            // Literal addresses are parsed directly, so they skip the DNS lookup.
            if (IPAddress.TryParse(hostName, out localIP))
            {
                // BitConverter uses machine byte order, so on little-endian devices the first
                // address byte lands in the lowest bits. Only the first four bytes are read.
                return BitConverter.ToUInt32(localIP.GetAddressBytes(), 0);
            }

            // 解释为域名，取第一个IP
            IPAddress[] localIPs = Dns.GetHostAddresses(hostName);
            if (localIPs != null && localIPs.Length > 0)
            {
                return BitConverter.ToUInt32(localIPs[0].GetAddressBytes(), 0);
            }
        }
        catch (System.Exception ex)
        {
            FFileLogger.LogError("HostNameToIp Exception: " + ex.Message);
        }

        // 0 signals failure, and it cannot be told apart from a literal all-zero address.
        return 0;
    }

    public static IPAddress HostNameToIpAdd(string hostName)
    {
        uint ip = HostNameToIp(hostName);
        if (ip == 0)
            return null;
        // IPAddress(long) reads the value in the same byte layout HostNameToIp produced, so the
        // address bytes round-trip.
        return new IPAddress(ip);
    }

    public static string SimplifyUrl(string url)
    {
        try
        {
            // host://IP:PORT
            string hostIp = url;
            if (hostIp.StartsWith("tcp://", StringComparison.Ordinal))
            {
                hostIp = url.Substring("tcp://".Length);
            }

            int indexPort = hostIp.IndexOf(':');
            if (indexPort > 0 && indexPort < hostIp.Length)
            {
                hostIp = hostIp.Substring(0, indexPort);
            }

            return hostIp;
        }
        catch (Exception e)
        {
            FDebug.Log("ex=" + e);
            return url;
        }
    }

    public static string ConverUrl(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            FFileLogger.LogError("ParseUrl Try Parse: " + url);
            return null;
        }

        // host://IP:PORT
        string hostIp = url;
        if (hostIp.StartsWith("tcp://", StringComparison.Ordinal))
        {
            hostIp = url.Substring("tcp://".Length);
        }

        // Exactly one colon is required after the prefix, so text without a port, or with extra
        // colons such as an IPv6 literal, returns null.
        string[] twoPart = hostIp.Split(':');
        if (twoPart == null || twoPart.Length != 2)
        {
            FFileLogger.LogError("ParseUrl invalid twoPart: " + url);
            return null;
        }

        uint tempAdd = HostNameToIp(twoPart[0]);
        if (tempAdd == 0)
            return null;

        twoPart[0] = new IPAddress(BitConverter.GetBytes(tempAdd)).ToString();
        return "tcp://" + twoPart[0] + ":" + twoPart[1];
    }

    public static bool IsInWifi()
    {
        // Both checks read Unity's single reachability flag, so at most one of IsInWifi and
        // IsInMobileNet is true, and both are false when offline.
        return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
    }
    public static bool IsInMobileNet()
    {
        return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
    }

    public static int ReadInt32(System.IO.BinaryReader reader)
    {
        int intret = 0;
        // Four bytes are read in machine byte order. If fewer remain, ReadBytes returns a shorter
        // array and ToInt32 throws.
        byte[] bytes = reader.ReadBytes(4);
        intret = BitConverter.ToInt32(bytes, 0);
        return intret;
    }

    public static bool IsSameVector3(Vector3 curVelocity, Vector3 lastVelocity, float delta)
    {
        if (Mathf.Abs(curVelocity.x - lastVelocity.x) > delta)
            return false;
        if (Mathf.Abs(curVelocity.y - lastVelocity.y) > delta)
            return false;
        if (Mathf.Abs(curVelocity.z - lastVelocity.z) > delta)
            return false;
        // The distance check is stricter than the per-axis checks. With delta 1, a difference of
        // (0.8, 0.8, 0) passes each axis, but its length of about 1.13 fails.
        if (Vector3.Distance(curVelocity, lastVelocity) > delta)
            return false;
        return true;
    }


    //尝试删除path目录下除去exceptFile文件以外的所有匹配文件
    public static void TryDeleteFileExcept(string path, string pattern, string exceptFile)
    {
        try
        {
            string[] fileNames = System.IO.Directory.GetFiles(path, pattern);
            if (fileNames != null && fileNames.Length > 0)
            {
                for (int i = 0; i < fileNames.Length; i++)
                {
                    // The comparison is an exact, case-sensitive match on the file name without
                    // its directory.
                    if (System.IO.Path.GetFileName(fileNames[i]) != exceptFile)
                    {
                        System.IO.File.Delete(fileNames[i]);
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            // An exception ends the loop, so the files after the failing one are left in place.
            FFileLogger.LogError("TryDeleteFileExcept try delete files exception:" + e.Message);
        }
    }

    //校验是否有存在文件，并且md5值相等
    public static bool CheckHasFile(string path, string MD5)
    {
        if (System.IO.File.Exists(path))
        {
            string fileMd5 = Utility.SpawnMD5(path);
            if (fileMd5 != null && MD5 != null)
            {
                // Both digests are lowered, so the expected MD5 may be given in either case. A
                // missing file or a failed hash returns false.
                if (fileMd5.ToLower() == MD5.ToLower())
                {
                    return true;
                }
            }
        }
        return false;
    }

    //是否iPad屏幕
    public static bool IsIpadScreen()
    {
        //适配比率，iphone为480/320=1.5, ipad为768/1024=0.75
        float ratio = 1.0f * Screen.height / Screen.width;
        // A height/width ratio above 0.623 counts as a tablet. A 1024×768 landscape screen gives
        // 0.75 and true, 1136×640 gives about 0.563 and false, and any screen taller than it is
        // wide returns true.
        if (ratio > 0.623f)
        {
            return true;
        }
        return false;
    }

    public static bool IsSimulatorRuntime()
    {
        AndroidJavaObject jo = FAndroidUtil.GetCurrentActivity();
        return jo.Call<bool>("IsSimulatorRuntime");
    }

    private bool CheckRomSpace(int needSpace)
    {
        int nSdSpace = HWInfo.GetFreeSDSize();
        // Returns false only when the SD card is mounted and its free size is below needSpace;
        // with no card mounted the check passes.
        if (HWInfo.IsSDMounted() && nSdSpace < needSpace)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 获取当前安卓设备有没有开启低能耗模式，其他平台直接返回false
    /// </summary>
    public static bool IsLowPowerModeEnabled()
    {
        return false;
    }

    //快速求向量哈希-向量截取小数点后两位数值，seek for fast
    public static uint GetHashCode(ref Vector3 v)
    {
        // The absolute components are summed, scaled by 100 and truncated, so (1.234, -2, 0.5)
        // gives 373. Sign flips and swapped axes collide: (1, 0, 0) and (0, -1, 0) both give 100.
        return (uint)((Mathf.Abs(v.x) + Mathf.Abs(v.y) + Mathf.Abs(v.z)) * 100);
    }

}
