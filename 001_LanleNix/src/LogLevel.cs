/*
 * Log severity starts at Log 1; log modules run 0 to 2, with Count at 3.
 */
using System;

public enum ELogLevel
{
    Log = 1,
    Warning,
    Error,
    Exception,
}

public enum ELogModule
{
    Business,
    Unknown,
    NetLag,
    Count,
}
