/*
 * Converts a role-creation request, a single fixed-capacity byte name, to and from the TDR wire
 * format. The byte[] overloads check the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf
 * and hand off to the buffer overloads, which do the work. On the wire the name is a 4-byte
 * length, then the name bytes, then one zero byte. Pack reserves the length slot first and fills
 * it in once the name is written. BASEVERSION and CURRVERSION are both 1, so every cutVer passed
 * in ends up as 1.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol {
    public class CSCreateRoleReq : tsf4g_csharp_interface, IPackable, IUnpackable {
        public CSCreateRoleReq()
        {
            // the constructor of szRoleName
            szRoleName = new byte[32];
        }
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        /// <summary>
        /// Capacity of the name in bytes, terminator included. Pack rejects a cstrlen of 32 or
        /// more, and unpack rejects a length prefix above 32.
        /// </summary>
        public static readonly UInt32 LENGTH_szRoleName = 32;
        //成员变量定义
        public byte[] szRoleName;
        //成员变量声明结束
        //成员方法定义
        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            //成员变量构造函数为空，跳过
            return ret;
        }
        /// <summary>
        /// Fails with the invalid-buffer error for a null or empty array, or for a size beyond the
        /// array's length. buffer and usedSize are written back only when packing succeeds, so
        /// after a failure usedSize still holds what the caller passed.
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
            
            // A cutVer of 0, or one above CURRVERSION, is treated as the current version.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            
            // Keeps the offset of the 4-byte length slot so it can be back-filled once the name's
            // size is known.
            int iUsedSizePos = destBuf.getUsedSize();
            ret = destBuf.reserve(sizeof(UInt32));
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // The length is measured from here, so it counts only the name bytes and the zero
            // byte, not the 4-byte prefix.
            int iBeginPos = destBuf.getUsedSize();
            
            
            int iRecordLen = TdrTypeUtil.cstrlen(szRoleName);
            // A cstrlen of 31 passes and 32 fails, so at most 31 bytes plus the zero byte go out,
            // matching the 32-byte capacity.
            if (iRecordLen >= LENGTH_szRoleName)   // 超过最大长度
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            ret = destBuf.writeCString(szRoleName,iRecordLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // The terminating zero is written separately and is included in the length that unpack
            // checks.
            ret = destBuf.writeUInt8(0);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            UInt32 nLen = (UInt32)(destBuf.getUsedSize() - iBeginPos);
            // Back-fills the reserved slot at its saved offset; the write position itself stays
            // after the name.
            ret = destBuf.writeUInt32(nLen, iUsedSizePos);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            
            return ret;
        }
        /// <summary>
        /// usedSize is set whether or not unpacking succeeded, reporting how far srcBuf was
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
            
            
            UInt32 nLen = 0;
            ret = srcBuf.readUInt32(ref nLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // This is checked before any allocation, so a prefix larger than the remaining data
            // fails without resizing szRoleName.
            if (nLen > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            
            // The existing array is reused when it is already long enough. A new one is allocated
            // only for a length between its current size and 32.
            if (nLen > szRoleName.GetLength(0)) {
                if (nLen <= LENGTH_szRoleName) {
                    szRoleName = new byte[nLen];
                } else {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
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
