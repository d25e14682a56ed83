// Stands in for the Java plug-in class com.DefaultCompany.HWInfo.CPUInfo: this machine's processor, read as the
// plug-in reads it on Android (/proc/cpuinfo and the cpufreq files, frequencies in kHz as text, "0" when unknown).
using System;
using System.IO;

namespace com.DefaultCompany.HWInfo
{
    public class CPUInfo
    {
        const string CPU0 = "/sys/devices/system/cpu/cpu0/cpufreq/";

        public string getCpuName()
        {
            string name = CpuInfoValue("model name", "Hardware", "Processor");
            return name != null ? name : UnityEngine.SystemInfo.processorType;
        }

        public int getNumCores()
        {
            return Environment.ProcessorCount;
        }

        public string getMaxCpuFreq()
        {
            return ReadFreq("cpuinfo_max_freq");
        }

        public string getCurCpuFreq()
        {
            return ReadFreq("scaling_cur_freq");
        }

        // The cpufreq file's value; where the machine has none, the clock /proc/cpuinfo reports (MHz) in kHz,
        // else "0".
        static string ReadFreq(string file)
        {
            if (File.Exists(CPU0 + file)) return File.ReadAllText(CPU0 + file).Trim();
            double mhz;
            if (double.TryParse(CpuInfoValue("cpu MHz"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out mhz))
                return ((long)(mhz * 1000)).ToString();
            return "0";
        }

        // The value of the first /proc/cpuinfo line whose key is one of keys, or null.
        static string CpuInfoValue(params string[] keys)
        {
            if (!File.Exists("/proc/cpuinfo")) return null;
            foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && Array.IndexOf(keys, line.Substring(0, colon).Trim()) >= 0)
                    return line.Substring(colon + 1).Trim();
            }
            return null;
        }
    }
}
