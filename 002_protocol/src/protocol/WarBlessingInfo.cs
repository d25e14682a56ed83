using tsf4g_tdr_csharp;

namespace protocol
{
    public  class WarBlessingInfo:tsf4g_csharp_interface,IPackable, IUnpackable
    {
        public  WarBlessingInfo() 
        {
        }
        
        public static  readonly uint BASEVERSION = 1u ;
        /// <summary>
        /// CURRVERSION equals VERSION_iID, so a cutVer of 0 or above 55 is clamped to 55 and
        /// includes iID.
        /// </summary>
        public static  readonly uint CURRVERSION = 55u ;
        public static  readonly uint VERSION_iID = 55u ;
        
        /// <summary>
        /// Returns success without clearing any field.
        /// </summary>
        public  TdrError.ErrorType construct() 
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            // A null or empty buffer, or a size beyond the array length, is rejected before
            // anything is written.
            if (null==buffer || 0==buffer.GetLength(0)||size > buffer.GetLength(0) ) 
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
                
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
                
            TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
            
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet) 
            {
                // The caller's buffer and usedSize are updated only when packing succeeded.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
                                
            return iRet;
        }
        
        //把成员依次按照cutVer指定的数据版本号写入到缓冲区中
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer) 
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
                
            // Example: cutVer 40 stays 40, so only iType then iValue are written; cutVer 0 or 70
            // becomes 55 and iID is written first.
            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION ;
            }            
            //检查cutver是否合法,
            if (BASEVERSION > cutVer) 
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (VERSION_iID <= cutVer) 
            {
                iRet = destBuf.writeInt32(iID);            
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                {
                    return iRet;
                }
            }
            // iType and iValue are written at every version, after iID when it is present.
            iRet = destBuf.writeInt32(iType);            
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iValue);            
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
            // usedSize is set even when unpacking failed, showing how far reading got.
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
            if (VERSION_iID <= cutVer) 
            {
                iRet = srcBuf.readInt32(ref iID);            
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                {
                    return iRet;
                }
            }
            else
            {
                // When the data predates iID, it is set to 0 so a reused object keeps no earlier
                // value.
                iID = 0;
            }
            // Reads must follow pack's order, since the version alone decides whether the first
            // integer read is iID or iType.
            iRet = srcBuf.readInt32(ref iType);            
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iValue);            
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                return iRet;
            }
            return iRet;
        }
        
        
        public int iID;       
        public int iType;       
        public int iValue;
    }
    
}  
