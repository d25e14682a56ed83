/*
 * Packs and unpacks an EmployFriendList through the TDR write and read buffers, in a fixed field
 * order whose contents depend on a data version. Each byte-array entry point checks the buffer,
 * wraps it and hands off to the buffer-level overload. That overload clamps the requested version
 * and then visits the fields in order. A field added after the base version is written only when
 * the version reaches its VERSION_ constant; on unpack, a field left out of the data is zeroed or
 * reconstructed instead. The nodes are preceded by the count iNum, capped at 200, and each node
 * packs or unpacks itself with the same version.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    public  class EmployFriendList:tsf4g_csharp_interface,IPackable, IUnpackable
    {
        /// <summary>
        /// Pre-allocates the detail object and all 200 node slots, so a new instance can be filled
        /// and packed with any count up to the cap without allocating nodes.
        /// </summary>
        public  EmployFriendList() 
        {
            stEmployFriend = new protocol.EmployFriendDetail();
            astNode = new protocol.EmployFriendRoleNode[200];
            for (int i=0;i<200; ++ i)
            {
                astNode[i] = new protocol.EmployFriendRoleNode();
            }
        }
        
        /// <summary>
        /// BASEVERSION is the oldest accepted data version and CURRVERSION the newest; a requested
        /// version of 0 or above CURRVERSION is treated as CURRVERSION.
        /// </summary>
        public static  readonly uint BASEVERSION = 1u ;
        public static  readonly uint CURRVERSION = 497u ;
        /// <summary>
        /// Each VERSION_ constant is the first data version in which that field appears; iNum and
        /// astNode have no such constant and are present at every version.
        /// </summary>
        public static  readonly uint VERSION_iEmployGold = 63u ;
        public static  readonly uint VERSION_iEmployGoldFrshTime = 63u ;
        public static  readonly uint VERSION_stEmployFriend = 102u ;
        public static  readonly uint VERSION_iTotalNum = 153u ;
        
        /// <summary>
        /// Returns success without touching any field.
        /// </summary>
        public  TdrError.ErrorType construct() 
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            // Rejects a null or empty buffer, or a size larger than the array, before any bytes
            // are written.
            if (null==buffer || 0==buffer.GetLength(0)||size > buffer.GetLength(0) ) 
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
                
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
                
            TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
            
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet) 
            {
                // buffer and usedSize are updated only on success, so after an error usedSize
                // keeps the caller's value.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
                                
            return iRet;
        }
        
        //把成员依次按照cutVer指定的数据版本号写入到缓冲区中
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer) 
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
                
            // Example: cutVer 100 stays 100, so iEmployGold and iEmployGoldFrshTime (63) are
            // written while stEmployFriend (102) and iTotalNum (153) are skipped; cutVer 0 or 600
            // becomes 497 and writes every field.
            if (0==cutVer || CURRVERSION < cutVer) 
            {
                cutVer = CURRVERSION ;
            }            
            //检查cutver是否合法,
            if (BASEVERSION > cutVer) 
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (VERSION_iEmployGold <= cutVer) 
            {
                iRet = destBuf.writeInt32(iEmployGold);            
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                {
                    return iRet;
                }
            }
            if (VERSION_iEmployGoldFrshTime <= cutVer) 
            {
                iRet = destBuf.writeInt32(iEmployGoldFrshTime);            
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                {
                    return iRet;
                }
            }
            if (VERSION_stEmployFriend <= cutVer) 
            {
                iRet = stEmployFriend.pack(ref destBuf,cutVer);            
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                {
                    return iRet;
                }
            }
            // The count is written at every version and comes before the nodes, which is how
            // unpack learns how many nodes follow.
            iRet = destBuf.writeInt32(iNum);            
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                return iRet;
            }            
            //如果count小于0, 则返回错误码
            if (0>iNum) 
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            //如果count大于定义的最大个数,则返回错误码
            if (200 < iNum) 
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            //如果实际的变长数组大小小于引用值,则返回错误
            if (astNode.Length < iNum) 
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;    
            }
            // Only the first iNum nodes are written; any further slots in astNode are ignored.
            for (int i=0;i<iNum; ++ i) 
            {
                iRet = astNode[i].pack(ref destBuf,cutVer);                
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                {
                    return iRet;
                }
            }
            if (VERSION_iTotalNum <= cutVer) 
            {
                iRet = destBuf.writeInt32(iTotalNum);            
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                {
                    return iRet;
                }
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
            // usedSize is set even when unpacking failed, reporting how far the read buffer had
            // got.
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
            if (VERSION_iEmployGold <= cutVer) 
            {
                iRet = srcBuf.readInt32(ref iEmployGold);            
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                {
                    return iRet;
                }
            }
            else
            {
                // A field missing from older data is set to 0 rather than keeping its previous
                // value, so a reused instance carries nothing over.
                iEmployGold = 0;
            }
            if (VERSION_iEmployGoldFrshTime <= cutVer) 
            {
                iRet = srcBuf.readInt32(ref iEmployGoldFrshTime);            
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                {
                    return iRet;
                }
            }
            else
            {
                iEmployGoldFrshTime = 0;
            }
            if (VERSION_stEmployFriend <= cutVer) 
            {
                iRet = stEmployFriend.unpack(ref srcBuf,cutVer);            
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                {
                    return iRet;
                }
            }
            else
            {
                // Below version 102 the detail is not in the data, and the result of its construct
                // call decides whether unpacking continues.
                iRet = stEmployFriend.construct();
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                {
                    return iRet;
                }
            }
            iRet = srcBuf.readInt32(ref iNum);            
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
            {
                return iRet;
            }            
            //如果count小于0, 则返回错误码
            if (0>iNum) 
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            //如果count大于定义的最大个数,则返回错误码
            if (200 < iNum) 
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The node array is replaced by one of exactly iNum fresh nodes, dropping earlier
            // contents; with iNum 0 it becomes an empty array.
            astNode = new protocol.EmployFriendRoleNode[iNum];
            for (int i=0;i<iNum; ++ i)
            {
                astNode[i] = new protocol.EmployFriendRoleNode();
            }
            for (int i=0;i<iNum; ++ i) 
            {
                iRet = astNode[i].unpack(ref srcBuf,cutVer);                
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                {
                    return iRet;
                }
            }
            if (VERSION_iTotalNum <= cutVer) 
            {
                iRet = srcBuf.readInt32(ref iTotalNum);            
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
                {
                    return iRet;
                }
            }
            else
            {
                iTotalNum = 0;
            }
            return iRet;
        }
              
        public int iEmployGold;        
        public int iEmployGoldFrshTime;        
        public protocol.EmployFriendDetail stEmployFriend;        
        /// <summary>
        /// Counts the meaningful entries at the front of astNode, from 0 to 200.
        /// </summary>
        public int iNum;        
        public protocol.EmployFriendRoleNode[] astNode;        
        public int iTotalNum;
    }
    
}  
