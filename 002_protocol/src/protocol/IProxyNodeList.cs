/*
 * Serializes a list of up to two IProxyNodeState entries as a signed count byte followed by that
 * many entries, using the TDR read and write buffers. The byte-array overloads wrap the caller's
 * array and delegate to the buffer overloads. Those overloads call each entry's own pack or unpack
 * on the same buffer, so the entries follow the count with no gaps.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol {
public class IProxyNodeList:tsf4g_csharp_interface, IPackable, IUnpackable
{
    public SByte chNodeNum;
    /// <summary>
    /// Holds room for two entries by default, each pre-filled by the constructor. Unpack replaces
    /// the array with one sized to the decoded count, so its length can then be below 2.
    /// </summary>
    public IProxyNodeState[] astNodeList = new IProxyNodeState[2];
	
	public IProxyNodeList() {
		for (int i = 0; i < 2; ++i) {
			this.astNodeList[i] = new IProxyNodeState();
		}
	}
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;
	public TdrError.ErrorType construct() {
		TdrError.ErrorType iRet=TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer ) {
		if (buffer==null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.pack( ref destBuf, cutVer );

		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// The buffer and usedSize are updated only on success; on an error both keep the
			// caller's values.
			buffer  = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer ) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( cutVer == 0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
                        
		if (BASEVERSION > cutVer){
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		} 
		iRet = destBuf.writeInt8(this.chNodeNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
			return iRet;
		}
		if (0 > this.chNodeNum) {
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (2 < this.chNodeNum) {
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Guards against an array shorter than the count, which can happen after unpack has shrunk
		// it. For example, unpacking a count of 1 leaves a one-element array, and setting
		// chNodeNum to 2 before packing then returns here.
		if (this.astNodeList.Length < this.chNodeNum) {
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
                        		
		for (int i0 = 0; i0 < this.chNodeNum; ++i0) {
			iRet = this.astNodeList[i0].pack (ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
				return iRet;
			}
		}

		return iRet;
	}
	public TdrError.ErrorType unpack ( ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if (buffer==null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack (ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( cutVer == 0 || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = srcBuf.readInt8(ref this.chNodeNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                            {
			return iRet;
		}
		
		if (0 > this.chNodeNum) {
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (2 < this.chNodeNum) {
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Allocates exactly chNodeNum fresh entries and discards the previous array; a count of 0
		// yields an empty array.
		this.astNodeList = new IProxyNodeState[(int)this.chNodeNum];
		for (int l = 0; l < this.chNodeNum; ++l) {
			this.astNodeList[l] = new IProxyNodeState();
		}
                        		
		for (int i0 = 0; i0 < this.chNodeNum; ++i0) {
			iRet = this.astNodeList[i0].unpack ( ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR) {
				return iRet;
			}
		}

		return iRet;
	}
}
}
