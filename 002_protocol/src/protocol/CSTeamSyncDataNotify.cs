
/*
 * Serialises and deserialises a team snapshot: a nested TmpTeamInfo record, then a member count,
 * then that many nested TmpTeamMember records, capped at 10. No field here has its own version
 * gate. cutVer is clamped to CURRVERSION and passed unchanged to every nested record. The
 * byte-array overloads check and wrap the caller's buffer and delegate to the buffer overloads,
 * and every step returns the first error code it meets.
 */
namespace protocol
{
	public class CSTeamSyncDataNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable 
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 618;
		public TmpTeamInfo stTeamInfo;
		public int iCount;
		public TmpTeamMember[] astMemberList;
		 public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		/// <summary>
		/// Preallocates the team info and ten members so a fresh instance can be filled and packed
		/// directly.
		/// </summary>
		public CSTeamSyncDataNotify()
		{
			stTeamInfo = new TmpTeamInfo();
			astMemberList = new TmpTeamMember[10];
			for ( int i = 0; i < 10; ++ i ) {
				astMemberList[i] = new TmpTeamMember();
			}
		}
		 public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		 public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		 	if(0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

						iRet = this.stTeamInfo.pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}


			// The count is written before it is validated, so a bad count fails after the team
			// info and count are already in the write buffer; the byte-array pack then returns the
			// error without setting usedSize.
			iRet = destBuf.writeInt32(this.iCount);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

						if (0 > (this.iCount))
						{
						    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
						}
						if (10 < (this.iCount))
						{
						    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
						}
						// After an unpack the array length equals the received count, for example
						// 4, so raising iCount to 6 before packing again returns
						// TDR_ERR_VAR_ARRAY_CONFLICT instead of indexing past the end.
						if (this.astMemberList.Length < iCount)
						{
						    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
						}
			for (int i0 = 0; i0 < this.iCount; i0++)
			{
								iRet = this.astMemberList[i0].pack(ref destBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}


			return iRet;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf,cutVer);

			// Reported even when unpacking fails.
			usedSize = srcBuf.getUsedSize();


			return iRet;
		}
		
		
		 public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		 	if(0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

						iRet = this.stTeamInfo.unpack(ref srcBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}


			iRet = srcBuf.readInt32(ref this.iCount);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

						// The count is checked before any allocation, so a negative or above-10
						// value from the stream never sizes the array.
						if (0 > (this.iCount))
						{
						    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
						}
						if (10 < (this.iCount))
						{
						    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
						}
						// The old member array is discarded and replaced with iCount fresh
						// members; with iCount 0 it becomes empty and no member is read.
						astMemberList = new TmpTeamMember[this.iCount];
						for (int i0=0; i0< this.iCount; ++i0)
						{
						astMemberList[i0] = new TmpTeamMember();
						}

			for (int i0 = 0; i0 < this.iCount; i0++)
			{
								iRet = this.astMemberList[i0].unpack(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}


			return iRet;
		}
	}
}
