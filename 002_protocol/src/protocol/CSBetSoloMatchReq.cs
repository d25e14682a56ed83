/*
 * Carries a request made of a 32-bit iBetId, a count iPlayNum and then iPlayNum PlayListDetail
 * records, and converts it to and from a TDR stream. The byte[] overloads validate and wrap the
 * buffer and delegate to the stream overloads, which handle the fields in declaration order and
 * pass one clamped cutVer to each record. The count is limited to 0..10 in both directions. unpack
 * rebuilds astPlayList to exactly iPlayNum entries, so its length then follows the last received
 * count.
 */
using tsf4g_tdr_csharp;
namespace protocol{
public class CSBetSoloMatchReq : tsf4g_csharp_interface ,  tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public int    iBetId;
	/// <summary>
	/// Tells how many leading entries of astPlayList go on the wire; the rest are ignored.
	/// </summary>
	public int    iPlayNum;   
	public PlayListDetail[] astPlayList;
    public static readonly uint    BASEVERSION = 1;
    public static readonly uint    CURRVERSION = 1;

    public CSBetSoloMatchReq ()
    {
		// Preallocates ten records, the most pack accepts, so a caller only fills entries and sets
		// iPlayNum.
		astPlayList = new PlayListDetail[10];
		for(int i=0;i<10;++i)
		{
		astPlayList[i] = new PlayListDetail();
		}
    }

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;


        return _error;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // A null or empty buffer, or a size above the array length, returns an error without
        // packing.
        if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType _error = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == _error)
        {
            // Runs only on success, so a failed pack leaves buffer and usedSize as they were.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return _error;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;


        // With both version constants at 1, a cutVer of 0 or 5 becomes 1.
        if (cutVer == 0 || cutVer > CURRVERSION)
            cutVer = CURRVERSION;

        if (cutVer < BASEVERSION)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        _error = destBuf.writeInt32(iBetId);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 

        _error = destBuf.writeInt32(iPlayNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 

		// These checks follow the write of iPlayNum, so a rejected count leaves iBetId and
		// iPlayNum already in destBuf.
		if( 0 > iPlayNum) 
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		if( 10 < iPlayNum) 
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		// Needed because astPlayList may have been shrunk by unpack; for example, length 4 with
		// iPlayNum 6 fails here.
		if( astPlayList.Length < iPlayNum)
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

		for (int i = 0; i < iPlayNum; ++i)
		{
		// Records are appended back to back, in the same order unpack reads them.
		_error = astPlayList[i].pack(ref destBuf, cutVer);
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
        // usedSize is set whether or not the unpack succeeded.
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

        _error = srcBuf.readInt32(ref iBetId);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 

        _error = srcBuf.readInt32(ref iPlayNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 

		if( 0 > iPlayNum) 
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		if( 10 < iPlayNum) 
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

		// The new array holds exactly iPlayNum fresh records; a count of 0 yields an empty list.
		astPlayList = new PlayListDetail[iPlayNum];
		for(int i1=0;i1<iPlayNum;++i1)
		{
		astPlayList[i1] = new PlayListDetail();
		}
		for (int i = 0; i < iPlayNum; ++i)
		{
		// A failing record ends the loop, leaving the records after it at their defaults.
		_error = astPlayList[i].unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
           	 return _error;
		}


        return _error;
    }
}
}
