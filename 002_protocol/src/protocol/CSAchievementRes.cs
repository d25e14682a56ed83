/*
 * Encodes and decodes a reply made of an operation byte, a return code and an AchievementRes
 * payload whose branch is chosen by the operation byte. Packing writes chOp and iRetCode, then
 * passes chOp as the selector to stAchievementRes so that only the matching branch follows.
 * Unpacking reads chOp first and uses it the same way to decide what to read next. The constructor
 * allocates stAchievementRes, and pack and unpack call into it without checking for null.
 */
namespace protocol
{
	using System;
	using tsf4g_tdr_csharp;
	
	public class CSAchievementRes : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSAchievementRes ()
		{
					      // stAchievementRes must exist before pack or unpack runs, because both
					      // use it directly.
					      stAchievementRes = new AchievementRes();
	
		}
		
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		       public sbyte chOp;
		       public Int32 iRetCode;
		       public AchievementRes stAchievementRes;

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

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            #region 基本变量赋值
// chOp must be written before the payload because the reader needs it to pick the payload branch.
iRet = destBuf.writeInt8(chOp);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
iRet = destBuf.writeInt32(iRetCode);
if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
#endregion

            
            #region union变量赋值
            // chOp is widened to long with its sign. A value of 1 packs a RoleAchievement, 2 a
            // OneAchievement and 3 the integer ID; any other value, negative ones included, adds
            // no payload bytes.
            long select = chOp;
            iRet = stAchievementRes.pack(select, ref destBuf, cutVer);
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
        
            // usedSize reflects the bytes consumed even if decoding stopped on an error.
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
iRet = srcBuf.readInt8(ref chOp);

if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
iRet = srcBuf.readInt32(ref iRetCode);

if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
{
return iRet;
}
#endregion
        
                #region union变量赋值
            // The chOp just read selects which branch of stAchievementRes to fill; for example, a
            // value of 3 reads one more 4-byte integer into iAchievementID.
            long select = chOp;
            iRet = stAchievementRes.unpack(select, ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
                #endregion
        
            return iRet;
        }

	}
}
