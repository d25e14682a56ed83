using tsf4g_tdr_csharp;

namespace protocol
{
    public  class ShopCfgItem:tsf4g_csharp_interface,IPackable, IUnpackable
    {
        public  ShopCfgItem() 
        {
        }
        
        /// <summary>
        /// Both versions are 1, so any requested cutVer, including 0, is clamped to 1 and the
        /// layout never changes with version.
        /// </summary>
        public static  readonly uint BASEVERSION = 1u ;
        public static  readonly uint CURRVERSION = 1u ;
        
        /// <summary>
        /// Returns success without resetting iResID, iNum or iRevID.
        /// </summary>
        public  TdrError.ErrorType construct() 
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            // A null or empty buffer, or a size beyond the array length, is rejected before a
            // write buffer is created.
            if (null==buffer || 0==buffer.GetLength(0)||size > buffer.GetLength(0) ) 
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
                
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
                
            TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
            
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet) 
            {
                // The caller's buffer reference and usedSize change only when every field was
                // written.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
                                
            return iRet;
        }
        
        //把成员依次按照cutVer指定的数据版本号写入到缓冲区中
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer) 
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
                
            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION ;
            }            
            //检查cutver是否合法,
            if (BASEVERSION > cutVer) 
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // This write order must match the read order in unpack, because nothing in the data
            // marks which field is which.
            iRet = destBuf.writeInt32(iResID);            
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iNum);            
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iRevID);            
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                return iRet;
            }
            return iRet;
        } 
        
        public TdrError.ErrorType unpack(ref byte[]buffer,int size, ref int usedSize, uint cutVer) 
        {
            if (null==buffer || 0==buffer.GetLength(0)||size > buffer.GetLength(0)) 
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);
            // usedSize is reported even on failure, so a caller can see how far reading got before
            // the error.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        
        //从缓冲区srcBuf中把所有成员依次按照cutver指定的版本解包出来
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer) 
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION;
            }
            //检查cutver是否合法,
            if (BASEVERSION > cutVer) 
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // If a read fails, the fields not yet read keep whatever values they held before the
            // call.
            iRet = srcBuf.readInt32(ref iResID);            
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iNum);            
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iRevID);            
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                return iRet;
            }
            return iRet;
        }
        
        
        public int iResID;       
        /// <summary>
        /// Written and read as-is, with no range check.
        /// </summary>
        public int iNum;       
        public int iRevID;
    }
    
}  
