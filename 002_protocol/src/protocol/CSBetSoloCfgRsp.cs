/*
 * Carries a reply made of a 32-bit iEno, a 32-bit count iNum and then iNum CSBetSoloCfgItem
 * records, and converts it to and from a TDR byte stream. The byte[] overloads check the buffer
 * arguments, wrap them in a TdrWriteBuf or TdrReadBuf, and hand off to the stream overloads. The
 * stream overloads write or read the fields in declaration order and pass the same clamped cutVer
 * to each item. The count must lie in 0..4 in both directions, and unpack replaces astCfgList with
 * an array of exactly iNum fresh items.
 */
using tsf4g_tdr_csharp;
namespace protocol{
public class CSBetSoloCfgRsp : tsf4g_csharp_interface ,  tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public int    iEno;
	public int    iNum;
	/// <summary>
	/// Only the first iNum entries are packed; any entries past iNum are left out of the stream.
	/// </summary>
	public CSBetSoloCfgItem[] astCfgList;
    public static readonly uint    BASEVERSION = 1;
    public static readonly uint    CURRVERSION = 1;

    public CSBetSoloCfgRsp ()
    {
		// Preallocates the maximum of four items, so a caller can fill entries and set iNum as
		// high as 4 without allocating anything.
		astCfgList = new CSBetSoloCfgItem[4];
		for(int i=0;i<4;++i)
		{
		astCfgList[i] = new CSBetSoloCfgItem();
		}
    }

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;


        return _error;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // size is how many bytes of buffer may be used; a null or empty array, or a size larger
        // than the array, is rejected before any wrapping.
        if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType _error = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == _error)
        {
            // buffer and usedSize change only on success; on any error both keep the caller's
            // values.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return _error;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;


        // With both version constants at 1, a cutVer of 0 or 7 becomes 1 here, and 1 stays 1.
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

		// These checks run after iEno and iNum have already been written, so a rejected count
		// still leaves those two ints in destBuf.
		if( 0 > iNum) 
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		if( 4 < iNum) 
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		// Catches a shorter array, for example one left by unpack with iNum 2 and then paired with
		// iNum raised to 3.
		if( astCfgList.Length < iNum)
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

		for (int i = 0; i < iNum; ++i)
		{
		_error = astCfgList[i].pack(ref destBuf, cutVer);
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
        // usedSize is set even when unpacking fails, so it shows how far reading got before the
        // error.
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

		// The array is sized to exactly iNum, so after unpacking iNum 0 the list is empty and a
		// later pack with a larger iNum fails the length check.
		astCfgList = new CSBetSoloCfgItem[iNum];
		for(int i1=0;i1<iNum;++i1)
		{
		astCfgList[i1] = new CSBetSoloCfgItem();
		}
		for (int i = 0; i < iNum; ++i)
		{
		// A failing item stops the loop, leaving earlier items filled and later ones as freshly
		// constructed defaults.
		_error = astCfgList[i].unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
           	 return _error;
		}


        return _error;
    }
}
}
