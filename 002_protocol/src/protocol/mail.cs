/*
 * Converts a mail record to and from a TDR buffer. The record holds three C strings with a length
 * prefix, a MailData block chosen by chMailType, and a counted list of up to ten AttachData
 * entries, followed by two fields that depend on the version. To write a string, pack reserves a
 * 4-byte slot, writes the bytes and a terminating zero, then fills the slot with the byte count.
 * To read one, unpack reads that count, checks it against the remaining input and the field's
 * maximum length, and checks that the first zero is the last byte. chMailType must come before
 * stMailData, and chAttachNum before the list, because each value decides how much of what follows
 * is read. The writer and the reader must use the same cutVer.
 */
using tsf4g_tdr_csharp;


namespace protocol
{
//
//B    szIdentity                                邮件的唯一标识
//c   chMailType     REFER=mailtype.idl::ENMailType
//s   stMailData     REFER=mailtype.idl::tagMailAttachData
//d   iID            邮件全局唯一ID
//d   dwCreateTime   创建时间
//B    szTitle                                    邮件标题，128个字符
//B    szContent                                邮件正文，1024个字符
//c   chAttachNum    REFER(10)
//s    astAttachList                                附件列表
//v 500
//C    bIsRead                                    是否已读
//v 628
//i    iLifeCycle                                生命周期
//
public class Mail : tsf4g_csharp_interface , IPackable , IUnpackable 

{
	/// <summary>
	/// The first field on the wire, written before the first string.
	/// </summary>
	public  ulong  	ullRecverID;
	public  byte[] 	szIdentity = new byte[64];
	public  sbyte  	chMailType;
	public  MailData 	stMailData = new MailData();
	public  int    	iID;
	public  uint   	dwCreateTime;
	public  byte[] 	szTitle = new byte[128];
	public  byte[] 	szContent = new byte[1024];
	public  sbyte  	chAttachNum;
	/// <summary>
	/// Holds ten slots, matching the upper bound on chAttachNum; only the first chAttachNum entries
	/// are written.
	/// </summary>
	public  AttachData[]	astAttachList = new AttachData[10];//REFER
	public  byte   	bIsRead;//  sinceVersion = 500
	public  int    	iLifeCycle;//  sinceVersion = 628


	public Mail()
	{
		// Fills every slot so that pack can call any entry up to chAttachNum without meeting a
		// null.
		for( int i=0; i<astAttachList.Length; i++)
		{
			astAttachList[i] = new AttachData();
		}
	 }

	public  static readonly uint BASEVERSION = 1;
	/// <summary>
	/// This is higher than both version gates, so a cutVer of 0 includes bIsRead and iLifeCycle.
	/// </summary>
	public  static readonly uint CURRVERSION = 682;
	public  static readonly uint VERSION_bIsRead = 500;
	public  static readonly uint VERSION_iLifeCycle = 628;
	public  static readonly uint LENGTH_szIdentity = 64;
	public  static readonly uint LENGTH_szTitle = 128;
	public  static readonly uint LENGTH_szContent = 1024;
	public TdrError.ErrorType construct()
	{
				TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		ret = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer )
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

	
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeUInt64(ullRecverID);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		//保留长度
		int SIZEINFO_szIdentity = destBuf.getUsedSize();
		// Records where the 4-byte length slot starts and reserves it; the slot is filled once the
		// string's length is known.
		ret = destBuf.reserve(sizeof(uint));
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		//变长数组buffer开始
		int BEGIN_szIdentity = destBuf.getUsedSize();
		// cstrlen counts the bytes before the first zero. Example: "abc" gives 3, then 3 bytes and
		// a zero are written, and 4 goes into the slot. At most 63 bytes are allowed, so the
		// string and its terminator fit in 64.
		int len_szIdentity = TdrTypeUtil.cstrlen(szIdentity);
		if (len_szIdentity >= 64)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}

