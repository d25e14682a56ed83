/*
 * Serializes a notice holding up to five per-character records to and from a byte buffer. Each
 * record is a character id and a remaining time value. MultiPveAllDeadDesc encodes one record as a
 * ushort followed by an int. CSMultiPveAllDeadEndNotify writes an int count and then that many
 * records, handing each record the same buffer object so the cursor moves on through the whole
 * message. Both classes have a byte[] entry point that wraps the array in a TDR read or write
 * buffer, and a buffer entry point that does the field work. Failures come back as TDR error
 * codes, and the first failing field ends the walk.
 */
using System;

namespace protocol
{
[Serializable]
public class MultiPveAllDeadDesc : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable
, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// Written and read first, as a ushort, so the declaration order here matches the order of the
	/// encoded data.
	/// </summary>
	public ushort wCharacterId;
	public int iLeftAutoLiveTime;
		public MultiPveAllDeadDesc()
		{
		}
		/// <summary>
		/// Both versions are 1, so this record has a single layout whatever cutVer a caller passes.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		    public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
    {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }
            /// <summary>
            /// Rejects a null or empty array, or a size larger than the array, before encoding
            /// anything. buffer and usedSize are updated only when packing succeeds, so on error
            /// usedSize keeps the caller's value.
            /// </summary>
            public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
        {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0, or one above CURRVERSION, selects the newest layout. For example, 0
			// and 7 both become 1 here.
			if( cutVer == 0 || cutVer > CURRVERSION ) 
			{
				cutVer = CURRVERSION;
			}
			if ( cutVer < BASEVERSION )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Each write returns at its first error, and fields written before it stay in the
			// buffer.
			ret = destBuf.writeUInt16( wCharacterId ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt32( iLeftAutoLiveTime ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			return ret;
		}
        /// <summary>
        /// Unlike pack, this sets usedSize even when decoding fails, so it shows how far the reader
        /// got before the error.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || cutVer > CURRVERSION ) 
			{
				cutVer = CURRVERSION;
			}
			if ( cutVer < BASEVERSION )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Reads must follow pack's order, character id then time value, because nothing in the
			// data marks which field is which.
			ret = srcBuf.readUInt16( ref wCharacterId ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iLeftAutoLiveTime ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			return ret;
		}
}


[Serializable]
public class CSMultiPveAllDeadEndNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable
, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// Number of valid records. Only this many are written or read, and pack ignores any array
	/// slots past it.
	/// </summary>
	public int iCount;
	/// <summary>
	/// Its length can differ from iCount: the constructor makes five slots, while unpack resizes
	/// the array to exactly the decoded count.
	/// </summary>
	public MultiPveAllDeadDesc [] astMultiPveAllDeadEndInfo;
		public CSMultiPveAllDeadEndNotify()
		{
			// Pre-fills all five slots with empty records, so a sender can set fields and iCount
			// without allocating anything.
			astMultiPveAllDeadEndInfo = new MultiPveAllDeadDesc[5];
			for( int i = 0; i < 5; ++i )
			{
				astMultiPveAllDeadEndInfo[i] = new MultiPveAllDeadDesc();
			}
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		    public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
    {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }
            public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
        {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || cutVer > CURRVERSION ) 
			{
				cutVer = CURRVERSION;
			}
			if ( cutVer < BASEVERSION )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The count goes first so the reader knows how many records follow. The range checks
			// below run only after it has been written.
			ret = destBuf.writeInt32( iCount ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Rejects a count outside 0..5, and a count beyond the array's real length. For
			// example, iCount 3 with a two-slot array left by an earlier unpack returns
			// TDR_ERR_VAR_ARRAY_CONFLICT.
			if( iCount < 0 )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if(  iCount > 5 )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if(iCount > astMultiPveAllDeadEndInfo.Length ) 
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			// Records are written back to back with the same cutVer and no per-record length, so
			// the reader must decode them in exactly this sequence.
			for (int i=0;i<iCount;++i)
			{
				ret = astMultiPveAllDeadEndInfo[i].pack( ref destBuf,cutVer );
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}



			return ret;
		}
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || cutVer > CURRVERSION ) 
			{
				cutVer = CURRVERSION;
			}
			if ( cutVer < BASEVERSION )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32( ref iCount ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The decoded count is checked against 0..5 before any allocation, so an out-of-range
			// value from the buffer never sizes the array.
			if( iCount < 0 )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if(  iCount > 5 )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Replaces the array with one exactly iCount long and drops the five preallocated
			// records. A count of 0 leaves an empty array.
			astMultiPveAllDeadEndInfo = new MultiPveAllDeadDesc[iCount];
			for (int i=0; i < iCount;++i)	
			{
				astMultiPveAllDeadEndInfo[i] = new MultiPveAllDeadDesc();
			}
			// All slots are created before any is decoded. If decoding stops at one record, the
			// records after it are empty objects rather than null.
			for (int i=0;i<iCount;++i)
			{
				ret = astMultiPveAllDeadEndInfo[i].unpack( ref srcBuf,cutVer );
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}


			return ret;
		}
}
}
