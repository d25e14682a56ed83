/*
 * Carries a one-byte operation code and an achievement ID and converts them to and from TDR
 * buffers. The byte-array overloads check the buffer, wrap it and call the buffer overloads. Those
 * clamp cutVer, then write or read chOp followed by iAchievementID. The read order must match the
 * write order exactly, because the fields carry no tags or lengths.
 */
namespace protocol
{
	using System;
	using tsf4g_tdr_csharp;
	
	public class CSAchievementReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSAchievementReq ()
		{
		}
		
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		       public sbyte chOp;
		       public Int32 iAchievementID;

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

            // A cutVer of 0 or above CURRVERSION is treated as CURRVERSION, so passing 0 packs
            // with version 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            #region 基本变量赋值
// Writes 5 bytes in all, 1 for chOp then 4 for iAchievementID. The first write that fails stops
// packing and its error is returned.
iRet = destBuf.writeInt8(chOp);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
iRet = destBuf.writeInt32(iAchievementID);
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
        
            // usedSize is set whether or not decoding succeeded.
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
// Reads the fields in the order pack wrote them, so chOp comes first and the ID follows.
iRet = srcBuf.readInt8(ref chOp);

if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
iRet = srcBuf.readInt32(ref iAchievementID);

if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
#endregion
        
            return iRet;
        }

	}
}
