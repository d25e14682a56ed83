/*
 * Holds five Int32 values decoded in a fixed order from a TdrReadBuf, either one the caller
 * already has or one built over a raw byte array. The byte-array load checks the array, wraps it,
 * calls the buffer-based load and then reports how far the reader got. The buffer-based load
 * normalizes the cut version and reads each field in declaration order, stopping at the first
 * error.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
public class ResBunkerHealth : tsf4g_csharp_interface
{
    public ResBunkerHealth ()
    {
    }
    /// <summary>
    /// Both versions are 1, so any cutVer that passes the normalization in load ends up as 1.
    /// </summary>
    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

        return terr;
    }

    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType terr = load(ref srcBuf, cutVer);
        // usedSize is written even when load failed, so on error it reports what the reader had
        // used before the failing read.
        usedSize = srcBuf.getUsedSize();
        return terr;
    }

    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
        srcBuf.disableEndian();
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        // A cutVer of 0 or above CURRVERSION falls back to CURRVERSION; for example 0 and 7 both
        // become 1.
        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if(BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        terr = srcBuf.readInt32(ref iBunkerLevel);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iPlayerBunkerHP);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iEnemyBunkerHP);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iBarrelHP);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iBarrelDemage);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        return terr;
    }

    /*
     * members
     */
    public Int32 /* 机枪堡垒等级*/	iBunkerLevel;	/* 14 */
	public Int32 /* 机枪堡垒我军体力*/	iPlayerBunkerHP;	/* 14 */
	public Int32 /* 机枪堡垒敌军体力*/	iEnemyBunkerHP;	/* 14 */
	public Int32 /* 油桶血量*/	iBarrelHP;	/* 14 */
	public Int32 /* 油桶爆炸伤害*/	iBarrelDemage;	/* 14 */


    }	/* ResBunkerHealth */
}
