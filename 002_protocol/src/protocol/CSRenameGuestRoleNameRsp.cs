/*
 * Encodes and decodes a reply carrying a single 32-bit result code, iEno, as a 4-byte integer
 * through TDR buffers. The byte-array overloads check the buffer, wrap it and call the buffer
 * overloads. Those clamp cutVer to version 1 before writing or reading the integer.
 */
namespace protocol
{
	using System;
	using tsf4g_tdr_csharp;
	
	public class CSRenameGuestRoleNameRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSRenameGuestRoleNameRsp ()
		{
		}
		
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		       public Int32 iEno;

        //construct协议
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
           

            
            return iRet;
        }

        //pack协议
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
        {
            if ((null == buffer) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            
            TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
            
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
        
            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 or above 1 becomes 1, the only version this type has.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            #region 基本变量赋值
iRet = destBuf.writeInt32(iEno);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
#endregion

            return iRet;
        }

        //unpack协议
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
        {
            if ((null == buffer) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            
            TdrReadBuf srcBuf=new TdrReadBuf(ref buffer, size);
            
            TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);
        
            // usedSize is set even when the read failed.
            usedSize = srcBuf.getUsedSize();
        
            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            
                #region 基本变量赋值
// The error from readInt32 is returned unchanged, and there are no further fields to read.
iRet = srcBuf.readInt32(ref iEno);

if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
#endregion
        
            return iRet;
        }

	}
}
