/*
 * Serializes a response carrying a round ID, two one-byte type codes and a list of up to 12
 * MttStartInfo entries. The round ID, the item count and the entries are always present. The
 * round-type and cost-type bytes are written and read only when the effective cut version is at
 * least 291. Entries are packed and unpacked in order with the same cut version, so that version
 * also decides whether each entry includes its guild block. Unpack reallocates astStartInfoList to
 * exactly iItemCnt elements.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSMttStartRsp : tsf4g_csharp_interface
{
	public ulong ullRoundID;
	public sbyte chRoundType;
	public sbyte chCostType;
	public int iItemCnt;
	public MttStartInfo[] astStartInfoList;

	public CSMttStartRsp()
	{
		astStartInfoList=new MttStartInfo[12];
		for(int i = 0; i < 12; ++i)
		{
			astStartInfoList[i] = new MttStartInfo();
		}

	}

	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Cut versions above 447 are lowered to it, and a cut version of 0 also means 447.
	/// </summary>
	public static readonly uint CURRVERSION = 447;

	public static readonly uint VERSION_chRoundType = 291;

	public static readonly uint VERSION_chCostType = 291;

	 public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( buffer==null || buffer.GetLength(0)==0 || size>buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf=new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet=this.pack(ref destBuf,cutVer);

		if( iRet == TdrError.ErrorType.TDR_NO_ERROR )
		{
			buffer=destBuf.getBeginPtr();
			usedSize=destBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if( cutVer==0 || CURRVERSION<cutVer ) { cutVer = CURRVERSION; }
		if( BASEVERSION > cutVer ) { return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; }


		ret = destBuf.writeUInt64(this.ullRoundID);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }


		// Example: a cutVer of 290 omits both type bytes, so the count follows the round ID
		// directly. At 291 or later, both bytes sit between the round ID and the count.
		if( VERSION_chRoundType <= cutVer )
		{
		ret = destBuf.writeInt8(this.chRoundType);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }

		}


		if( VERSION_chCostType <= cutVer )
		{
		ret = destBuf.writeInt8(this.chCostType);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }

		}


		// The count is written before the range checks below, so a failing check returns after the
		// count is already in destBuf.
		ret = destBuf.writeInt32(this.iItemCnt);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }







if( this.iItemCnt<0 )
{
	return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
}

if( this.iItemCnt > 12)
{
	return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
}

// The constructor gives 12 slots, but after an unpack the array may hold fewer. A count above its
// length is therefore rejected rather than overrunning the array.
if( this.astStartInfoList.Length< this.iItemCnt)
{
	return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
}

for(int i=0 ; i<(int)this.iItemCnt; i++)
		{
		ret = astStartInfoList[i].pack(ref destBuf,cutVer);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }
		}


		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( buffer==null || buffer.GetLength(0)==0 || size>buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf=new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet=this.unpack(ref srcBuf,cutVer);
		usedSize=srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if( cutVer==0 || CURRVERSION<cutVer ) { cutVer = CURRVERSION; }
		if( BASEVERSION > cutVer ) { return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; }


		ret = srcBuf.readUInt64(ref this.ullRoundID);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }


		if( VERSION_chRoundType <= cutVer )
		{
		ret = srcBuf.readInt8(ref this.chRoundType);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }

		}
		else
		{
		// When a lower-version packet lacks the type bytes, both fields are set to 0 rather than
		// keeping earlier values.
		this.chRoundType=0;
		}


		if( VERSION_chCostType <= cutVer )
		{
		ret = srcBuf.readInt8(ref this.chCostType);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }

		}
		else
		{
		this.chCostType=0;
		}


		ret = srcBuf.readInt32(ref this.iItemCnt);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }







if( this.iItemCnt<0 )
{
	return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
}

if( this.iItemCnt > 12)
{
	return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
}

// Rebuilt at exactly the received count: a count of 3 leaves a three-element array, and a count of
// 0 leaves an empty one.
this.astStartInfoList=new MttStartInfo[this.iItemCnt];
for(int i = 0; i < this.iItemCnt; ++i)
		{
			astStartInfoList[i] = new MttStartInfo();
		}


for(int i=0 ; i<(int)this.iItemCnt; i++)
		{
		ret = astStartInfoList[i].unpack(ref srcBuf,cutVer);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }
		}


		return ret;
	}


}

}
