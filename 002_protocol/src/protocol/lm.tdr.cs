/*
 * Defines wire messages that are written to and read from tsf4g_tdr_csharp buffers one field at a
 * time, in declaration order. A version number, cutVer, decides which fields take part. Each
 * message class has a byte-array pack/unpack pair that wraps the array in a TdrWriteBuf or
 * TdrReadBuf and calls a buffer-level overload. That overload clamps cutVer, writes or reads each
 * field, and stops at the first error code. CSLmOpReq is the outer message: it writes iLmId and
 * the op byte chOp, then passes chOp to LmOpReq as a selector, so at most one of the request
 * classes here is packed or unpacked after it. LmDetail includes its iGrade field only when cutVer
 * is at least 687.
 */
namespace protocol
{
	/// <summary>
	/// Carries a variable-length list where iPlayNum says how many astPlayList entries go on the
	/// wire, at most 10. The wire form is the 32-bit count followed by that many PlayListDetail
	/// records, each packed or unpacked with the same cutVer.
	/// </summary>
	public class CSLmMatchReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public int iPlayNum;
		/// <summary>
		/// The constructor allocates 10 entries, but unpack replaces the array with one of exactly
		/// iPlayNum entries. So after unpacking 3 entries, raising iPlayNum to 5 and packing
		/// returns TDR_ERR_VAR_ARRAY_CONFLICT unless the array is rebuilt first.
		/// </summary>
		public PlayListDetail[] astPlayList;

		public CSLmMatchReq()
		{
			// All ten slots are filled up front, so pack can use any entry below a valid iPlayNum
			// without meeting a null element.
			astPlayList = new PlayListDetail[(int) 10];
			for (int i = 0; i < (int) 10; ++i)
			{
				astPlayList[i] = new PlayListDetail();
			}

		}


		/// <summary>
		/// BASEVERSION and CURRVERSION bound cutVer. Both are 1 here, so every accepted cutVer ends
		/// up as 1 and produces the same layout.
		/// </summary>
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;


		/// <summary>
		/// Does no setup and always returns TDR_NO_ERROR. Fields keep whatever the constructor gave
		/// them.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		/// <summary>
		/// Rejects a null or empty buffer, or a size larger than the buffer, before writing
		/// anything. On success it updates buffer and usedSize. On failure usedSize keeps the
		/// caller's value, so it must not be read as the length of partial output.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( (null == buffer) || (0 == buffer.GetLength(0)) ) || (size > buffer.GetLength(0)) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);

			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hostWriteBuf.getBeginPtr();
				usedSize = hostWriteBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0 or above CURRVERSION selects the newest layout; for example, cutVer 0
			// and cutVer 5 both become 1 here.
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			{
				// The count is written before it is checked, so when a check below fails the
				// buffer already holds the count. Only the returned error code tells the caller to
				// discard the output.
				iRet = destBuf.writeInt32(iPlayNum);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				// A negative count fails, and so does a count above the fixed limit of 10. A count
				// larger than the current array also fails, and the array can be shorter than 10
				// after an unpack.
				if(0 > iPlayNum)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}

