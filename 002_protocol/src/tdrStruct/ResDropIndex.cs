/*
 * Decodes an item id, a count and exactly three level ids from a TdrReadBuf, in that order. The
 * constructor sizes LevelIDs to three, and load reads into that array in place, replacing it only
 * if a caller swapped in a shorter one. The byte-array load validates the array, wraps it and
 * delegates, then reports how much the reader used.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
public class ResDropIndex : tsf4g_csharp_interface
{
    public ResDropIndex ()
    {

					LevelIDs = new Int32[3];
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

        terr = srcBuf.readInt32(ref iItemId);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iLevelNum);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // A caller-assigned array of, say, two elements is replaced by a new three-element one; a
        // longer array keeps its extra slots untouched. LevelIDs must not be null here, as the
        // constructor leaves it.
        if (LevelIDs.Length < 3)
        {
            LevelIDs = new Int32[3];
        }
        // The loop count is fixed at 3 and does not depend on iLevelNum.
        for (UInt32 i = 0; i < 3; i++ )
        {
        		terr = srcBuf.readInt32(ref LevelIDs[i]);
        		if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            			return terr;
	}

        return terr;
    }

    /*
     * members
     */
    public Int32 /* 物品ID */	iItemId;	/* 14 */
	public Int32 /* 关卡总数 */	iLevelNum;	/* 14 */
	public Int32[] /* 关卡id */	LevelIDs;	/* 0 */


    }	/* ResDropIndex */
}
