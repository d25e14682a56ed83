/*
 * Packs and unpacks a flat player display record with no counts, arrays or version-gated fields.
 * The byte-array overloads check the buffer arguments and wrap the buffer in a TdrWriteBuf or
 * TdrReadBuf before calling the stream overloads. Those write or read each field in turn and stop
 * at the first error.
 */
namespace protocol
{
	using tsf4g_tdr_csharp;

	/// <summary>
	/// Fixed record of six 32-bit integers, 24 bytes on the wire, written and read in declaration
	/// order; both sides must keep that order.
	/// </summary>
	public class PlayListDetail : tsf4g_csharp_interface, IPackable, IUnpackable { 
		public int	iMainHandID;
		public int	iOffHandID;
		public int	iRoleID;
		public int	iModelID;
		public int	iCarrerID;
		public int	iLookID;

		public PlayListDetail() {
		}

		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Both bounds are 1, so whatever cutVer a caller passes, the stream methods clamp it to 1
		/// and the layout never changes.
		/// </summary>
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Returns no error and changes no fields, so a new instance keeps the integers' default
		/// zeros.
		/// </summary>
		public TdrError.ErrorType construct()  {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )  {
			// Example: a 24-byte array with size 24 is accepted, while size 30 on that array is
			// rejected here; whether a smaller size is enough is left to the TdrWriteBuf calls.
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				// On success the caller gets the buffer back from destBuf along with the used byte
				// count.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)  {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = destBuf.writeInt32(iMainHandID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			iRet = destBuf.writeInt32(iOffHandID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			iRet = destBuf.writeInt32(iRoleID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			iRet = destBuf.writeInt32(iModelID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			iRet = destBuf.writeInt32(iCarrerID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			iRet = destBuf.writeInt32(iLookID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;
		}

		public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer ) {
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// usedSize is set even on failure, so it shows how far into the record reading got.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer) {
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			// Reading stops at the first failed field, so the fields before it hold new values and
			// the rest keep their previous ones.
			iRet = srcBuf.readInt32(ref iMainHandID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			iRet = srcBuf.readInt32(ref iOffHandID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			iRet = srcBuf.readInt32(ref iRoleID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			iRet = srcBuf.readInt32(ref iModelID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			iRet = srcBuf.readInt32(ref iCarrerID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			iRet = srcBuf.readInt32(ref iLookID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;
		}

	}
}
