/*
 * Serializes a request with a round ID and a variable-length list of at most 10 PlayListDetail
 * entries. The round ID is always on the wire. The count and the entries appear only when the
 * effective cut version is at least 280, so a lower version's packet is just the round ID. Each
 * entry is packed and unpacked through its own methods with the same cut version, so nested types
 * see the version chosen here. Before packing, iPlayListCount must lie in 0..10 and must not
 * exceed astPlayList.Length.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSMttStartReq : tsf4g_csharp_interface
{
	public ulong ullRoundID;
	public int iPlayListCount;
	/// <summary>
	/// The constructor preallocates 10 entries, but unpack replaces the array with one of exactly
	/// iPlayListCount elements.
	/// </summary>
	public PlayListDetail[] astPlayList;

	public CSMttStartReq()
	{
		astPlayList=new PlayListDetail[10];
		for(int i = 0; i < 10; ++i)
		{
			astPlayList[i] = new PlayListDetail();
		}

	}

	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Fields tied to a VERSION_ constant are written or read only when the cut version is at least
	/// that value.
	/// </summary>
	public static readonly uint CURRVERSION = 280;

	public static readonly uint VERSION_iPlayListCount = 280;

	public static readonly uint VERSION_astPlayList = 280;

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


		// Example: a cutVer of 100 skips both the count and the entries, so only the round ID is
		// written.
		if( VERSION_iPlayListCount <= cutVer )
		{
		ret = destBuf.writeInt32(this.iPlayListCount);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }

		}


		if( VERSION_astPlayList <= cutVer )
		{






if( this.iPlayListCount<0 )
{
	return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
}

if( this.iPlayListCount > 10)
{
	return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
}

// Guards against an array shrunk by an earlier unpack: after 2 entries were unpacked, packing with
// a count of 3 fails here instead of indexing past the end.
if( this.astPlayList.Length< this.iPlayListCount)
{
	return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
}

for(int i=0 ; i<(int)this.iPlayListCount; i++)
		{
		ret = astPlayList[i].pack(ref destBuf,cutVer);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }
		}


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


		if( VERSION_iPlayListCount <= cutVer )
		{
		ret = srcBuf.readInt32(ref this.iPlayListCount);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }

		}
		else
		{
		// A lower-version packet carries no count, so the list is treated as empty.
		this.iPlayListCount=0;
		}


		if( VERSION_astPlayList <= cutVer )
		{





if( this.iPlayListCount<0 )
{
	return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
}

if( this.iPlayListCount > 10)
{
	return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
}

// The array is rebuilt at the received size, so entries left over from the constructor or an
// earlier unpack are dropped.
this.astPlayList=new PlayListDetail[this.iPlayListCount];
for(int i = 0; i < this.iPlayListCount; ++i)
		{
			astPlayList[i] = new PlayListDetail();
		}


for(int i=0 ; i<(int)this.iPlayListCount; i++)
		{
		ret = astPlayList[i].unpack(ref srcBuf,cutVer);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }
		}


		}
		else
		{








// With the count of 0 set on the lower-version path, these checks pass and the loop below runs
// zero times.
if( this.iPlayListCount<0 )
{
	return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
}

if( this.iPlayListCount > 10)
{
	return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
}

for(int i=0 ; i<(int)this.iPlayListCount; i++)
		{
		ret = astPlayList[i].construct();
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }
		}


		}

		return ret;
	}


}

}