				if(10 < iPlayNum)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				if( iPlayNum > astPlayList.Length)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}

				// Only the first iPlayNum entries are packed and later entries are ignored. The
				// first entry that fails stops the loop, and its error is returned.
				for( int i=0; i<iPlayNum; ++i)
				{
						iRet = astPlayList[i].pack(ref destBuf, cutVer);
						if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
						{
							return iRet;
						}
				}

			}

			return iRet;
		}

		/// <summary>
		/// Applies the same buffer checks as pack. Unlike pack, it sets usedSize from the read
		/// buffer whether or not the unpack succeeded.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( (null == buffer) || (0 == buffer.GetLength(0)) ) || (size > buffer.GetLength(0)) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf hostReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref hostReadBuf, cutVer);
			usedSize = hostReadBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			{
				// A count that fails a check below returns before astPlayList is touched, so the
				// old list survives. However, iPlayNum already holds the bad value read from the
				// stream.
				iRet = srcBuf.readInt32(ref iPlayNum);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				if(0 > iPlayNum)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}

				if(10 < iPlayNum)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				// The list is rebuilt at exactly the received length, dropping the previous
				// entries. A count of 0 yields an empty array.
				astPlayList = new PlayListDetail[iPlayNum];

				for (int i=0; i<iPlayNum; ++i)
				{
						astPlayList[i] = new PlayListDetail();
				}
				// Entries are all created first and then filled in order. If one fails, the
				// entries after it stay freshly constructed while iPlayNum still names the full
				// count.
				for( int i=0; i<iPlayNum; ++i)
				{
						iRet = astPlayList[i].unpack(ref srcBuf, cutVer);
						if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
						{
							return iRet;
						}
				}

			}

			return iRet;

		}

	}
}
namespace protocol
{
	/// <summary>
	/// The whole wire form is a single 32-bit field, iLastMaxSeq. Packing and unpacking touch
	/// nothing else.
	/// </summary>
	public class CSLmBroadcastReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public int iLastMaxSeq;
        public CSLmBroadcastReq()
        {   }


		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;


		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( (null == buffer) || (0 == buffer.GetLength(0)) ) || (size > buffer.GetLength(0)) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);

			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hostWriteBuf.getBeginPtr();
				usedSize = hostWriteBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			{
				// The value is written as it stands; no range check applies to it.
				iRet = destBuf.writeInt32(iLastMaxSeq);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( (null == buffer) || (0 == buffer.GetLength(0)) ) || (size > buffer.GetLength(0)) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf hostReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref hostReadBuf, cutVer);
			usedSize = hostReadBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			{
				iRet = srcBuf.readInt32(ref iLastMaxSeq);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}

			return iRet;

		}

	}
}
namespace protocol
{
	/// <summary>
	/// Holds one 32-bit value, iIsShield, which is written and read with no range check. Any int
	/// value passes through unchanged, not only 0 and 1.
	/// </summary>
	public class CSLmSetShieldGrade : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public int iIsShield;
        public CSLmSetShieldGrade()
        {   }
		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( (null == buffer) || (0 == buffer.GetLength(0)) ) || (size > buffer.GetLength(0)) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hostWriteBuf.getBeginPtr();
				usedSize = hostWriteBuf.getUsedSize();
			}
			return iRet;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			{
				iRet = destBuf.writeInt32(iIsShield);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			return iRet;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( (null == buffer) || (0 == buffer.GetLength(0)) ) || (size > buffer.GetLength(0)) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf hostReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref hostReadBuf, cutVer);
			usedSize = hostReadBuf.getUsedSize();
			return iRet;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			{
				// The value read replaces iIsShield without any check.
				iRet = srcBuf.readInt32(ref iIsShield);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			return iRet;
		}
	};
}
namespace protocol
{
	/// <summary>
	/// Two fields go on the wire in a fixed order: iBattleId as a signed 32-bit value, then ullObId
	/// as an unsigned 64-bit value. Unpack reads them in the same order, so reordering only one
	/// side pairs the bytes with the wrong fields.
	/// </summary>
	public class CSLmSettlReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public int iBattleId;
		public ulong ullObId;
        public CSLmSettlReq()
        {   }


		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;


		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( (null == buffer) || (0 == buffer.GetLength(0)) ) || (size > buffer.GetLength(0)) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);

			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hostWriteBuf.getBeginPtr();
				usedSize = hostWriteBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			{
				iRet = destBuf.writeInt32(iBattleId);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				// If the 64-bit write fails, iBattleId has already been written; only the returned
				// error marks the output as incomplete.
				iRet = destBuf.writeUInt64(ullObId);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( (null == buffer) || (0 == buffer.GetLength(0)) ) || (size > buffer.GetLength(0)) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf hostReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref hostReadBuf, cutVer);
			usedSize = hostReadBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			{
				iRet = srcBuf.readInt32(ref iBattleId);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				// A failure here leaves iBattleId updated from the stream while ullObId is
				// unchanged.
				iRet = srcBuf.readUInt64(ref ullObId);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}

			return iRet;

		}

	}
}
namespace protocol
{
	/// <summary>
	/// Acts as a union keyed by a selector supplied from outside. It writes no bytes of its own;
	/// pack, unpack and construct all route to whichever member select returns. Selectors 5, 7, 9,
	/// 13 and 15 map to the five member fields. Members stay null until first selected, and members
	/// selected earlier keep their values.
	/// </summary>
	public class LmOpReq
	{
		public CSLmMatchReq stLmMatchReq;
		public CSLmAreaRankReq stLmAreaRankReq;
		public CSLmSettlReq stLmSettlReq;
		public CSLmBroadcastReq stLmBroadcastReq;
		public CSLmSetShieldGrade stLmSetShieldGrade;

		public LmOpReq()
		{   }


		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;

