/*
 * Converts a role-creation response, a signed 32-bit iEno and a fixed-capacity byte name, to and
 * from the TDR wire format. The byte[] overloads validate the caller's array, wrap it in a
 * TdrWriteBuf or TdrReadBuf and delegate to the buffer overloads. On the wire iEno comes first,
 * then a 4-byte length, the name bytes and a zero byte. Pack back-fills the reserved length slot
 * after writing the name; unpack reads in the same order and checks the length against the name's
 * terminator. BASEVERSION and CURRVERSION are both 1, so every cutVer ends up as 1.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol {
    public class CSCreateRoleRes : tsf4g_csharp_interface, IPackable, IUnpackable {
        public CSCreateRoleRes()
        {
            // the constructor of szRoleName
            szRoleName = new byte[32];
        }
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        /// <summary>
        /// Name capacity in bytes, including the zero terminator. Pack allows a cstrlen of at most
        /// 31, and unpack allows a length prefix of at most 32.
        /// </summary>
        public static readonly UInt32 LENGTH_szRoleName = 32;
        //成员变量定义
        public Int32 iEno;
        public byte[] szRoleName;
        //成员变量声明结束
        //成员方法定义
        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            //成员变量构造函数为空，跳过
            return ret;
        }
        /// <summary>
        /// Rejects a null or empty array, or a size larger than the array. Only a successful pack
        /// writes back buffer and usedSize, so a failed call leaves usedSize unchanged.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            
            if((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
            
        }
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            // A cutVer of 0, or any value above 1, is treated as version 1.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            
            // iEno goes out ahead of the name's length prefix, and unpack must read it in the same
            // position.
            ret = destBuf.writeInt32(iEno);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // Records where the 4-byte length slot sits, after iEno, so it can be filled in once
            // the name has been written.
            int iUsedSizePos = destBuf.getUsedSize();
            ret = destBuf.reserve(sizeof(UInt32));
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // The length is taken from this point, so it covers the name and its zero byte but not
            // the prefix.
            int iBeginPos = destBuf.getUsedSize();
            
            
            int iRecordLen = TdrTypeUtil.cstrlen(szRoleName);
            // A cstrlen of 32 or more is rejected; 31 bytes plus the terminator exactly fill the
            // 32-byte capacity.
            if (iRecordLen >= LENGTH_szRoleName)   // 超过最大长度
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            ret = destBuf.writeCString(szRoleName,iRecordLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // Writes the terminator explicitly; unpack later requires the last counted byte to be
            // this zero.
            ret = destBuf.writeUInt8(0);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            UInt32 nLen = (UInt32)(destBuf.getUsedSize() - iBeginPos);
            // Writes the measured length into the reserved slot without moving the write position.
            ret = destBuf.writeUInt32(nLen, iUsedSizePos);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            
            return ret;
        }
        /// <summary>
        /// usedSize is updated even on failure, so the caller can see how much of the buffer was
        /// consumed.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            
            if((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
            
        }
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            
            // If iEno cannot be read, unpacking stops before the name is touched.
            ret = srcBuf.readInt32(ref iEno);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            UInt32 nLen = 0;
            ret = srcBuf.readUInt32(ref nLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // Checked before any allocation, so a length prefix that overruns the remaining data
            // fails with szRoleName untouched.
            if (nLen > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            
            // The array grows only when the length exceeds its current size, and never past 32; a
            // shorter name is read into the existing array.
            if (nLen > szRoleName.GetLength(0)) {
                if (nLen <= LENGTH_szRoleName) {
                    szRoleName = new byte[nLen];
                } else {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            // A zero length is rejected because even an empty name carries its terminator.
            if (nLen < 1)   // 小于字符串类型的最小长度
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            ret = srcBuf.readCString(ref szRoleName,(int)nLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // 输入的数组长度小于字符串长度，出错
            if (szRoleName[nLen - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // The first zero must be the last byte read: nLen 6 succeeds only if cstrlen reports
            // 5, so a zero earlier in the data gives a length conflict.
            int iRecordLen = TdrTypeUtil.cstrlen(szRoleName) + 1;
            if (nLen != (UInt32)iRecordLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            
            return ret;
        }
        //成员方法声明结束
    }
    
}
