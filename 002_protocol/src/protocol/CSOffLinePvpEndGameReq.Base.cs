/*
 * Holds the wire form of the end-of-game request for an offline PvP match and copies it to and
 * from a TDR buffer. The byte-array pack and unpack wrap the caller's array in a write or read
 * buffer and hand it to the buffer-based overloads. Those overloads clamp the requested version
 * and then handle fields in a fixed order: the nested battle record, four counters, a counted list
 * of items, the kill count and team scores, a counted list of player scores, and the client end
 * time. Each count field sits right before the entries it governs, so pack and unpack must keep
 * the same order.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;
    
    /// <summary>
    /// Every field is public, and callers set the two count fields to say how many entries of each
    /// array go on the wire.
    /// </summary>
    public class CSOffLinePvpEndGameReq: tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Pre-fills 8 item slots and 10 player slots, the same caps that pack enforces, so a
        /// caller can fill entries in place without allocating any.
        /// </summary>
        public CSOffLinePvpEndGameReq()
        {
            stBatRecord = new BattleRecord();
            astItems  = new PropItem[8];
            for (int i=0; i<8; ++i)
            {
                astItems[i] = new PropItem();
            }
            astPlayerList  = new CSMatchPlayerScore[10];
            for (int i=0; i<10; ++i)
            {
                astPlayerList[i] = new CSMatchPlayerScore();
            }
        }
        
        /// <summary>
        /// Packing and unpacking clamp the caller's cutVer to CURRVERSION and reject it if it falls
        /// below BASEVERSION; the clamped value is also passed on to each nested structure.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 681;
        
        /// <summary>
        /// Returns success without touching any field, so the object keeps whatever the constructor
        /// or an earlier unpack left in it.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            return ret;
        }
        
        
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
             // Rejects a null or empty array, and a size larger than the array, before any buffer
             // is built.
             if (null == buffer || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            
            TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
            
            // The caller's buffer and usedSize change only on success; on any error usedSize keeps
            // the value the caller passed in.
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

            // A cutVer of 0, or one above 681, means "current": for example 0 or 900 both become
            // 681, while 300 stays 300.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            
            // The first error from any step stops packing at once and is returned, leaving a
            // partly written buffer.
            ret = stBatRecord.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeInt32(iTotalMutiKillCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeInt32(iHighestMutiKillLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeInt32(iHeadShotCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeInt32(iItemUseCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // The item count must lie in 0..8, and the caps are checked after the count has been
            // written.
            if (0 > iItemUseCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (8 < iItemUseCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // The array can be shorter than the count when an earlier unpack replaced it: after
            // reading 3 items it has length 3, so setting iItemUseCount to 5 without growing it
            // gives this error.
            if (astItems.Length < iItemUseCount)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            
            // Only the first iItemUseCount entries go out; with a count of 2, slots 2 to 7 of the
            // preallocated array are ignored.
            for (int i=0; i<iItemUseCount; ++i)
            {
                ret = astItems[i].pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            
            ret = destBuf.writeInt32(iKillCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeInt32(iRedTeamScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeInt32(iBlueTeamScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = destBuf.writeInt32(iPlayerCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // Same checks as for items, with a cap of 10 player entries.
            if (0 > iPlayerCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (10 < iPlayerCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            if (astPlayerList.Length < iPlayerCount)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            
            // Only the first iPlayerCount entries are written, each with the same clamped version.
            for (int i=0; i<iPlayerCount; ++i)
            {
                ret = astPlayerList[i].pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            
            // The client end time is the last field, so a reader stops here.
            ret = destBuf.writeUInt32(dwClientEndTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            return ret;
        }
        
        
        /// <summary>
        /// usedSize is set even when unpacking fails, so it shows how far reading got before the
        /// error.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            
            return ret;
        }
        
        /// <summary>
        /// Reads fields in exactly the order pack writes them; a change to either method's field
        /// order must be made in the other as well.
        /// </summary>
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

            
            ret = stBatRecord.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readInt32(ref iTotalMutiKillCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readInt32(ref iHighestMutiKillLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readInt32(ref iHeadShotCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readInt32(ref iItemUseCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // A negative count or one above 8 stops reading before any item array is built.
            if (0 > iItemUseCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (8 < iItemUseCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // Swaps in an array of exactly iItemUseCount entries, dropping the 8 preallocated
            // slots; a count of 0 leaves an empty array.
            astItems = new PropItem[iItemUseCount];
            for (int i=0; i<iItemUseCount; ++i)
            {
                astItems[i]  = new PropItem();
            }
            
            for (int i=0; i<iItemUseCount; ++i)
            {
                ret = astItems[i].unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            
            ret = srcBuf.readInt32(ref iKillCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readInt32(ref iRedTeamScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readInt32(ref iBlueTeamScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readInt32(ref iPlayerCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            if (0 > iPlayerCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (10 < iPlayerCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // Replaced by an array sized to the count just read, so after unpacking
            // astPlayerList.Length equals iPlayerCount.
            astPlayerList = new CSMatchPlayerScore[iPlayerCount];
            for (int i=0; i<iPlayerCount; ++i)
            {
                astPlayerList[i]  = new CSMatchPlayerScore();
            }
            
            for (int i=0; i<iPlayerCount; ++i)
            {
                ret = astPlayerList[i].unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            
            ret = srcBuf.readUInt32(ref dwClientEndTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            return ret;
        }
        
        public BattleRecord stBatRecord;
        public int iTotalMutiKillCount;
        public int iHighestMutiKillLevel;
        public int iHeadShotCount;
        /// <summary>
        /// Number of leading astItems entries that are sent or were received, from 0 to 8.
        /// </summary>
        public int iItemUseCount;
        public PropItem[] astItems;
        public int iKillCount;
        public int iRedTeamScore;
        public int iBlueTeamScore;
        /// <summary>
        /// Number of leading astPlayerList entries that are sent or were received, from 0 to 10.
        /// </summary>
        public int iPlayerCount;
        public CSMatchPlayerScore[] astPlayerList;
        public uint dwClientEndTime;
    }
}
