/*
 * Holds a TGCP event count and bit-flag word, which FillWithPtr reads as 32-bit integers at native
 * offsets 0 and 4.
 */
using System;
using System.Runtime.InteropServices;
using tsf4g_tdr_csharp;

namespace Apollo
{
    public struct TGCPEvent
    {
        public uint event_num;  // 事件个数
        public uint events;     // 事件位标志

        public void FillWithPtr(ref IntPtr ptr)
        {
            event_num = (uint)Marshal.ReadInt32(ptr);
            events = (uint)Marshal.ReadInt32(ptr, 4);
        }
    }
}
