/*
 * Serializes three message types to and from the TDR binary format. The first is an int32 index
 * followed by a nested LansOptKOFBrief. The second is a request that wraps exactly one such
 * index/brief pair. The third is a notification carrying two int32 values, a nested PVPLansOptKOF
 * and, from version 627 on, a counted list of at most 16 LmtTimeFreeLans entries. Each class has a
 * byte-array pack/unpack pair that wraps the caller's array in a TdrWriteBuf or TdrReadBuf and
 * calls the buffer-based pair, and nested types are packed through that same buffer so one cursor
 * runs through the whole message. Unpack must read fields in exactly the order pack writes them,
 * because nothing on the wire marks where one field ends except the counts.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;
    
    /// <summary>
    /// Pairs an int32 index with a LansOptKOFBrief. On the wire the index comes first and the brief
    /// follows at once with no length prefix, so the size of this record depends only on what the
    /// nested pack writes.
    /// </summary>
    public class PVPLansOptInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Allocates stTarget up front so pack and unpack can call into it directly; if it is set
        /// to null afterwards, either call throws instead of returning an error code.
        /// </summary>
        public PVPLansOptInfo()
        {
            this.iIndex = 0;
            this.stTarget = new protocol.LansOptKOFBrief();
        }
        /// <summary>
        /// Both versions are 1, so any cutVer passed in ends up as 1 and no field in this class is
        /// version-gated.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Does no work and always reports TDR_NO_ERROR; field defaults come from the constructor
        /// instead.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }
        /// <summary>
        /// Entry point for callers holding a raw byte array: size is how many bytes of buffer may
        /// be used, and usedSize receives the number of bytes written. On failure neither buffer
        /// nor usedSize is assigned.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array and a size larger than the array; a size of 0 on a
            // non-empty array passes this check and is left to the write buffer to handle.
            if((null == buffer ) || (0 == buffer.GetLength(0)) || ((int)size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == terr)
            {
                // buffer is reassigned from the write buffer, and usedSize is set, only when the
                // whole pack succeeded.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return terr;
        }
        /// <summary>
        /// Buffer-based form, used both by the wrapper above and by enclosing messages, so the
        /// fields land at the current cursor of a shared buffer.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 means the current version, and any value above CURRVERSION is lowered
            // to it; for example, cutVer 5 becomes 1 here.
            if(0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // The index is written first; if this write fails, the nested brief is never attempted
            // and the error is returned unchanged.
            terr = destBuf.writeInt32(iIndex);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = stTarget.pack(ref destBuf, cutVer);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            return terr;
        }
        /// <summary>
        /// Unlike pack, this assigns usedSize even when unpacking fails, so it then reports how far
        /// the read got before the error.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if((null == buffer ) || (0 == buffer.GetLength(0)) || ((int)size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return terr;
        }
        /// <summary>
        /// Reads fields in the same order pack writes them. Fields read before an error keep their
        /// new values, so a failed unpack can leave the object partly overwritten.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if(0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            terr = srcBuf.readInt32(ref iIndex);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            // The nested brief reads from the same cursor, right after the index, and receives the
            // already-clamped cutVer.
            terr = stTarget.unpack(ref srcBuf, cutVer);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            return terr;
        }
        /// <summary>
        /// Stored on the wire as a plain int32; no range check is applied in either direction.
        /// </summary>
        public int iIndex;
        /// <summary>
        /// Must be non-null before pack or unpack; unpack fills the existing instance rather than
        /// creating a new one.
        /// </summary>
        public LansOptKOFBrief stTarget;
    }
    /// <summary>
    /// Request body made up solely of one PVPLansOptInfo, so its encoding is byte-for-byte the
    /// encoding of stPVPLansOptList at the same cutVer.
    /// </summary>
    public class CSPVPLansOptKOFChgReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public CSPVPLansOptKOFChgReq()
        {
            this.stPVPLansOptList = new protocol.PVPLansOptInfo();
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if((null == buffer ) || (0 == buffer.GetLength(0)) || ((int)size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == terr)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return terr;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if(0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // The whole request is delegated to the inner object, and any error from it is passed
            // back unchanged.
            terr = stPVPLansOptList.pack(ref destBuf, cutVer);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            return terr;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if((null == buffer ) || (0 == buffer.GetLength(0)) || ((int)size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return terr;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if(0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            terr = stPVPLansOptList.unpack(ref srcBuf, cutVer);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            return terr;
        }
        /// <summary>
        /// Holds one PVPLansOptInfo, not a collection; the constructor allocates it, and unpack
        /// writes into that same instance.
        /// </summary>
        public PVPLansOptInfo stPVPLansOptList;
    }
    /// <summary>
    /// Notification holding two int32 values, a nested PVPLansOptKOF and a version-gated, counted
    /// list of LmtTimeFreeLans entries.
    /// </summary>
    public class CSPVPLansOptKOFChgNtf : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Preallocates all 16 entries so pack accepts any count from 0 to 16 without resizing;
        /// unpack later replaces the array with one of exactly the received length.
        /// </summary>
        public CSPVPLansOptKOFChgNtf()
        {
            this.iEno = 0;
            this.iPVPLansCount = 0;
            this.stCurPVPLansOptKOF = new protocol.PVPLansOptKOF();
            this.iLmtTimeFreeCnt = 0;
            this.astLmtTimeFreeDetail = new protocol.LmtTimeFreeLans[16];
            for (int i=0; i<16; ++i )
            	this.astLmtTimeFreeDetail[i] = new protocol.LmtTimeFreeLans();
        }
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// CURRVERSION 637 is used when cutVer is 0. The two VERSION_ constants make 627 the first
        /// version whose encoding includes the free-entry count and list.
        /// </summary>
        public static readonly uint CURRVERSION = 637;
        public static readonly uint VERSION_iLmtTimeFreeCnt = 627;
        public static readonly uint VERSION_astLmtTimeFreeDetail = 627;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if((null == buffer ) || (0 == buffer.GetLength(0)) || ((int)size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);
            if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == terr)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return terr;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // For example, cutVer 0 or 700 becomes 637 and every field is written. cutVer 600
            // stays 600, which is below 627, so only iEno, iPVPLansCount and stCurPVPLansOptKOF
            // are written.
            if(0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            terr = destBuf.writeInt32(iEno);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = destBuf.writeInt32(iPVPLansCount);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = stCurPVPLansOptKOF.pack(ref destBuf, cutVer);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            // The count is written before it is validated below, so a count outside the allowed
            // range causes an error return after the count is already in destBuf.
            if(VERSION_iLmtTimeFreeCnt <= cutVer)
            {
                terr = destBuf.writeInt32(iLmtTimeFreeCnt);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
            if(VERSION_astLmtTimeFreeDetail <= cutVer)
            {
                // The count must lie in 0..16 and may not exceed the actual array length, which
                // can be below 16 after an unpack. For example, after 3 entries are unpacked,
                // packing with iLmtTimeFreeCnt 5 returns TDR_ERR_VAR_ARRAY_CONFLICT.
                if(0 > iLmtTimeFreeCnt)
                {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }
                if(16 < iLmtTimeFreeCnt)
                {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                if(System.Convert.ToInt32(astLmtTimeFreeDetail.Length) < iLmtTimeFreeCnt)
                {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
                }
                // Only the first iLmtTimeFreeCnt entries are written, with no per-entry prefix, so
                // the reader relies on the count alone to know where the list ends.
                for (int i=0; i<iLmtTimeFreeCnt; ++i)
                {
                    terr = astLmtTimeFreeDetail[i].pack(ref destBuf, cutVer);
                    if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                    {
                        return terr;
                    }
                }
            }
            return terr;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if((null == buffer ) || (0 == buffer.GetLength(0)) || ((int)size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return terr;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Data from older senders is read with a smaller cutVer; with cutVer 600, the input is
            // expected to end after stCurPVPLansOptKOF.
            if(0 == cutVer || CURRVERSION < cutVer )
            {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            terr = srcBuf.readInt32(ref iEno);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = srcBuf.readInt32(ref iPVPLansCount);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = stCurPVPLansOptKOF.unpack(ref srcBuf, cutVer);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            if(VERSION_iLmtTimeFreeCnt <= cutVer)
            {
                terr = srcBuf.readInt32(ref iLmtTimeFreeCnt);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
            else
            {
                // Before version 627 the count is not on the wire, so it is forced to 0 rather
                // than keeping a value left over from earlier use of this object.
                iLmtTimeFreeCnt = 0;
            }
            if(VERSION_astLmtTimeFreeDetail <= cutVer)
            {
                // The range is checked before allocation, so a corrupt count such as -1 or 1000 is
                // rejected without creating an array.
                if(0 > iLmtTimeFreeCnt)
                {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }
                if(16 < iLmtTimeFreeCnt)
                {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                // The array is replaced with one of exactly iLmtTimeFreeCnt fresh entries; for
                // example, a count of 3 yields a length-3 array, and earlier entries are
                // discarded.
                astLmtTimeFreeDetail = new LmtTimeFreeLans[iLmtTimeFreeCnt];
            	for (int i=0; i<iLmtTimeFreeCnt; ++i )
            		astLmtTimeFreeDetail[i] = new protocol.LmtTimeFreeLans();
                for (int i=0; i<iLmtTimeFreeCnt; ++i)
                {
                    terr = astLmtTimeFreeDetail[i].unpack(ref srcBuf, cutVer);
                    if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                    {
                        return terr;
                    }
                }
            }
            else
            {
                // This branch runs when cutVer is below 627. The count was set to 0 above, so
                // these checks pass, the loop does nothing, and the existing array is left
                // untouched.
                if(0 > iLmtTimeFreeCnt)
                {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }
                if(16 < iLmtTimeFreeCnt)
                {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                for (int i=0; i<iLmtTimeFreeCnt; ++i)
                {
                    terr = astLmtTimeFreeDetail[i].construct();
                    if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                    {
                    	return terr;
                    }
                }
            }
            return terr;
        }
        public int iEno;
        public int iPVPLansCount;
        public PVPLansOptKOF stCurPVPLansOptKOF;
        /// <summary>
        /// Number of meaningful leading entries in astLmtTimeFreeDetail; valid values are 0..16,
        /// and the value may not exceed the array length.
        /// </summary>
        public int iLmtTimeFreeCnt;
        /// <summary>
        /// Its length is 16 after construction but equals the last received count after an unpack;
        /// entries beyond iLmtTimeFreeCnt are never serialized.
        /// </summary>
        public LmtTimeFreeLans[] astLmtTimeFreeDetail;
    }
}
