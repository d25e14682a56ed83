/*
 * Defines three nested levels of lottery state. A per-class data block holds six counters and
 * times, a class node pairs a class number with that block, and a type record holds a count plus
 * up to five class nodes. Each level's stream pack and unpack handle its own fields first, then
 * call the nested level with the same destBuf or srcBuf and the clamped cutVer, so one buffer
 * position advances through the whole tree. The byte-array overloads only validate the array and
 * wrap it for that stream call. LotteryTypeInfo prefixes its list with the element count, and
 * unpack accepts that count only from 0 to 5.
 */
using tsf4g_tdr_csharp;

namespace protocol {
    /// <summary>
    /// Flat block of two signed and four unsigned 32-bit fields with no nested members; its
    /// serialized form is just the six values in declaration order.
    /// </summary>
    public class LotteryClassNodeData : tsf4g_csharp_interface, IPackable, IUnpackable {
        ///<summary>
        ///BASEVERSION : 1
        ///CURRVERSION : 1
        ///</summary>
        public int iNum;
        public int iCount;
        public uint dwLastTime;
        public uint dwUpdateTime;
        public uint dwLotteryCount;
        public uint dwLotteryShotNum;

        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        /// <summary>
        /// Returns success without touching any field; the zero starting values come from C# field
        /// initialization, not from this method.
        /// </summary>
        public TdrError.ErrorType construct() {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }
        /// <summary>
        /// buffer and usedSize are assigned only on success. A null or empty array, or a size past
        /// the array's end, fails before a writer is created.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);	
        
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        public TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // cutVer 0 or anything above 1 collapses to 1 here, whatever the enclosing
            // LotteryClassNodeInfo passed in.
            if (cutVer == 0 || LotteryClassNodeData.CURRVERSION < cutVer)
            {
                cutVer = LotteryClassNodeData.CURRVERSION;
            }
            if (LotteryClassNodeData.BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            // Write order is iNum, iCount, dwLastTime, dwUpdateTime, dwLotteryCount,
            // dwLotteryShotNum. unpack reads in the same order, so reordering either side alone
            // misaligns every later field.
            iRet = destBuf.writeInt32(this.iNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(this.iCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeUInt32(this.dwLastTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeUInt32(this.dwUpdateTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeUInt32(this.dwLotteryCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeUInt32(this.dwLotteryShotNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

        /// <summary>
        /// usedSize is taken from the reader whether or not unpack succeeded.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);	
        
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        
        public TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || LotteryClassNodeData.CURRVERSION < cutVer) {
                cutVer = LotteryClassNodeData.CURRVERSION;
            }
            if (LotteryClassNodeData.BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
         
            // A failed read returns at once, leaving this and all later fields with their earlier
            // values, so a partly filled object can result.
            iRet = srcBuf.readInt32(ref this.iNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref this.iCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readUInt32(ref this.dwLastTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readUInt32(ref this.dwUpdateTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readUInt32(ref this.dwLotteryCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = srcBuf.readUInt32(ref this.dwLotteryShotNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }
    }

    /// <summary>
    /// Pairs a class number with its data block. The constructor allocates stNodeData, so a freshly
    /// built node can be packed or unpacked without the caller creating the block.
    /// </summary>
    public class LotteryClassNodeInfo : tsf4g_csharp_interface, IPackable, IUnpackable {
        public int iNodeClass;
        public LotteryClassNodeData stNodeData;

        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        public LotteryClassNodeInfo() {
            stNodeData = new LotteryClassNodeData();
        }
        public TdrError.ErrorType construct() {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);	
        
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        public TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || LotteryClassNodeInfo.CURRVERSION < cutVer)
            {
                cutVer = LotteryClassNodeInfo.CURRVERSION;
            }
            if (LotteryClassNodeInfo.BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            // iNodeClass goes first, and the nested block follows directly after it in the same
            // writer, with no length or marker between them.
            iRet = destBuf.writeInt32(this.iNodeClass);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The already-clamped cutVer is handed down; LotteryClassNodeData clamps it again
            // against its own versions.
            iRet = this.stNodeData.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);	
        
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        
        public TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || LotteryClassNodeInfo.CURRVERSION < cutVer) {
                cutVer = LotteryClassNodeInfo.CURRVERSION;
            }
            if (LotteryClassNodeInfo.BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
         
            iRet = srcBuf.readInt32(ref this.iNodeClass);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The nested block is read into the existing stNodeData instance, overwriting its
            // fields in place.
            iRet = this.stNodeData.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }
    }

    /// <summary>
    /// Holds a lottery type and a variable-length list of at most five class nodes;
    /// iLotteryClassNum says how many entries count.
    /// </summary>
    public class LotteryTypeInfo : tsf4g_csharp_interface, IPackable, IUnpackable {
        public int iLotteryType;
        public int iLotteryClassNum;
        /// <summary>U ARRAY OF [ [0,5] -> iLotteryClassNum ] COUNT [5]</summary>
        public LotteryClassNodeInfo[] astLotteryClassList;

        public static readonly uint BASEVERSION = (uint)1;
        public static readonly uint CURRVERSION = (uint)1;
        /// <summary>
        /// Preallocates all five slots, so any count from 0 to 5 can be packed on a new object
        /// without further setup.
        /// </summary>
        public LotteryTypeInfo() {
            astLotteryClassList = new LotteryClassNodeInfo[5];
            for (int i = 0; i < 5; ++i) {
                astLotteryClassList[i] = new LotteryClassNodeInfo();
            }
        }
        public TdrError.ErrorType construct() {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);	
        
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        public TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || LotteryTypeInfo.CURRVERSION < cutVer)
            {
                cutVer = LotteryTypeInfo.CURRVERSION;
            }
            if (LotteryTypeInfo.BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
        
            iRet = destBuf.writeInt32(this.iLotteryType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The count is written before its range is checked, so when one of the following
            // checks fails, the writer already holds the type and the count.
            iRet = destBuf.writeInt32(this.iLotteryClassNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // Valid counts are 0 to 5. A negative count and a count above 5 each return their own
            // error code.
            if (0 > this.iLotteryClassNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (5 < this.iLotteryClassNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Catches a list shorter than the count, which can happen after unpack. For example,
            // unpacking a count of 2 leaves an array of length 2; setting iLotteryClassNum to 3
            // and packing then returns TDR_ERR_VAR_ARRAY_CONFLICT.
            if (this.astLotteryClassList.Length < this.iLotteryClassNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first iLotteryClassNum entries are written. With count 2 and the default
            // five-slot array, slots 2 to 4 are left out of the data.
            for (int i = 0; i < this.iLotteryClassNum; ++i) {
                iRet = this.astLotteryClassList[i].pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            return iRet;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
        
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);	
        
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        
        public TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // As in pack, cutVer is clamped here, and the clamped value is passed to every node
            // read below.
            if (cutVer == 0 || LotteryTypeInfo.CURRVERSION < cutVer) {
                cutVer = LotteryTypeInfo.CURRVERSION;
            }
            if (LotteryTypeInfo.BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
         
            iRet = srcBuf.readInt32(ref this.iLotteryType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The count comes from the data and is checked against 0 to 5 before it sizes
            // anything, so the array built below never exceeds five entries.
            iRet = srcBuf.readInt32(ref this.iLotteryClassNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            if (0 > this.iLotteryClassNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (5 < this.iLotteryClassNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The list is replaced by a fresh array of exactly the read length, dropping the old
            // entries and the five-slot preallocation; a count of 0 yields an empty array.
            this.astLotteryClassList=new LotteryClassNodeInfo[this.iLotteryClassNum];
            for (int m=0;m<this.iLotteryClassNum;++m) {
                this.astLotteryClassList[m] = new LotteryClassNodeInfo();
            }
            // Each node is read in turn from the same reader. A failure partway returns with the
            // later nodes freshly constructed but unread.
            for (int i = 0; i < this.iLotteryClassNum; ++i) {
                iRet = this.astLotteryClassList[i].unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            return iRet;
        }
    }
}
