/*
 * Converts a guild notice to and from the TDR wire format as a signed-byte operation code followed
 * by a sub-record whose layout that code selects. The byte-array overloads check the caller's
 * buffer, wrap it in a TDR read or write buffer and call the buffer overloads. Those overloads
 * first normalize the cut version, then handle chOperation and stDataNotify in that fixed order.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	public class CSGuildHRNotify : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Always written and read before stDataNotify, and passed to it as a long selector, so a
		/// reader knows the branch before it reads the data.
		/// </summary>
		public sbyte chOperation;
		public CSGuildHRDataNotify stDataNotify;

		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Cut-version example: a requested 0 or 700 becomes 618, while 5 stays 5 and is passed
		/// down to stDataNotify.
		/// </summary>
		public static readonly uint CURRVERSION = 618;

		public CSGuildHRNotify()
		{
			stDataNotify = new CSGuildHRDataNotify();
		}

		/// <summary>
		/// Returns success without touching any field, so a reused instance keeps its earlier
		/// values.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				// Set only on success; on any error buffer and usedSize keep the caller's values.
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = destBuf.writeInt8(this.chOperation);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = this.stDataNotify.pack((long)this.chOperation, ref destBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// Set even when unpacking fails, so it then counts only the bytes consumed before the
			// error.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			tdr_error = srcBuf.readInt8(ref this.chOperation);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			tdr_error = this.stDataNotify.unpack((long)this.chOperation, ref srcBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return tdr_error;
			}
			return tdr_error;
		}
	}
}
