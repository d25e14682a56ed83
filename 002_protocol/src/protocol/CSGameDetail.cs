/*
 * Defines voice-chat match messages that serialize themselves field by field through the
 * tsf4g_tdr_csharp read and write buffers. In every class, the byte-array pack/unpack pair checks
 * the array, wraps it in a TdrWriteBuf or TdrReadBuf, and hands it to the buffer overload. That
 * overload clamps the requested cut version, rejects one below BASEVERSION, then writes or reads
 * the fields in declaration order and stops at the first error. Only iCoolDownTimeSecs has its own
 * version constant, so a lower cut version drops it on the wire and zeroes it on read.
 * CSMatchVoipSwitchNotify nests a counted array of VoipSwitchState records, each handled with the
 * same already-clamped cut version.
 */
namespace protocol {
	/// <summary>
	/// Wire layout is wCurrSpeaker as an unsigned 16-bit value, then iSpeakTimeSecs as a signed
	/// 32-bit value, then iCoolDownTimeSecs as a signed 32-bit value, but the last one only when
	/// the effective cut version is at least 467.
	/// </summary>
	public class CSMatchChangeVoipStateNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
		public ushort wCurrSpeaker;
		public int iSpeakTimeSecs;
		public int iCoolDownTimeSecs;
		public static readonly uint BASEVERSION = ((uint)(1));
		public static readonly uint CURRVERSION = ((uint)(467));
		/// <summary>
		/// Equal to CURRVERSION, so packing with cutVer 0 (current) includes the cooldown, while
		/// any cutVer from 1 to 466 leaves it out.
		/// </summary>
		public static readonly uint VERSION_iCoolDownTimeSecs = ((uint)(467));
		/// <summary>
		/// Does no work and always reports success; fields keep their C# defaults (0) until set or
		/// unpacked.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return @__ret;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer , int size , ref int usedSize , uint cutVer ) {
			// Rejects a null array, an empty array, or a size larger than the array; a size
			// smaller than the array passes and is handed to TdrWriteBuf as is.
			if (((null == buffer) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer , size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			// The caller's buffer and usedSize change only on success; after any error they hold
			// whatever they held before the call.
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet; 
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf , uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0 means the current layout, and anything newer than this class knows is
			// lowered to it: cutVer 0 becomes 467, cutVer 500 becomes 467, cutVer 300 stays 300.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			// Compared after the clamp above, so it sees the adjusted cutVer rather than the
			// caller's raw value.
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			{
                // The write order here must match the read order in unpack exactly, since the
                // stream carries no field tags; swapping two blocks on one side misreads every
                // later field.
                @__ret = destBuf.writeUInt16(wCurrSpeaker);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			{
                @__ret = destBuf.writeInt32(iSpeakTimeSecs);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			// Example: cutVer 467 writes all three fields; cutVer 300 writes only speaker and
			// speak time, so the receiver must unpack with a cut version below 467 as well, or it
			// will expect a cooldown value that was never sent.
			if (VERSION_iCoolDownTimeSecs <= cutVer)
			{
                @__ret = destBuf.writeInt32(iCoolDownTimeSecs);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			return @__ret;
		}
		
		/// <summary>
		/// Same array and size checks as the byte-array pack; here the array is only read from.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer , int size , ref int usedSize , uint cutVer ) {
			if (((null == buffer) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer , size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// Unlike pack, usedSize is assigned whether or not unpack succeeded, so after a
			// failure it still carries what the read buffer reports as consumed.
			usedSize = srcBuf.getUsedSize();
			return iRet; 
		}

		/// <summary>
		/// Reads straight into this object's fields; if a read fails part way, fields read before
		/// it keep their new values and the rest keep their old ones.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf , uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			{
                @__ret = srcBuf.readUInt16(ref wCurrSpeaker);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			{
                @__ret = srcBuf.readInt32(ref iSpeakTimeSecs);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			// Uses the same 467 threshold as pack, so both sides agree on whether the trailing
			// cooldown value is present.
			if (VERSION_iCoolDownTimeSecs <= cutVer)
			{
                @__ret = srcBuf.readInt32(ref iCoolDownTimeSecs);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}
			else
			{
				// When the sender's layout predates the cooldown field it is reset to 0, so an
				// object reused across unpacks never keeps a cooldown from an earlier message.
				iCoolDownTimeSecs = 0;
			}


			return @__ret;
		}
		
	}

	/// <summary>
	/// One per-character entry used inside CSMatchVoipSwitchNotify: wCharacterId as an unsigned
	/// 16-bit value followed by chIsVoipMask as one signed byte.
	/// </summary>
	public class VoipSwitchState : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
		public ushort wCharacterId;
		public sbyte chIsVoipMask;
		public static readonly uint BASEVERSION = ((uint)(1));
		/// <summary>
		/// BASEVERSION and CURRVERSION are both 1, so every accepted cut version serializes the
		/// same two fields.
		/// </summary>
		public static readonly uint CURRVERSION = ((uint)(1));
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return @__ret;
		}
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer , int size , ref int usedSize , uint cutVer ) {
			if (((null == buffer) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer , size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet; 
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf , uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// With CURRVERSION at 1, cutVer 0 and any larger value both become 1 here, which is
			// also what the parent notify passes in.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			{
                @__ret = destBuf.writeUInt16(wCharacterId);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			{
                // Written as a single signed byte, so the mask holds values from -128 to 127.
                @__ret = destBuf.writeInt8(chIsVoipMask);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			return @__ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer , int size , ref int usedSize , uint cutVer ) {
			if (((null == buffer) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer , size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// Set even on failure, so a caller reading records one after another can still see how
			// far the buffer got.
			usedSize = srcBuf.getUsedSize();
			return iRet; 
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf , uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			{
                // Reads mirror the pack order: character id first, then the mask byte.
                @__ret = srcBuf.readUInt16(ref wCharacterId);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			{
                @__ret = srcBuf.readInt8(ref chIsVoipMask);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}


			return @__ret;
		}
		
	}

	/// <summary>
	/// Carries a count followed by that many VoipSwitchState records, at most 20; only the first
	/// iVoipSwitchStateNum array entries travel on the wire.
	/// </summary>
	public class CSMatchVoipSwitchNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
		/// <summary>
		/// Must lie between 0 and 20 and not exceed the current array length when packing; unpack
		/// overwrites it with the received count.
		/// </summary>
		public int iVoipSwitchStateNum;
		public VoipSwitchState[] astVoipSwitchStateArray;
		
		public CSMatchVoipSwitchNotify () {
			// Fills all 20 slots with fresh records, so a sender can set entries and the count
			// without allocating; 20 is the same limit that pack and unpack enforce.
			astVoipSwitchStateArray = new VoipSwitchState[(int)((int)((20)))];
			for (int i_astVoipSwitchStateArray=0;
			i_astVoipSwitchStateArray<(int)((int)((20)));
			++i_astVoipSwitchStateArray){
				astVoipSwitchStateArray[i_astVoipSwitchStateArray] = new VoipSwitchState();
			}
		}

		public static readonly uint BASEVERSION = ((uint)(1));
		public static readonly uint CURRVERSION = ((uint)(1));
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return @__ret;
		}
		/// <summary>
		/// The byte-array entry point; nested records are written into the same TdrWriteBuf by the
		/// buffer overload rather than into separate arrays.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer , int size , ref int usedSize , uint cutVer ) {
			if (((null == buffer) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer , size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet; 
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf , uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			{
                // The count goes into destBuf before it is range-checked, so when a check below
                // fails the buffer already holds the count.
                @__ret = destBuf.writeInt32(iVoipSwitchStateNum);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			// A negative count such as -1 returns TDR_ERR_MINUS_REFER_VALUE.
			if (0 > iVoipSwitchStateNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			// A count of 20 is accepted; 21 returns TDR_ERR_REFER_SURPASS_COUNT.
			if (20 < iVoipSwitchStateNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			// Matters after an unpack, which shrinks the array to exactly the received count:
			// unpacking 3 records and then setting the count to 5 makes pack return
			// TDR_ERR_VAR_ARRAY_CONFLICT.
			if (astVoipSwitchStateArray.Length < iVoipSwitchStateNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Each record packs with the cutVer already clamped here; array entries at or beyond
			// the count are not written at all.
			for (int i=0; i<(int)(iVoipSwitchStateNum); ++i){
		        @__ret = astVoipSwitchStateArray[i].pack(ref destBuf, cutVer);
		        if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		        {
					return @__ret;
		        }
			}

			return @__ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer , int size , ref int usedSize , uint cutVer ) {
			if (((null == buffer) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer , size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// Whole-message usedSize covers the count and every record read, since the records
			// share this one read buffer.
			usedSize = srcBuf.getUsedSize();
			return iRet; 
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf , uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			{
                // The count is read first because it decides how many records follow in the
                // stream.
                @__ret = srcBuf.readInt32(ref iVoipSwitchStateNum);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			// The same two range checks as pack, done before any allocation, so an out-of-range
			// count from the wire never sizes the array.
			if (0 > iVoipSwitchStateNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (20 < iVoipSwitchStateNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			// Replaces the array with one of exactly the received length, dropping the 20
			// preallocated slots; a count of 0 leaves an empty array, and all slots are filled
			// with fresh records before any is read.
			astVoipSwitchStateArray = new VoipSwitchState[(int)iVoipSwitchStateNum];
				for (int i_astVoipSwitchStateArray=0;
				i_astVoipSwitchStateArray<(int)(iVoipSwitchStateNum);
				++i_astVoipSwitchStateArray){
					astVoipSwitchStateArray[i_astVoipSwitchStateArray] = new VoipSwitchState();
			}
			
			for (int i=0; i<(int)(iVoipSwitchStateNum); ++i){
		        // Stops at the first record that fails; records after it stay as freshly
		        // constructed defaults, while the count already holds the received value.
		        @__ret = astVoipSwitchStateArray[i].unpack(ref srcBuf, cutVer);
		        if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		        {
					return @__ret;
		        }
			}


			return @__ret;
		}
		
	}

	/// <summary>
	/// Sent with a character id and a one-byte mask flag; its wire layout is identical to
	/// CSMatchVoipMaskRsp, so bytes packed by one unpack cleanly into the other.
	/// </summary>
	public class CSMatchVoipMaskReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
		public ushort wCharacterId;
		public sbyte chIsMask;
		public static readonly uint BASEVERSION = ((uint)(1));
		public static readonly uint CURRVERSION = ((uint)(1));
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return @__ret;
		}
		/// <summary>
		/// Byte-array wrapper with the same contract as the other messages: output parameters
		/// change only when packing succeeds.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer , int size , ref int usedSize , uint cutVer ) {
			if (((null == buffer) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer , size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet; 
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf , uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// CURRVERSION is 1, so every cutVer the caller passes ends up as 1 after this step.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			{
                // Character id first, then the mask byte; unpack reads them back in this order.
                @__ret = destBuf.writeUInt16(wCharacterId);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			{
                @__ret = destBuf.writeInt8(chIsMask);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			return @__ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer , int size , ref int usedSize , uint cutVer ) {
			if (((null == buffer) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer , size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// Assigned before iRet is checked, so it is set on both success and failure.
			usedSize = srcBuf.getUsedSize();
			return iRet; 
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf , uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			{
                @__ret = srcBuf.readUInt16(ref wCharacterId);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			{
                // A failure here leaves wCharacterId already overwritten with the newly read
                // value.
                @__ret = srcBuf.readInt8(ref chIsMask);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}


			return @__ret;
		}
		
	}

	/// <summary>
	/// Same two-field layout as CSMatchVoipMaskReq, with the character id followed by a one-byte
	/// mask value.
	/// </summary>
	public class CSMatchVoipMaskRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
		public ushort wCharacterId;
		public sbyte chIsMask;
		public static readonly uint BASEVERSION = ((uint)(1));
		public static readonly uint CURRVERSION = ((uint)(1));
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return @__ret;
		}
		/// <summary>
		/// Checks the array and size, packs through a TdrWriteBuf, and copies back the buffer and
		/// used size only on success.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer , int size , ref int usedSize , uint cutVer ) {
			if (((null == buffer) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer , size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet; 
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf , uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// Any cutVer of 0 or above 1 collapses to 1, the only layout this response has.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			{
                // Field order is the contract with unpack below; the stream has no tags to recover
                // from a mismatch.
                @__ret = destBuf.writeUInt16(wCharacterId);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			{
                @__ret = destBuf.writeInt8(chIsMask);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			return @__ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer , int size , ref int usedSize , uint cutVer ) {
			if (((null == buffer) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer , size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// Reported whether or not unpack succeeded.
			usedSize = srcBuf.getUsedSize();
			return iRet; 
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf , uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			{
                // Reads mirror pack: the 16-bit id, then the signed mask byte.
                @__ret = srcBuf.readUInt16(ref wCharacterId);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			{
                @__ret = srcBuf.readInt8(ref chIsMask);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}


			return @__ret;
		}
		
	}

	/// <summary>
	/// Carries a character id and a one-byte active flag; its wire layout matches
	/// CSMatchVoipInGameActiveReq byte for byte.
	/// </summary>
	public class CSMatchVoipInGameActiveNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
		public ushort wCharacterId;
		public sbyte chIsActive;
		public static readonly uint BASEVERSION = ((uint)(1));
		public static readonly uint CURRVERSION = ((uint)(1));
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return @__ret;
		}
		/// <summary>
		/// On any error the caller's buffer and usedSize are left untouched.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer , int size , ref int usedSize , uint cutVer ) {
			if (((null == buffer) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer , size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet; 
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf , uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// With CURRVERSION 1, both cutVer 0 and cutVer 7 become 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			{
                @__ret = destBuf.writeUInt16(wCharacterId);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			{
                // chIsActive is one signed byte, so a value outside -128 to 127 cannot be
                // represented.
                @__ret = destBuf.writeInt8(chIsActive);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			return @__ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer , int size , ref int usedSize , uint cutVer ) {
			if (((null == buffer) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer , size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// Set even after a failed read.
			usedSize = srcBuf.getUsedSize();
			return iRet; 
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf , uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			{
                @__ret = srcBuf.readUInt16(ref wCharacterId);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			{
                // If this read fails, wCharacterId keeps the value just read while chIsActive
                // keeps its previous one.
                @__ret = srcBuf.readInt8(ref chIsActive);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}


			return @__ret;
		}
		
	}

	/// <summary>
	/// Same id-plus-active-byte layout as CSMatchVoipInGameActiveNotify.
	/// </summary>
	public class CSMatchVoipInGameActiveReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
		public ushort wCharacterId;
		public sbyte chIsActive;
		public static readonly uint BASEVERSION = ((uint)(1));
		public static readonly uint CURRVERSION = ((uint)(1));
		public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return @__ret;
		}
		/// <summary>
		/// Same buffer checks as every other message: null, empty, or a size beyond the array
		/// returns TDR_ERR_INVALID_BUFFER_PARAMETER.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer , int size , ref int usedSize , uint cutVer ) {
			if (((null == buffer) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer , size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet; 
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf , uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			{
                // Packing stops at the first write error and returns it, leaving any later field
                // unwritten.
                @__ret = destBuf.writeUInt16(wCharacterId);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			{
                @__ret = destBuf.writeInt8(chIsActive);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			return @__ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer , int size , ref int usedSize , uint cutVer ) {
			if (((null == buffer) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer , size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// Reported for success and failure alike.
			usedSize = srcBuf.getUsedSize();
			return iRet; 
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf , uint cutVer ) {
			tsf4g_tdr_csharp.TdrError.ErrorType @__ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
		
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
		
			{
                @__ret = srcBuf.readUInt16(ref wCharacterId);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}

			{
                // The last field; after it the read buffer sits just past this message, so a
                // following message can be read from the same TdrReadBuf.
                @__ret = srcBuf.readInt8(ref chIsActive);
                if (@__ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
					return @__ret;
				}

			}


			return @__ret;
		}
		
	}
}
