/*
 * Serializes one player entry: a 64-bit role ID, three 32-bit integers, two bounded
 * zero-terminated byte strings and, from cut version 447, a nested GuildShowInfo block. Each
 * string goes on the wire as a 32-bit length followed by the bytes and a terminating zero. Pack
 * reserves the length slot first and fills it in after the bytes are written. Unpack reverses this
 * and checks the prefix against the actual terminator position. It rejects strings that are too
 * long, empty, unterminated or that hold an interior zero.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class MttStartInfo : tsf4g_csharp_interface
{
	public ulong ullRoleID;
	public int iLevel;
	public int iVipLevel;
	public int iAvatarResId;
	/// <summary>
	/// Holds the name as bytes up to the first zero. The capacity of 32 includes the terminator, so
	/// at most 31 name bytes can be packed.
	/// </summary>
	public byte[] szPlayerName;
	public byte[] szPicture;
	public GuildShowInfo stGuildShowInfo;

	public MttStartInfo()
	{
		szPlayerName=new byte[32];
		szPicture=new byte[256];
		stGuildShowInfo = new GuildShowInfo();

	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 447;

	public static readonly uint VERSION_stGuildShowInfo = 447;

	/// <summary>
	/// Array capacities with the terminator included; pack requires each string length to be
	/// strictly below them.
	/// </summary>
	public static readonly uint LENGTH_szPlayerName = 32;
	public static readonly uint LENGTH_szPicture = 256;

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


		ret = destBuf.writeUInt64(this.ullRoleID);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }


		ret = destBuf.writeInt32(this.iLevel);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }


		ret = destBuf.writeInt32(this.iVipLevel);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }


		ret = destBuf.writeInt32(this.iAvatarResId);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }

		
		// Records where the length prefix goes, then reserves its 4 bytes. The string can then be
		// written first and the prefix patched in afterwards.
		int szPlayerNameOffPos = destBuf.getUsedSize();
		ret = destBuf.reserve(4);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }
		
		int szPlayerNamePos = destBuf.getUsedSize();
		int szPlayerNameLength = TdrTypeUtil.cstrlen(szPlayerName);
		// A length of 32 or more fails; 31 bytes plus the terminator is the longest that fits.
		if (szPlayerNameLength >= LENGTH_szPlayerName)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		ret = destBuf.writeCString(szPlayerName, szPlayerNameLength);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }
		ret = destBuf.writeUInt8((byte)0);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }

		// The prefix counts the string bytes plus the terminator: a 3-byte name gives 4.
		uint szPlayerNameNum = (uint)(destBuf.getUsedSize()-szPlayerNamePos);
		ret = destBuf.writeUInt32(szPlayerNameNum, szPlayerNameOffPos);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) { return ret; }


		
		int szPictureOffPos = destBuf.getUsedSize();
		ret = destBuf.reserve(4);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }
		
		int szPicturePos = destBuf.getUsedSize();
		int szPictureLength = TdrTypeUtil.cstrlen(szPicture);
		if (szPictureLength >= LENGTH_szPicture)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		ret = destBuf.writeCString(szPicture, szPictureLength);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }
		ret = destBuf.writeUInt8((byte)0);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }

		uint szPictureNum = (uint)(destBuf.getUsedSize()-szPicturePos);
		ret = destBuf.writeUInt32(szPictureNum, szPictureOffPos);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) { return ret; }


		// Example: a cutVer of 300 ends the entry after the picture string, while 447 or 0 appends
		// the guild block.
		if( VERSION_stGuildShowInfo <= cutVer )
		{
		ret = stGuildShowInfo.pack(ref destBuf,cutVer);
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


		ret = srcBuf.readUInt64(ref this.ullRoleID);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }


		ret = srcBuf.readInt32(ref this.iLevel);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }


		ret = srcBuf.readInt32(ref this.iVipLevel);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }


		ret = srcBuf.readInt32(ref this.iAvatarResId);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }

		uint szPlayerNameNum = 0;
		ret = srcBuf.readUInt32(ref szPlayerNameNum);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }
		// Rejects a prefix that claims more bytes than remain in the source buffer, before any
		// allocation.
		if ((int)szPlayerNameNum > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// The array is replaced only when the prefix exceeds its current length, and never beyond
		// 32 bytes. A shorter prefix is read into the existing array.
		if ((int)szPlayerNameNum > this.szPlayerName.GetLength(0))
		{
			if (szPlayerNameNum <= LENGTH_szPlayerName)
			{
				this.szPlayerName = new byte[szPlayerNameNum];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		// A zero prefix is invalid because even an empty name carries its terminator.
		if (1 > szPlayerNameNum)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		ret = srcBuf.readCString(ref szPlayerName, (int)szPlayerNameNum );
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }
		if (szPlayerName[szPlayerNameNum-1] != 0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// Prefix and content must agree. A prefix of 4 with bytes 'A',0,'B',0 gives a string
		// length of 1, so 2 differs from 4 and the interior zero is rejected.
		int szPlayerNameStrLen = TdrTypeUtil.cstrlen( this.szPlayerName )+1;
		if (szPlayerNameNum != szPlayerNameStrLen)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; 	
		}


		uint szPictureNum = 0;
		ret = srcBuf.readUInt32(ref szPictureNum);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }
		// Same checks as for the name, with a 256-byte cap that includes the terminator.
		if ((int)szPictureNum > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if ((int)szPictureNum > this.szPicture.GetLength(0))
		{
			if (szPictureNum <= LENGTH_szPicture)
			{
				this.szPicture = new byte[szPictureNum];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		if (1 > szPictureNum)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		ret = srcBuf.readCString(ref szPicture, (int)szPictureNum );
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }
		if (szPicture[szPictureNum-1] != 0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int szPictureStrLen = TdrTypeUtil.cstrlen( this.szPicture )+1;
		if (szPictureNum != szPictureStrLen)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; 	
		}


		if( VERSION_stGuildShowInfo <= cutVer )
		{
		ret = stGuildShowInfo.unpack(ref srcBuf,cutVer);
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }

		}
		else
		{
		// With no guild block on the wire, the nested object's state comes from its construct
		// rather than from the buffer.
		ret = stGuildShowInfo.construct();
		if( ret!= TdrError.ErrorType.TDR_NO_ERROR ) { return ret; }
		}

		return ret;
	}


}

}
