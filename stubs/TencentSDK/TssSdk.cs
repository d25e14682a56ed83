// Stand-in for the TSS anti-cheat SDK (TssSdk): takes the game's calls and logs them; it gathers no anti-cheat data of its own.
using System;

public static class TssSdk
{
    public enum EENTRYID
    {
        ENTRY_ID_QZONE = 1,
        ENTRY_ID_MM = 2,
        ENTRY_ID_OTHERS = 3,
    }

    public enum EGAMESTATUS
    {
        GAME_STATUS_FRONTEND = 1,
        GAME_STATUS_BACKEND = 2,
    }

    /// <summary>
    /// One report block: anti_data_len bytes at anti_data.
    /// </summary>
    public struct AntiDataInfo
    {
        public ushort anti_data_len;
        public IntPtr anti_data;
    }

    public static void TssSdkInit(uint gameId)
    {
        UnityEngine.Debug.Log("[TssSdk] init, game id " + gameId);
    }

    public static void TssSdkSetUserInfoEx(EENTRYID entryId, string openId, string appId)
    {
        UnityEngine.Debug.Log("[TssSdk] user " + openId + " (" + entryId + ", app " + appId + ")");
    }

    public static void TssSdkSetGameStatus(EGAMESTATUS status)
    {
        UnityEngine.Debug.Log("[TssSdk] game status " + status);
    }

    /// <summary>
    /// Hands over the next report for the server, or IntPtr.Zero when there is none; the stand-in
    /// gathers nothing, so there never is one.
    /// </summary>
    public static IntPtr tss_get_report_data()
    {
        return IntPtr.Zero;
    }

    public static void tss_del_report_data(IntPtr report)
    {
    }

    /// <summary>
    /// Takes anti-cheat data the server sent back.
    /// </summary>
    public static void TssSdkRcvAntiData(byte[] data, ushort length)
    {
        UnityEngine.Debug.Log("[TssSdk] received " + length + " bytes of anti-cheat data");
    }

    public static bool Is64bit()
    {
        return IntPtr.Size == 8;
    }

    public static bool Is32bit()
    {
        return IntPtr.Size == 4;
    }
}
