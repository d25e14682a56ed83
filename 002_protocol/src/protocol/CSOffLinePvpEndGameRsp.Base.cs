/*
 * Holds the response to an offline PvP end-of-game request and copies it to and from a TDR buffer.
 * The byte-array overloads wrap the array and call the buffer-based pack and unpack, which first
 * clamp the version and then handle, in order, two 32-bit integers, a one-byte reward count, and
 * that many reward entries. The count sits right before the entries, so both methods must keep
 * this order.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;
    
    public class CSOffLinePvpEndGameRsp: tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public CSOffLinePvpEndGameRsp()
        {
            // Pre-fills 100 reward slots, the cap that pack allows, so a caller can fill entries
            // in place.
            astRewards  = new CSItemEntry[100];
            for (int i=0; i<100; ++i)
            {
                astRewards[i] = new CSItemEntry();
            }
        }
        
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            return ret;
        }
        
        
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
             if (null == buffer || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            
            TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
            
            // buffer and usedSize are written back only when packing succeeds.
            if (TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            
            return ret;
        }
        
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            // With CURRVERSION equal to 1, a cutVer of 0 or any value above 1 becomes 1, so every
            // nested entry is packed at version 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            
            ret = destBuf.writeInt32(iEno);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeInt32(iScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // The count goes out as a single signed byte, and the range checks that follow are
            // made after it is written.
            ret = destBuf.writeInt8(chRewardCnt);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            if (0 > chRewardCnt)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            // Since chRewardCnt is an sbyte it cannot pass 127, so this check rejects counts from
            // 101 to 127.
            if (100 < chRewardCnt)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // After an unpack the array holds exactly the count read, so raising chRewardCnt above
            // that length without replacing the array gives this error.
            if (astRewards.Length < chRewardCnt)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            
            // With chRewardCnt at 3, only astRewards[0] to astRewards[2] are written and the other
            // slots are left out.
            for (int i=0; i<chRewardCnt; ++i)
            {
                ret = astRewards[i].pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }

            return ret;
        }
        
        
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
            // usedSize is filled in whether or not unpacking succeeded.
            usedSize = srcBuf.getUsedSize();
            
            return ret;
        }
        
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            
            ret = srcBuf.readInt32(ref iEno);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readInt32(ref iScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readInt8(ref chRewardCnt);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            if (0 > chRewardCnt)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (100 < chRewardCnt)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // Swaps in an array of exactly chRewardCnt entries, dropping the 100 preallocated
            // ones; a count of 0 leaves an empty array.
            astRewards = new CSItemEntry[chRewardCnt];
            for (int i=0; i<chRewardCnt; ++i)
            {
                astRewards[i]  = new CSItemEntry();
            }
            
            for (int i=0; i<chRewardCnt; ++i)
            {
                ret = astRewards[i].unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }

            return ret;
        }
        
        public int iEno;
        public int iScore;
        /// <summary>
        /// How many leading astRewards entries are sent or were received, from 0 to 100.
        /// </summary>
        public sbyte chRewardCnt;
        public CSItemEntry[] astRewards;
    }
}
