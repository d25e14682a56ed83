/*
 * Carries a reply made of a 32-bit iEno, a count iNum and then iNum CSBetSoloDetailItem records,
 * each packed as two 32-bit fields. The byte[] overloads validate and wrap the buffer, then hand
 * off to the stream overloads, which process iEno, iNum and then the items in order with one
 * clamped cutVer. pack accepts iNum from 0 to 4 only if astDetailList holds at least that many
 * entries. unpack applies the same 0..4 range and rebuilds astDetailList to exactly iNum items.
 */
using tsf4g_tdr_csharp;
namespace protocol{
public class CSBetSoloDetailRsp : tsf4g_csharp_interface ,  tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public int    iEno; 
	public int    iNum;
	/// <summary>
	/// Entries past iNum are never packed.
	/// </summary>
	public CSBetSoloDetailItem[] astDetailList;
    public static readonly uint    BASEVERSION = 1;
    public static readonly uint    CURRVERSION = 1;

    public CSBetSoloDetailRsp ()
    {
		// Starts with four default items, the largest count pack will accept.
		astDetailList = new CSBetSoloDetailItem[4];
		for(int i=0;i<4;++i)
		{
		astDetailList[i] = new CSBetSoloDetailItem();
		}
    }

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;


        return _error;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // size limits how much of buffer is used and must not exceed its length; a null or empty
        // buffer is rejected too.
        if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType _error = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == _error)
        {
            // Both outputs are updated only after a successful pack.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return _error;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;


        // Any cutVer of 0 or above 1 becomes 1, and 1 stays 1.
        if (cutVer == 0 || cutVer > CURRVERSION)
            cutVer = CURRVERSION;

        if (cutVer < BASEVERSION)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        _error = destBuf.writeInt32(iEno);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 

        _error = destBuf.writeInt32(iNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 

		// The count is checked only after it has been written, so on these errors destBuf already
		// holds iEno and iNum.
		if( 0 > iNum) 
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		if( 4 < iNum) 
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		// Example: an array of length 2 left by unpack, with iNum set to 3, returns this error
		// before any item is written.
		if( astDetailList.Length < iNum)
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

		for (int i = 0; i < iNum; ++i)
		{
		// Each item appends its two ints directly after the previous item, so an iNum of 3 adds
		// six ints after the header.
		_error = astDetailList[i].pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
           	 return _error;
		}


        return _error;
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType _error = this.unpack(ref srcBuf, cutVer);
        // usedSize reflects bytes consumed even on error.
        usedSize = srcBuf.getUsedSize();

        return _error;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

        if (cutVer == 0 || cutVer > CURRVERSION)
            cutVer = CURRVERSION;

        if (cutVer < BASEVERSION)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        _error = srcBuf.readInt32(ref iEno);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 

        _error = srcBuf.readInt32(ref iNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 

		if( 0 > iNum) 
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		if( 4 < iNum) 
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

		// Replaces the array with exactly iNum new items; a reply with iNum 0 leaves an empty
		// array.
		astDetailList = new CSBetSoloDetailItem[iNum];
		for(int i1=0;i1<iNum;++i1)
		{
		astDetailList[i1] = new CSBetSoloDetailItem();
		}
		for (int i = 0; i < iNum; ++i)
		{
		// On a failing item the loop returns at once, so later items stay at their defaults.
		_error = astDetailList[i].unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
           	 return _error;
		}


        return _error;
    }
}
}