		/// <summary>
		/// Creates the member for the given selector on first use and returns it, reusing that
		/// object on later calls; for example, selector 9 always yields the same CSLmSettlReq
		/// instance. Any other selector returns null, and the callers below treat null as an empty
		/// case, not an error.
		/// </summary>
		public tsf4g_csharp_interface select(
			long selector)
		{
			switch (selector)
			{
			case (long) 5:
			{
				if (null == stLmMatchReq)
				{
					stLmMatchReq = new CSLmMatchReq();
				}
				return stLmMatchReq;
			}
			case (long) 7:
			{
				if (null == stLmAreaRankReq)
				{
					stLmAreaRankReq = new CSLmAreaRankReq();
				}
				return stLmAreaRankReq;
			}
			case (long) 9:
			{
				if (null == stLmSettlReq)
				{
					stLmSettlReq = new CSLmSettlReq();
				}
				return stLmSettlReq;
			}
			case (long) 13:
			{
				if (null == stLmBroadcastReq)
				{
					stLmBroadcastReq = new CSLmBroadcastReq();
				}
				return stLmBroadcastReq;
			}
			case (long) 15:
			{
				if (null == stLmSetShieldGrade)
				{
					stLmSetShieldGrade = new CSLmSetShieldGrade();
				}
				return stLmSetShieldGrade;
			}				
			default:
			break;
			}

			return null;
		}
		//初始化结构体
		public tsf4g_tdr_csharp.TdrError.ErrorType construct(
			long selector)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// An unknown selector constructs nothing and still reports TDR_NO_ERROR.
			tsf4g_csharp_interface selected = select(selector);

			if (null != selected)
			{
				return selected.construct();
			}

			return iRet;

		}

