/*
 * Serializes two role-related records in the TDR buffer format. EmployFriendRoleNode is flat: a
 * 64-bit id, a signed count and an unsigned time, written and read in that order.
 * EmployFriendDetail writes a 64-bit role id, then hands the same stream and its clamped cutVer to
 * three nested records, a TeamMemberDetail and two WeaponDetail values. Their bytes therefore
 * follow the id in sequence. The byte-array overloads only validate the array and wrap it for the
 * stream overloads.
 */
using tsf4g_tdr_csharp;

namespace protocol {
    public class EmployFriendRoleNode : tsf4g_csharp_interface, IPackable, IUnpackable {
        /// <summary>
        /// Carried as an unsigned 64-bit value through writeUInt64 and readUInt64.
        /// </summary>
        public ulong ullGID;
        public int iCount;
        public uint dwUpTime;

        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public TdrError.ErrorType construct() {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }
        /// <summary>
        /// Checks the array and size first; buffer and usedSize change only when pack succeeds.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);	
        
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        public TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // cutVer 0 or anything above 1 becomes 1, and the BASEVERSION check below compares
            // against that result.
            if (cutVer == 0 || EmployFriendRoleNode.CURRVERSION < cutVer)
            {
                cutVer = EmployFriendRoleNode.CURRVERSION;
            }
            if (EmployFriendRoleNode.BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            // Field order in the data is ullGID, iCount, dwUpTime, and it must match the reads in
            // unpack.
            iRet = destBuf.writeUInt64(this.ullGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(this.iCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeUInt32(this.dwUpTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

        /// <summary>
        /// usedSize is set from the reader even when the inner unpack reports an error.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);	
        
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        
        public TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || EmployFriendRoleNode.CURRVERSION < cutVer) {
                cutVer = EmployFriendRoleNode.CURRVERSION;
            }
            if (EmployFriendRoleNode.BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
         
            // Reading stops at the first failure, leaving the remaining fields as they were before
            // the call.
            iRet = srcBuf.readUInt64(ref this.ullGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref this.iCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readUInt32(ref this.dwUpTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }
    }

    /// <summary>
    /// Bundles a role id with a member record and two weapon records. CURRVERSION is 497 while
    /// BASEVERSION stays 1, so any cutVer from 1 to 497 passes through unchanged.
    /// </summary>
    public class EmployFriendDetail : tsf4g_csharp_interface, IPackable, IUnpackable {
        public ulong ullRoleId;
        public TeamMemberDetail stMember;
        public WeaponDetail stMainHand;
        public WeaponDetail stOfHand;

        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)497;
        /// <summary>
        /// Creates all three nested members, so pack and unpack can call into them on a new object.
        /// </summary>
        public EmployFriendDetail() {
            stMember = new TeamMemberDetail();
            stMainHand = new WeaponDetail();
            stOfHand = new WeaponDetail();
        }
        public TdrError.ErrorType construct() {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);	
        
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        public TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // cutVer 0 or anything above 497 becomes 497; for example, cutVer 1000 becomes 497 and
            // cutVer 200 stays 200. The nested records receive this clamped value, not the
            // caller's.
            if (cutVer == 0 || EmployFriendDetail.CURRVERSION < cutVer)
            {
                cutVer = EmployFriendDetail.CURRVERSION;
            }
            if (EmployFriendDetail.BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            iRet = destBuf.writeUInt64(this.ullRoleId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The nested records are packed in the fixed order member, main hand, off hand. unpack
            // reads them back in that order, and the two WeaponDetail values can be told apart
            // only by position.
            iRet = this.stMember.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = this.stMainHand.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = this.stOfHand.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);	
        
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        
        /// <summary>
        /// Nested records are unpacked into the existing instances from the constructor, so a
        /// failure in a later one leaves the earlier ones already overwritten.
        /// </summary>
        public TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || EmployFriendDetail.CURRVERSION < cutVer) {
                cutVer = EmployFriendDetail.CURRVERSION;
            }
            if (EmployFriendDetail.BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
         
            iRet = srcBuf.readUInt64(ref this.ullRoleId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = this.stMember.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = this.stMainHand.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = this.stOfHand.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }
    }
}
