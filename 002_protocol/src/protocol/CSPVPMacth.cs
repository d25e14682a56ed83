/*
 * Encodes and decodes gift-invitation records in the TDR binary format. GiftReceiveInfo is a fixed
 * run of an int32 level and two signed bytes. GiftInvitationInfo writes a uint64 id, then two
 * length-prefixed, zero-terminated byte strings capped at 32 and 256 bytes including the
 * terminator, then an int32 count followed by that many GiftReceiveInfo records, at most 10. As
 * elsewhere, the byte-array pack/unpack wraps the array in a buffer object and calls the buffer
 * form, and each GiftReceiveInfo is packed through the invitation's own buffer so all records
 * share one cursor. Unpack checks every length and count read from the input before using it.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;
    
    /// <summary>
    /// Fixed-layout record: iLevel, then chIsPass, then chIsReceive, with no prefix or count, so
    /// every instance encodes to the same number of bytes.
    /// </summary>
    public class GiftReceiveInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public GiftReceiveInfo()
        {
            this.iLevel = 0;
            this.chIsPass = ((sbyte)(0));
            this.chIsReceive = ((sbyte)(0));
        }
        /// <summary>
        /// Both versions are 1, so cutVer always settles at 1 and no field is version-gated.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return terr;
        }
        /// <summary>
        /// Same contract as the other wrappers: buffer and usedSize are assigned only when packing
        /// succeeds.
        /// </summary>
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
        /// <summary>
        /// Called once per record from GiftInvitationInfo.pack, so the bytes written here follow
        /// directly after the previous record in the shared buffer.
        /// </summary>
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
            terr = destBuf.writeInt32(iLevel);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            // Both sbyte fields go out through writeInt8 and come back through readInt8. If either
            // side changes width, every following record in an invitation's list is read out of
            // alignment.
            terr = destBuf.writeInt8(chIsPass);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = destBuf.writeInt8(chIsReceive);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            return terr;
        }
        /// <summary>
        /// usedSize is assigned even when the read fails, reporting how far decoding got.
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
        /// Fields read before a failure keep their new values, so a failed unpack can leave the
        /// record partly overwritten.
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
            terr = srcBuf.readInt32(ref iLevel);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = srcBuf.readInt8(ref chIsPass);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = srcBuf.readInt8(ref chIsReceive);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            return terr;
        }
        public int iLevel;
        public sbyte chIsPass;
        public sbyte chIsReceive;
    }
    /// <summary>
    /// Invitation record made of a uint64 id, a name and an image URL stored as zero-terminated
    /// byte arrays, and up to 10 GiftReceiveInfo records counted by iReceiveInfoNum.
    /// </summary>
    public class GiftInvitationInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Preallocates the name and URL arrays at their maximum sizes and all 10 receive records,
        /// so pack works with any count from 0 to 10.
        /// </summary>
        public GiftInvitationInfo()
        {
            this.ullInviteeId = 0;
            this.szName = new byte[32];
            this.szHeadImgUrl = new byte[256];
            this.iReceiveInfoNum = 0;
            this.astReceiveInfo = new protocol.GiftReceiveInfo[10];
            for (int i=0; i<10; ++i )
            	this.astReceiveInfo[i] = new protocol.GiftReceiveInfo();
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Upper bounds, terminator included, for the decoded string arrays; unpack uses them to
        /// decide whether a longer incoming string may grow the array.
        /// </summary>
        public static readonly uint LENGTH_szName = 32;
        public static readonly uint LENGTH_szHeadImgUrl = 256;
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
            terr = destBuf.writeUInt64(ullInviteeId);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            // Length-prefix pattern: remember the current offset, reserve 4 bytes, write the
            // string and a terminating zero, then store the byte count at the remembered offset.
            // For example, if cstrlen reports 3 for szName, 3 bytes plus a zero are written,
            // cursize1 is 4, and 4 goes into the reserved slot.
            int bucnt1 = destBuf.getUsedSize();
            terr = destBuf.reserve(4);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            int bsize1 = destBuf.getUsedSize();
            int strsize1 = TdrTypeUtil.cstrlen(szName);
            // The terminator would push a 32-byte string past LENGTH_szName, so the longest name
            // accepted here is 31 bytes.
            if(strsize1 >= 32)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            terr = destBuf.writeCString(szName, strsize1);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = destBuf.writeUInt8(0);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            int cursize1 = destBuf.getUsedSize()-bsize1;
            // Writes cursize1 at offset bucnt1, the slot reserved above, so the prefix sits in
            // front of the string it measures.
            terr = destBuf.writeUInt32((uint)cursize1, bucnt1);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            int bucnt2 = destBuf.getUsedSize();
            terr = destBuf.reserve(4);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            int bsize2 = destBuf.getUsedSize();
            // Same pattern for the URL; with the 256 limit, the longest accepted URL is 255 bytes
            // plus the terminator.
            int strsize2 = TdrTypeUtil.cstrlen(szHeadImgUrl);
            if(strsize2 >= 256)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            terr = destBuf.writeCString(szHeadImgUrl, strsize2);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            terr = destBuf.writeUInt8(0);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            int cursize2 = destBuf.getUsedSize()-bsize2;
            terr = destBuf.writeUInt32((uint)cursize2, bucnt2);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            // The count is written before its range is checked, so for a count outside 0..10 the
            // error comes back after the count is already in destBuf.
            terr = destBuf.writeInt32(iReceiveInfoNum);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            if(0 > iReceiveInfoNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if(10 < iReceiveInfoNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // astReceiveInfo can be shorter than 10 after an unpack; for example, it has length 2
            // after two records were received, and packing a count of 3 then fails with
            // TDR_ERR_VAR_ARRAY_CONFLICT.
            if(System.Convert.ToInt32(astReceiveInfo.Length) < iReceiveInfoNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Records follow the count back to back with no per-record prefix; only the first
            // iReceiveInfoNum entries are written.
            for (int i=0; i<iReceiveInfoNum; ++i)
            {
                terr = astReceiveInfo[i].pack(ref destBuf, cutVer);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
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
        /// <summary>
        /// Mirrors pack exactly: id, name prefix and bytes, URL prefix and bytes, count, then
        /// records. Fields read before an error keep their new values.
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
            terr = srcBuf.readUInt64(ref ullInviteeId);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            uint bsize1 = 0;
            // Reads the prefix that pack stored in its reserved slot; the value counts the
            // terminator.
            terr = srcBuf.readUInt32(ref bsize1);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            // Checked against the bytes remaining before anything is allocated, so a prefix larger
            // than the remaining input fails with TDR_ERR_SHORT_BUF_FOR_READ.
            if(bsize1 > srcBuf.getLeftSize())
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // The array only grows, and only up to 32: a prefix of 40 is refused, while a shorter
            // incoming name keeps the existing, longer array.
            if(bsize1 > szName.GetLength(0))
            {
                if(bsize1 <= LENGTH_szName)
                {
                    szName = new byte[bsize1];
                }
                else
                {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            // A zero prefix is refused because even an empty name carries its terminator, so the
            // smallest valid prefix is 1.
            if(System.Convert.ToUInt32(1) > bsize1)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            terr = srcBuf.readCString(ref szName, (int)bsize1);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            // The last byte covered by the prefix must be zero, and cstrlen plus one must equal
            // the prefix. For example, a prefix of 4 passes only if cstrlen reports 3; otherwise
            // TDR_ERR_STR_LEN_CONFLICT is returned.
            if(szName[((int)bsize1)-1]!='\0')
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            int strsize1 = TdrTypeUtil.cstrlen(szName)+1;
            if( strsize1 != bsize1)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            uint bsize2 = 0;
            // The URL goes through the same checks, with LENGTH_szHeadImgUrl, 256, as the cap for
            // growing the array.
            terr = srcBuf.readUInt32(ref bsize2);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            if(bsize2 > srcBuf.getLeftSize())
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            if(bsize2 > szHeadImgUrl.GetLength(0))
            {
                if(bsize2 <= LENGTH_szHeadImgUrl)
                {
                    szHeadImgUrl = new byte[bsize2];
                }
                else
                {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            if(System.Convert.ToUInt32(1) > bsize2)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            terr = srcBuf.readCString(ref szHeadImgUrl, (int)bsize2);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            if(szHeadImgUrl[((int)bsize2)-1]!='\0')
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            int strsize2 = TdrTypeUtil.cstrlen(szHeadImgUrl)+1;
            if( strsize2 != bsize2)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            terr = srcBuf.readInt32(ref iReceiveInfoNum);
            if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
            {
                return terr;
            }
            // The count must be within 0..10 before the array is rebuilt, so a corrupt value never
            // drives an allocation.
            if(0 > iReceiveInfoNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if(10 < iReceiveInfoNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Replaced with exactly iReceiveInfoNum fresh records, so after unpack the array
            // length equals the received count rather than 10.
            astReceiveInfo = new GiftReceiveInfo[iReceiveInfoNum];
        	for (int i=0; i<iReceiveInfoNum; ++i )
        		astReceiveInfo[i] = new protocol.GiftReceiveInfo();
            for (int i=0; i<iReceiveInfoNum; ++i)
            {
                terr = astReceiveInfo[i].unpack(ref srcBuf, cutVer);
                if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != terr)
                {
                    return terr;
                }
            }
            return terr;
        }
        public ulong ullInviteeId;
        /// <summary>
        /// Holds the name as zero-terminated bytes; pack writes only the bytes before the
        /// terminator that cstrlen finds, then adds one zero of its own.
        /// </summary>
        public byte[] szName;
        public byte[] szHeadImgUrl;
        /// <summary>
        /// Number of meaningful leading entries in astReceiveInfo; valid values are 0..10, and the
        /// value may not exceed the array length.
        /// </summary>
        public int iReceiveInfoNum;
        public GiftReceiveInfo[] astReceiveInfo;
    }
}
