/*
 * Decodes seven numbers from a TdrReadBuf: six Int32 values from iLootId to iMax, then dwChance as
 * a UInt32. The buffer-based load normalizes the cut version and reads them in that order,
 * returning at the first failed read. The byte-array load checks and wraps a raw array before
 * delegating, and reports the used size afterwards.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
public class ResLootEntry : tsf4g_csharp_interface
{
    public ResLootEntry ()
    {
    }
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
        usedSize = srcBuf.getUsedSize();
        return terr;
    }

    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
        srcBuf.disableEndian();
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if(BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        terr = srcBuf.readInt32(ref iLootId);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iLootMode);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iItemId);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iItemRevId);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // iMin and iMax are read as given; load does not check that iMin is at most iMax or that
        // either is non-negative.
        terr = srcBuf.readInt32(ref iMin);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iMax);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // dwChance is the only unsigned field and is read with readUInt32, so its value lies
        // between 0 and 4294967295.
        terr = srcBuf.readUInt32(ref dwChance);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        return terr;
    }

    /*
     * members
     */
    public Int32 /* 战利品id */	iLootId;	/* 14 */
	/// <summary>
	/// iLootMode is stored as a raw Int32; load does not restrict it to any set of values.
	/// </summary>
	public Int32 /* 战利品模式 0=单件 1=指定件数 2=随机件数 */	iLootMode;	/* 14 */
	public Int32 /* 物品ID */	iItemId;	/* 14 */
	public Int32 /* 物品RevID */	iItemRevId;	/* 14 */
	public Int32 /* 最小掉落数量 */	iMin;	/* 14 */
	public Int32 /* 最大掉落数量 */	iMax;	/* 14 */
	public UInt32 /* 几率 */	dwChance;	/* 14 */


    }	/* ResLootEntry */
}
