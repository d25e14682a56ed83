/*
 * Forwards log lines to the server as cloud-log messages, filtered per module. Init must run
 * first: it sets the enabled flag and reads a threshold for each module from a config string. Log
 * sends a message only when logging is enabled and the level's numeric value reaches its module's
 * threshold.
 */
using System;
using System.Text;

public class FCloudLogger
{
    private static bool enabled = false;
    private static int[] ModuleMask = new int[3];

    public static void Init(bool enable, string cfg)
    {
        enabled = enable;
        for (int i = 0; i < 3; i++)
        {
            // Every module starts at 9999, so a module the config does not name sends only levels
            // whose value is at least 9999.
            ModuleMask[i] = 9999;
        }

        if (!String.IsNullOrEmpty(cfg))
        {
            string[] strs_kv = cfg.Split(';');
            for(int array_index = 0; array_index < strs_kv.Length; array_index++)
            {
                string[] kv = strs_kv[array_index].Split(':');
                // Entries must have the form 'Module:number'. A trailing ';' yields an empty entry
                // that fails this check and is reported and skipped.
                if (kv.Length != 2)
                {
                    FDebug.LogError("FCloudLogger Init read cfg faield, invalid cfg format!");
                    continue;
                }
                try
                {
                    ELogModule module = (ELogModule)Enum.Parse(typeof(ELogModule), kv[0]);
                    // Enum.Parse also accepts numeric text, which can produce values with no named
                    // member; IsDefined rejects those.
                    if (!Enum.IsDefined(typeof(ELogModule), module))
                    {
                        FDebug.LogError("FCloudLogger Init read cfg faield, invalid Module name:" + kv[0]);
                        continue;
                    }

                    ModuleMask[(int)module] = int.Parse(kv[1]);
                }
                catch (ArgumentException)
                {
                    FDebug.LogError("FCloudLogger Init read cfg faield, invalid Module name:" + kv[0]);
                    continue;
                }
            }
        }
        else
        {
            FDebug.LogWarning("FCloudLogger Init cfg is null");
        }
    }

    public static void Log(string content, ELogModule module, ELogLevel level)
    {
        if(!enabled)
            return;

        if ((int)module >= ModuleMask.Length)
            return;

        if ((int)level >= ModuleMask[(int)module])
        {
            protocol.CSCloudLogReq msg = new protocol.CSCloudLogReq();
            msg.iLogLevel = (int)level;
            msg.szModule = Encoding.UTF8.GetBytes(module.ToString());
            msg.szContent = Encoding.UTF8.GetBytes(content);
            FNetMsgManager.Instance.SendMsgToServer((ushort)protocol.MsgID.MSGID_CLOUD_LOG_REQ, msg);
        }
    }
}
