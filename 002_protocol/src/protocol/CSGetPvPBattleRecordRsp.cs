/*
 * Encodes and decodes a response made of a 32-bit count followed by up to ten battle records. Each
 * record goes through PvpSingleBattleInfo's own pack or unpack with the same cutVer. Records sit
 * back to back with no length per record, so both sides must use the same cutVer. The constructor
 * provides ten blank records, so a new response can be packed with any count up to ten. unpack
 * replaces the array with one sized exactly to the decoded count.
 */
namespace protocol
{
public class CSGetPvPBattleRecordRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable

{
    public int iRecordCnt;
    public PvpSingleBattleInfo[] astRecordList;
    public CSGetPvPBattleRecordRsp()
    {
        astRecordList = new PvpSingleBattleInfo[10];
        for (int i = 0; i < 10; ++i)
        {
            astRecordList[i] = new PvpSingleBattleInfo();
        }
        
    }

	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// CURRVERSION is 505, and the clamped cutVer is passed unchanged to every record.
	/// </summary>
	public static readonly uint CURRVERSION = 505;

    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) <= 0 || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
        if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // The count goes into the stream first. The checks below then require a value from 0 to 10
        // that is no larger than the array currently holds.
        iRet = destBuf.writeInt32(iRecordCnt);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }
        if (0 > iRecordCnt)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }

        if (10 < iRecordCnt)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        // This check matters once unpack has shrunk the array. After unpacking 3 records Length is
        // 3, so packing with iRecordCnt 4 fails here.
        if (astRecordList.Length < iRecordCnt)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        // Only the first iRecordCnt entries are written; with a count of 2, entries 2 to 9 are
        // ignored.
        for (int i1 = 0; i1 < iRecordCnt; ++i1)
        {
            iRet = astRecordList[i1].pack(ref destBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }

        return iRet;
    }

    public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) <= 0 || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        // usedSize is reported whether or not decoding succeeded.
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        iRet = srcBuf.readInt32(ref iRecordCnt);
        if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }
        if (0 > iRecordCnt)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }

        if (10 < iRecordCnt)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        // The array is rebuilt with exactly iRecordCnt fresh records before any is filled. A
        // decoded count of 0 leaves an empty array, and no records from an earlier message on this
        // object remain.
        astRecordList = new PvpSingleBattleInfo[iRecordCnt];
        for (int i1_ = 0; i1_ < iRecordCnt; ++i1_)
        {
            astRecordList[i1_] = new PvpSingleBattleInfo();
        }
        for (int i1 = 0; i1 < iRecordCnt; ++i1)
        {
            // Records are read in order, and decoding stops at the first one that fails. Later
            // entries stay as fresh defaults.
            iRet = astRecordList[i1].unpack(ref srcBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }

        return iRet;
    }
}
}
