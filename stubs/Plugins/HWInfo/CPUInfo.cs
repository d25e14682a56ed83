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
            if (File.Exists("/proc/cpuinfo"))
            {
                foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
                {
                    int colon = line.IndexOf(':');
                    if (colon < 0) continue;
                    string key = line.Substring(0, colon).Trim();
                    if (key == "model name" || key == "Hardware" || key == "Processor") return line.Substring(colon + 1).Trim();
                }
            }
            return UnityEngine.SystemInfo.processorType;
        }

        public int getNumCores()
        {
            return Environment.ProcessorCount;
        }

        public string getMaxCpuFreq()
        {
            return ReadFreq("cpuinfo_max_freq", "cpu MHz");
        }

        public string getCurCpuFreq()
        {
            return ReadFreq("scaling_cur_freq", "cpu MHz");
        }

        // The cpufreq file's value; where the machine has none, the clock /proc/cpuinfo reports (MHz) in kHz,
        // else "0".
        static string ReadFreq(string file, string cpuinfoKey)
        {
            if (File.Exists(CPU0 + file)) return File.ReadAllText(CPU0 + file).Trim();
            if (File.Exists("/proc/cpuinfo"))
            {
                foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
                {
                    int colon = line.IndexOf(':');
                    double mhz;
                    if (colon > 0 && line.Substring(0, colon).Trim() == cpuinfoKey
                        && double.TryParse(line.Substring(colon + 1).Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out mhz))
                    {
                        return ((long)(mhz * 1000)).ToString();
                    }
                }
            }
            return "0";
        }
    }
}