		ret = destBuf.writeCString(szIdentity, len_szIdentity);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = destBuf.writeUInt8(0);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;
		//回填长度
		int LEN_szIdentity = destBuf.getUsedSize() - BEGIN_szIdentity;
		// Fills the slot reserved above with the count, which includes the terminator.
		ret = destBuf.writeUInt32((uint)LEN_szIdentity, SIZEINFO_szIdentity);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}


		ret = destBuf.writeInt8(chMailType);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		// The mail type, widened to long, tells MailData which content to write; the reader gets
		// the same value from the byte written just before.
		long stMailDataEntry = (long)(chMailType);
		ret = stMailData.pack(stMailDataEntry,ref destBuf, cutVer);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = destBuf.writeInt32(iID);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = destBuf.writeUInt32(dwCreateTime);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		//保留长度
		int SIZEINFO_szTitle = destBuf.getUsedSize();
		ret = destBuf.reserve(sizeof(uint));
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		//变长数组buffer开始
		int BEGIN_szTitle = destBuf.getUsedSize();
		int len_szTitle = TdrTypeUtil.cstrlen(szTitle);
		// The same rule as for szIdentity: at most 127 bytes before the terminator.
		if (len_szTitle >= 128)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}

		ret = destBuf.writeCString(szTitle, len_szTitle);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = destBuf.writeUInt8(0);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;
		//回填长度
		int LEN_szTitle = destBuf.getUsedSize() - BEGIN_szTitle;
		ret = destBuf.writeUInt32((uint)LEN_szTitle, SIZEINFO_szTitle);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}


		//保留长度
		int SIZEINFO_szContent = destBuf.getUsedSize();
		ret = destBuf.reserve(sizeof(uint));
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		//变长数组buffer开始
		int BEGIN_szContent = destBuf.getUsedSize();
		int len_szContent = TdrTypeUtil.cstrlen(szContent);
		// At most 1023 bytes of body before the terminator.
		if (len_szContent >= 1024)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}

		ret = destBuf.writeCString(szContent, len_szContent);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = destBuf.writeUInt8(0);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;
		//回填长度
		int LEN_szContent = destBuf.getUsedSize() - BEGIN_szContent;
		ret = destBuf.writeUInt32((uint)LEN_szContent, SIZEINFO_szContent);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}


		ret = destBuf.writeInt8(chAttachNum);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		// The count byte is already in the buffer when these checks run; a negative count or one
		// above 10 ends packing with an error.
		if (0 > chAttachNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (10 < chAttachNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// unpack resizes the list to exactly the count it read. If chAttachNum is raised later
		// without replacing astAttachList, packing stops here.
		if( (int)chAttachNum > astAttachList.Length )
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT; 
		}
		for(int i1 = 0; i1 < chAttachNum; ++i1)
		{
			ret = astAttachList[i1].pack(ref destBuf,cutVer);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}


		// Both gated fields follow the attachments, in the same order as unpack reads them.
		if (VERSION_bIsRead <= cutVer)
		{
			ret = destBuf.writeUInt8(bIsRead);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}


		if (VERSION_iLifeCycle <= cutVer)
		{
			ret = destBuf.writeInt32(iLifeCycle);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}



		return ret;
	}



	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (( null == buffer )||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		
		TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
		// usedSize is set even when unpacking fails.
		usedSize = srcBuf.getUsedSize();
		return ret;
	}


	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		ret = srcBuf.readUInt64(ref ullRecverID);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		uint LEN_szIdentity = 0;
		ret = srcBuf.readUInt32(ref LEN_szIdentity);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		// Example: a length of 4 with only 3 input bytes left fails here, before any string bytes
		// are read.
		if(LEN_szIdentity > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// The array is replaced only when a caller-assigned array is shorter than the length read
		// but the length is still within LENGTH_szIdentity. Any length above 64 is rejected.
		if( LEN_szIdentity > szIdentity.GetLength(0) )
		{
			if(LEN_szIdentity <= LENGTH_szIdentity)
			{
				szIdentity = new byte[LEN_szIdentity];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		// A length of zero is rejected because the string must hold at least its terminator.
		if (1 > LEN_szIdentity)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

		ret = srcBuf.readCString(ref szIdentity, (int)LEN_szIdentity);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		// The last byte must be zero, and no earlier zero may occur. Example: LEN 4 with bytes
		// 'a',0,'b',0 gives a cstrlen of 1, and 1+1 is not 4, so the read fails.
		if (0 != szIdentity[LEN_szIdentity - 1])
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		int tmp_szIdentity = TdrTypeUtil.cstrlen(szIdentity) + 1;
		if ((int)LEN_szIdentity != tmp_szIdentity)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// The type is read before stMailData because it chooses which content MailData reads.
		ret = srcBuf.readInt8(ref chMailType);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		long stMailDataEntry = (long)(chMailType);
		ret = stMailData.unpack(stMailDataEntry, ref srcBuf, cutVer);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = srcBuf.readInt32(ref iID);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		ret = srcBuf.readUInt32(ref dwCreateTime);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		// The title is read with the same steps and checks as szIdentity, with a limit of 128.
		uint LEN_szTitle = 0;
		ret = srcBuf.readUInt32(ref LEN_szTitle);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		if(LEN_szTitle > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if( LEN_szTitle > szTitle.GetLength(0) )
		{
			if(LEN_szTitle <= LENGTH_szTitle)
			{
				szTitle = new byte[LEN_szTitle];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		if (1 > LEN_szTitle)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

		ret = srcBuf.readCString(ref szTitle, (int)LEN_szTitle);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		if (0 != szTitle[LEN_szTitle - 1])
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		int tmp_szTitle = TdrTypeUtil.cstrlen(szTitle) + 1;
		if ((int)LEN_szTitle != tmp_szTitle)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// The body is read the same way, with a limit of 1024.
		uint LEN_szContent = 0;
		ret = srcBuf.readUInt32(ref LEN_szContent);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		if(LEN_szContent > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if( LEN_szContent > szContent.GetLength(0) )
		{
			if(LEN_szContent <= LENGTH_szContent)
			{
				szContent = new byte[LEN_szContent];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		if (1 > LEN_szContent)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

		ret = srcBuf.readCString(ref szContent, (int)LEN_szContent);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		if (0 != szContent[LEN_szContent - 1])
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		int tmp_szContent = TdrTypeUtil.cstrlen(szContent) + 1;
		if ((int)LEN_szContent != tmp_szContent)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		ret = srcBuf.readInt8(ref chAttachNum);
		if( ret != TdrError.ErrorType.TDR_NO_ERROR )
			return ret;

		// The count is checked before allocating, so no array is made with a negative or too-large
		// size.
		if (0 > chAttachNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (10 < chAttachNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The ten-slot array from the constructor is replaced by one of exactly chAttachNum
		// entries; a count of zero leaves an empty array.
		astAttachList = new AttachData[chAttachNum];
		for( int i1=0; i1<chAttachNum; ++i1)
		{
			astAttachList[i1] = new AttachData();
		}


		for(int i1 = 0; i1 < chAttachNum; ++i1)
		{
			ret = astAttachList[i1].unpack(ref srcBuf, cutVer );
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}


		if (VERSION_bIsRead <= cutVer)
		{
			ret = srcBuf.readUInt8(ref bIsRead);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}
		else
		{ 
			// A field that is absent at this cut version is reset to zero rather than keeping its
			// old value.
			bIsRead = 0;
		}


		if (VERSION_iLifeCycle <= cutVer)
		{
			ret = srcBuf.readInt32(ref iLifeCycle);
			if( ret != TdrError.ErrorType.TDR_NO_ERROR )
				return ret;
		}
		else
		{ 
			iLifeCycle = 0;
		}



		return ret;
	}


};
	
	
	
}
