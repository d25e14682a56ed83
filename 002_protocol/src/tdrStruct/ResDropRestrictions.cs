/*
 * Decodes one Int32, one UInt32 and one Single from a TdrReadBuf, in that order, into iColor,
 * dwRestrictChance and fMinDropExpection. The byte-array load rejects a null or empty array or a
 * size past its end, then wraps the array and delegates to the buffer-based load.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
public class ResDropRestrictions : tsf4g_csharp_interface
{
    public ResDropRestrictions ()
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
        // cutVer is clamped to CURRVERSION when it is 0 or too high, for example 3 becomes 1,
        // before the BASEVERSION check.
        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if(BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        terr = srcBuf.readInt32(ref iColor);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // The second field is read unsigned, unlike its neighbours, so the data has to match these
        // three types in exactly this order.
        terr = srcBuf.readUInt32(ref dwRestrictChance);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fMinDropExpection);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        return terr;
    }

    /*
     * members
     */
    public Int32 /*物品颜色*/	iColor;	/* 14 */
	public UInt32 /*限制掉落几率*/	dwRestrictChance;	/* 14 */
	public Single /* 最低期望掉落值 小于该值将保证掉落 */	fMinDropExpection;	/* 11 */


    }	/* ResDropRestrictions */
}