		/// <summary>
		/// Wraps the byte array the same way the message classes do and passes the selector through
		/// unchanged.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(
			long selector, ref byte[] buffer,
			int size, ref int usedSize, uint cutVer)
		{
			if (((null == buffer) || (0 == buffer.GetLength(0))) || (size >buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(selector, ref hostWriteBuf, cutVer);

			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hostWriteBuf.getBeginPtr();
				usedSize = hostWriteBuf.getUsedSize();
			}

			return iRet;

		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(
			long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			// cutVer is clamped against this union's own CURRVERSION of 1. Every value that gets
			// past the check is therefore 1, and that is what the selected member receives.
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface selected = select(selector);

			// With an unrecognised selector nothing is written and TDR_NO_ERROR is returned, so
			// the output holds only what the enclosing message wrote before this call.
			if (null != selected)
			{
				return selected.pack(ref destBuf, cutVer);
			}

			return iRet;

		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(
			long selector, ref byte[] buffer,
			int size, ref int usedSize, uint cutVer)
		{

			if (((null == buffer) || (0 == buffer.GetLength(0))) || (size >buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf hostReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(selector, ref hostReadBuf, cutVer);

			// usedSize is set even when the selected member failed to unpack.
			usedSize = hostReadBuf.getUsedSize();

			return iRet;

		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(
			long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			tsf4g_csharp_interface selected = select(selector);

			if (null != selected)
			{
				// For an unknown selector no bytes are consumed and TDR_NO_ERROR is returned, so
				// reading continues at the same position.
				return selected.unpack(ref srcBuf, cutVer);
			}

			return iRet;

		}

	}
}
namespace protocol
{
	/// <summary>
	/// The wire form is iLmId, then the op byte chOp, then the LmOpReq case that chOp selects. chOp
	/// is both data and the tag that decides how the rest of the message is laid out.
	/// </summary>
	public class CSLmOpReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public int iLmId;
		public sbyte chOp;
		/// <summary>
		/// Created by the constructor so pack and unpack can delegate to it at once. The members
		/// inside it are created only when a selector picks them.
		/// </summary>
		public LmOpReq stLmOpReq;

		public CSLmOpReq()
		{
			stLmOpReq = new LmOpReq();
		}


		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;


		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( (null == buffer) || (0 == buffer.GetLength(0)) ) || (size > buffer.GetLength(0)) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);

			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hostWriteBuf.getBeginPtr();
				usedSize = hostWriteBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			{
				// iLmId is written without checks; only chOp affects what follows it.
				iRet = destBuf.writeInt32(iLmId);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				// chOp is a signed byte, so selectors range from -128 to 127. Only the five values
				// LmOpReq recognises produce a body after it.
				iRet = destBuf.writeInt8(chOp);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				{
					// The selector comes from chOp at pack time. To send CSLmSettlReq, chOp must
					// be 9, and the fields on stLmOpReq.stLmSettlReq are what get written. If that
					// member is still null, select creates a default one. An unknown chOp ends the
					// message after the op byte.
					long selector = (long) chOp;

					iRet = stLmOpReq.pack(selector, ref destBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( (null == buffer) || (0 == buffer.GetLength(0)) ) || (size > buffer.GetLength(0)) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf hostReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref hostReadBuf, cutVer);
			usedSize = hostReadBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			{
				iRet = srcBuf.readInt32(ref iLmId);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				iRet = srcBuf.readInt8(ref chOp);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				{
					// The op byte just read decides which member receives the following bytes; for
					// chOp 13 they go into stLmOpReq.stLmBroadcastReq, which is created on demand.
					long selector = (long) chOp;

					iRet = stLmOpReq.unpack(selector, ref srcBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}

			return iRet;

		}

	}
}
namespace protocol
{
	/// <summary>
	/// Combines two fixed counters, a flag byte, a bounded list of signed bytes, and iGrade. iGrade
	/// is on the wire only when cutVer is at least VERSION_iGrade.
	/// </summary>
	public class LmDetail : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public int iWinMatchCount;
		public int iTotalMatchCount;
		public byte bIsPromoting; 
		public int iPromoMatchResultNum;
		/// <summary>
		/// Holds up to 10 signed bytes. Like CSLmMatchReq's list, it starts with 10 slots, but
		/// unpack shrinks it to the received count.
		/// </summary>
		public sbyte[] szPromoMatchResultList;
		public int iGrade;

		public LmDetail()
		{
			szPromoMatchResultList = new sbyte[(int) 10];
		}


		public static readonly uint BASEVERSION = (uint)1;
		/// <summary>
		/// CURRVERSION equals VERSION_iGrade. A cutVer of 0 or above 687 becomes 687 and includes
		/// iGrade, while values from 1 to 686 are kept and leave it out.
		/// </summary>
		public static readonly uint CURRVERSION = (uint)687;

		public static readonly uint VERSION_iGrade = (uint)687;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( (null == buffer) || (0 == buffer.GetLength(0)) ) || (size > buffer.GetLength(0)) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);

			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = hostWriteBuf.getBeginPtr();
				usedSize = hostWriteBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			{
				iRet = destBuf.writeInt32(iWinMatchCount);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				iRet = destBuf.writeInt32(iTotalMatchCount);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				// bIsPromoting is written as an unsigned byte with no check that it is 0 or 1.
				iRet = destBuf.writeUInt8(bIsPromoting);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				// As with iPlayNum, the count is written first and only then checked against 0,
				// the limit of 10 and the current array length.
				iRet = destBuf.writeInt32(iPromoMatchResultNum);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				if(0 > iPromoMatchResultNum)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}

				if(10 < iPromoMatchResultNum)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				if( iPromoMatchResultNum > szPromoMatchResultList.Length)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}

				// Each result is a single signed byte, so n results add n bytes after the count.
				for( int i=0; i<iPromoMatchResultNum; ++i)
				{
						iRet = destBuf.writeInt8(szPromoMatchResultList[i]);
						if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
						{
							return iRet;
						}
				}

			}
			// Worked example with iPromoMatchResultNum 3: cutVer 0 clamps to 687, and the output
			// is the two counters, the flag, the count, three result bytes and iGrade. cutVer 100
			// produces the same output without iGrade.
			if (cutVer >= VERSION_iGrade)
			{
				iRet = destBuf.writeInt32(iGrade);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( (null == buffer) || (0 == buffer.GetLength(0)) ) || (size > buffer.GetLength(0)) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf hostReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref hostReadBuf, cutVer);
			usedSize = hostReadBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			{
				// Fields are read in exactly the order pack writes them. A new field must go in
				// the same position in both methods.
				iRet = srcBuf.readInt32(ref iWinMatchCount);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				iRet = srcBuf.readInt32(ref iTotalMatchCount);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				iRet = srcBuf.readUInt8(ref bIsPromoting);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				iRet = srcBuf.readInt32(ref iPromoMatchResultNum);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

				// Unpack applies the same limits: a negative count or one above 10 returns before
				// the list is replaced. iPromoMatchResultNum already holds the value read.
				if(0 > iPromoMatchResultNum)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}

				if(10 < iPromoMatchResultNum)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				// A new array of exactly the received length replaces the old one. A count of 0
				// leaves an empty array, and a later pack with a larger count fails until the
				// array is reallocated.
				szPromoMatchResultList = new sbyte[iPromoMatchResultNum];

				for( int i=0; i<iPromoMatchResultNum; ++i)
				{
						iRet = srcBuf.readInt8(ref szPromoMatchResultList[i]);
						if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
						{
							return iRet;
						}
				}

			}
			// Reader and writer must use the same cutVer. Unpacking below 687 stops before iGrade,
			// so if the data does contain iGrade it stays unread in the buffer.
			if (cutVer >= VERSION_iGrade)
			{
				iRet = srcBuf.readInt32(ref iGrade);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				// When the layout has no iGrade, the field is reset to 0 so that a reused object
				// does not keep the grade from an earlier message.
				iGrade = 0;
			}

			return iRet;

		}

	}
}
