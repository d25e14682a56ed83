/*
 * Defines the lottery messages of the client protocol and converts each one to bytes and back
 * through the tsf4g TDR read and write buffers. Each class has two entry points per direction. The
 * byte-array overload checks the array, wraps it in a TdrWriteBuf or TdrReadBuf and delegates to
 * the buffer overload. The buffer overload clamps cutVer, then writes or reads each field in
 * declaration order and stops at the first error code. Nested records call their own buffer
 * overloads with the same buffer and cutVer, so one buffer carries a whole message in sequence.
 * CSLotteryCfgInfoRsp holds a LotteryCfgInfoResult, which holds up to five LotteryCfgInfo entries,
 * and CSLotteryRsp holds a LotteryResult.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    /// <summary>
    /// Configuration of one lottery type: a 32-bit type number followed by a nested
    /// LotteryClassInfo and a nested LotteryGoodsInfo, in that order on the wire. No field names or
    /// tags are written, so pack and unpack must keep the same order.
    /// </summary>
    public class LotteryCfgInfo : tsf4g_csharp_interface, IPackable, IUnpackable 
    {
        /// <summary>
        /// Both nested objects are created here because pack and unpack call into them without a
        /// null check, and unpack fills these existing instances rather than replacing them.
        /// </summary>
        public LotteryCfgInfo()
        {
            stLotteryClassList = new LotteryClassInfo();
            stLotteryGoods = new LotteryGoodsInfo();
            
        }
        
         public  int iLotteryType;
         public  LotteryClassInfo stLotteryClassList;
         public  LotteryGoodsInfo stLotteryGoods;
         /// <summary>
         /// BASEVERSION and CURRVERSION bound the cutVer that pack and unpack accept. Both are 1,
         /// so every incoming cutVer ends up as 1, and the TDR_ERR_CUTVER_TOO_SMALL branch is not
         /// reached with these values.
         /// </summary>
         public  static  readonly uint  BASEVERSION = 1;
         public  static  readonly uint  CURRVERSION = 1;

         /// <summary>
         /// Returns TDR_NO_ERROR without touching any field; all setup is done by the constructor.
         /// </summary>
         public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Rejects a null array, an empty array, or a size larger than the array before anything is
        /// written; size is the byte budget given to TdrWriteBuf. buffer and usedSize are updated
        /// only when packing succeeds, so after a failure usedSize still holds the caller's value.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) ||(size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size);

            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);


            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // The caller's reference is set to the array the write buffer reports as its
                // start, so the caller reads the bytes from whatever array destBuf holds.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }
        public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)
        {
        
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or one newer than CURRVERSION, is treated as the current version. For
            // example, cutVer 0 and cutVer 7 both become 1 here, and 1 stays 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // iLotteryType goes out first and the two nested records follow; unpack reads them
            // back in the same sequence.
            iRet = destBuf.writeInt32(iLotteryType );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            // The nested record writes into the same destBuf, continuing after the bytes already
            // written, and receives the already clamped cutVer.
            iRet = stLotteryClassList.pack( ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = stLotteryGoods.pack( ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            return iRet;
            
        }

        /// <summary>
        /// Applies the same array checks as pack. Unlike pack, it sets usedSize even when unpacking
        /// fails, so usedSize then reflects the read buffer's position at the point of the error.
        /// </summary>
        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) ||(size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);

            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }
        /// <summary>
        /// Fills this object's fields in place. If a read fails, fields read before it keep their
        /// new values and later fields keep their old ones.
        /// </summary>
        public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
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
    
            // readInt32 stores straight into the field through ref, so nothing is copied back
            // afterwards.
            iRet = srcBuf.readInt32(ref iLotteryType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            // The nested class list is read next from the same srcBuf, starting where the type
            // number ended.
            iRet = stLotteryClassList.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = stLotteryGoods.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            return iRet;
            
        }
        

        
    }

    
    /// <summary>
    /// A counted list of lottery type configurations preceded by iShowOffQuality. iLotteryTypeNum
    /// tells how many entries of astLotteryTypeList are on the wire, and that count must lie
    /// between 0 and 5.
    /// </summary>
    public class LotteryCfgInfoResult : tsf4g_csharp_interface, IPackable, IUnpackable 
    {
        /// <summary>
        /// Fills all five slots so that pack can reach any entry up to the maximum count without
        /// meeting a null.
        /// </summary>
        public LotteryCfgInfoResult()
        {
            {
                int i = 0;
                astLotteryTypeList = new LotteryCfgInfo[5];
                for (i = 0; i < 5; i++)
                {
                    astLotteryTypeList[i]= new  LotteryCfgInfo();
                }
            }
        }
        
         public  int iShowOffQuality;
         /// <summary>
         /// Count of valid entries in astLotteryTypeList; pack and unpack both reject values below
         /// 0 or above 5.
         /// </summary>
         public  int iLotteryTypeNum;
         /// <summary>
         /// Holds five slots after construction, but unpack replaces it with an array of exactly
         /// iLotteryTypeNum entries.
         /// </summary>
         public  LotteryCfgInfo[] astLotteryTypeList;
         public  static  readonly uint  BASEVERSION = 1;
         public  static  readonly uint  CURRVERSION = 1;

         public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Same wrapper as in LotteryCfgInfo: it checks the array, packs through a TdrWriteBuf and
        /// reports buffer and usedSize only on success.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) ||(size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size);

            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);


            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }
        public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)
        {
        
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // The same clamping as the other classes, so with both versions at 1 the nested
            // entries below are always packed with cutVer 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // iShowOffQuality and the count are written before the count is checked, so a rejected
            // count returns an error after those two values are already in destBuf.
            iRet = destBuf.writeInt32(iShowOffQuality );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iLotteryTypeNum );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            // The count must lie in 0..5. For example, 3 with the five-slot array passes, -1 gives
            // TDR_ERR_MINUS_REFER_VALUE, and 6 gives TDR_ERR_REFER_SURPASS_COUNT.
            if (0 > iLotteryTypeNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (5 < iLotteryTypeNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // Unpack may have shrunk the array, so the count is also checked against its real
            // length. An object unpacked with count 2 and then given count 4 fails here with
            // TDR_ERR_VAR_ARRAY_CONFLICT.
            if (astLotteryTypeList.Length < iLotteryTypeNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            
            {
                int i = 0;
                // Only the first iLotteryTypeNum entries are written; slots beyond the count leave
                // no bytes at all.
                for (i = 0; i < iLotteryTypeNum; i++)
                {
                    iRet = astLotteryTypeList[i].pack(ref destBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            return iRet;
            
        }

        /// <summary>
        /// Checks the array, then unpacks through a TdrReadBuf. usedSize is reported whether or not
        /// unpacking succeeds.
        /// </summary>
        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) ||(size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);

            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }
        /// <summary>
        /// Reads the two ints, then validates the count, rebuilds the array at that size, and reads
        /// that many LotteryCfgInfo records in order.
        /// </summary>
        public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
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
    
            iRet = srcBuf.readInt32(ref iShowOffQuality);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt32(ref iLotteryTypeNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            // The count comes from the bytes and is checked before any allocation. A value outside
            // 0..5 returns an error while the previous array stays in place.
            if (0 > iLotteryTypeNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            
            if (5 < iLotteryTypeNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            
            // The array is rebuilt at the exact count, so astLotteryTypeList.Length equals
            // iLotteryTypeNum afterwards. A count of 0 gives an empty array and no nested reads.
            astLotteryTypeList = new LotteryCfgInfo[iLotteryTypeNum];
            {
                int i = 0;
                // Each slot needs its own LotteryCfgInfo before reading, because
                // LotteryCfgInfo.unpack fills an existing object and also expects its nested
                // records to exist.
                for (i = 0; i < iLotteryTypeNum; i++)
                {
                    astLotteryTypeList[i]= new  LotteryCfgInfo();
                }
            }
            
            {
                int i = 0;
                // Entries are read one after another from the same srcBuf. If entry 2 of 3 fails,
                // entries 0 and 1 stay filled and entry 2 may be partly filled.
                for (i = 0; i < iLotteryTypeNum; i++)
                {
                    iRet = astLotteryTypeList[i].unpack(ref srcBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }
            
            return iRet;
            
        }
        

        
    }

    
    /// <summary>
    /// Request for the lottery configuration, carrying only ullGID as an unsigned 64-bit value.
    /// </summary>
    public class CSLotteryCfgInfoReq : tsf4g_csharp_interface, IPackable, IUnpackable 
    {
        /// <summary>
        /// Nothing to create, because the only instance field is a value type.
        /// </summary>
        public CSLotteryCfgInfoReq()
        {
            
        }
        
         public  ulong ullGID;
         public  static  readonly uint  BASEVERSION = 1;
         public  static  readonly uint  CURRVERSION = 1;

         public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) ||(size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size);

            // Delegates to the buffer overload. buffer and usedSize change only if that call
            // returns TDR_NO_ERROR.
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);


            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }
        /// <summary>
        /// Writes ullGID alone. cutVer is still clamped and checked, so a cutVer below BASEVERSION
        /// would be refused before any byte is written.
        /// </summary>
        public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)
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
            iRet = destBuf.writeUInt64(ullGID );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            return iRet;
            
        }

        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) ||(size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);

            // usedSize is taken from the read buffer after the call, whether or not the read
            // succeeded.
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }
        /// <summary>
        /// Reads back the single ullGID. A read error, such as too few bytes, is returned as it is
        /// and ullGID may keep its old value.
        /// </summary>
        public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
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
    
            iRet = srcBuf.readUInt64(ref ullGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            return iRet;
            
        }
        

        
    }

    
    /// <summary>
    /// Response to the configuration request: iEno followed by the nested LotteryCfgInfoResult.
    /// </summary>
    public class CSLotteryCfgInfoRsp : tsf4g_csharp_interface, IPackable, IUnpackable 
    {
        /// <summary>
        /// stResultInfo is created up front because both pack and unpack call into it directly, and
        /// its own constructor prepares the five entry slots.
        /// </summary>
        public CSLotteryCfgInfoRsp()
        {
            stResultInfo = new LotteryCfgInfoResult();
        }
        
         public  int iEno;
         public  LotteryCfgInfoResult stResultInfo;
         public  static  readonly uint  BASEVERSION = 1;
         public  static  readonly uint  CURRVERSION = 1;

         public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) ||(size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size);

            // Delegates to the buffer overload and copies back buffer and usedSize only on
            // success.
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);


            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }
        public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)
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
            // iEno is written first and the result always follows it; this code does not skip the
            // result for any value of iEno.
            iRet = destBuf.writeInt32(iEno );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            // The result's own count checks apply here, so an out-of-range iLotteryTypeNum inside
            // stResultInfo makes this pack fail after iEno is already written.
            iRet = stResultInfo.pack( ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            return iRet;
            
        }

        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) ||(size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);

            // usedSize is reported from srcBuf even when the nested result fails part-way.
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }
        public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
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
    
            // iEno is read first, so a failure inside the nested result still leaves iEno updated.
            iRet = srcBuf.readInt32(ref iEno);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            // Passes the shared srcBuf on, so LotteryCfgInfoResult reads its count and entries
            // directly after iEno and may replace its entry array.
            iRet = stResultInfo.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            return iRet;
            
        }
        

        
    }

    
    /// <summary>
    /// Lottery draw request with four flat fields, on the wire in the order ullGID, iLotteryType,
    /// iLotteryClass, iLotteryContinue.
    /// </summary>
    public class CSLotteryReq : tsf4g_csharp_interface, IPackable, IUnpackable 
    {
        /// <summary>
        /// Empty because all fields are value types and start at zero.
        /// </summary>
        public CSLotteryReq()
        {
            
        }
        
         public  ulong ullGID;
         public  int iLotteryType;
         public  int iLotteryClass;
         public  int iLotteryContinue;
         public  static  readonly uint  BASEVERSION = 1;
         public  static  readonly uint  CURRVERSION = 1;

         public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) ||(size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size);

            // Delegates to the buffer overload. On failure the caller's buffer reference and
            // usedSize are left unchanged.
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);


            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }
        public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)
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
            // The 64-bit ullGID comes first and the three 32-bit ints follow. unpack must read in
            // exactly this sequence or every later field shifts.
            iRet = destBuf.writeUInt64(ullGID );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iLotteryType );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iLotteryClass );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iLotteryContinue );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            return iRet;
            
        }

        /// <summary>
        /// Same array checks as the other wrappers; usedSize is reported even on failure.
        /// </summary>
        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) ||(size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);

            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }
        /// <summary>
        /// Reads the four fields in wire order. A failure part-way, for example on iLotteryClass,
        /// leaves ullGID and iLotteryType already overwritten.
        /// </summary>
        public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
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
    
            iRet = srcBuf.readUInt64(ref ullGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt32(ref iLotteryType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt32(ref iLotteryClass);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt32(ref iLotteryContinue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            return iRet;
            
        }
        

        
    }

    
    /// <summary>
    /// One drawn result: iWeight and iValue as 32-bit ints, followed by a nested LotteryGoodsInfo.
    /// </summary>
    public class LotteryResult : tsf4g_csharp_interface, IPackable, IUnpackable 
    {
        /// <summary>
        /// The goods record is created here because pack and unpack call into it with no null
        /// check.
        /// </summary>
        public LotteryResult()
        {
            stLotteryGoods = new LotteryGoodsInfo();
        }
        
         public  int iWeight;
         public  int iValue;
         public  LotteryGoodsInfo stLotteryGoods;
         public  static  readonly uint  BASEVERSION = 1;
         public  static  readonly uint  CURRVERSION = 1;

         public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) ||(size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size);

            // Delegates to the buffer overload; the caller sees buffer and usedSize updated only
            // on success.
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);


            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }
        public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)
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
            // The two ints are written before the goods record, and the goods record uses the same
            // destBuf and clamped cutVer.
            iRet = destBuf.writeInt32(iWeight );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iValue );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = stLotteryGoods.pack( ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            return iRet;
            
        }

        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) ||(size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);

            // usedSize comes from srcBuf after the call, including when the nested goods record
            // fails.
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }
        /// <summary>
        /// Reads iWeight and iValue, then fills the existing stLotteryGoods in place from the bytes
        /// that follow.
        /// </summary>
        public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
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
    
            iRet = srcBuf.readInt32(ref iWeight);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt32(ref iValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = stLotteryGoods.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            return iRet;
            
        }
        

        
    }

    
    /// <summary>
    /// Response to a draw: iEno and iLotteryFlag as 32-bit ints, followed by the nested
    /// LotteryResult.
    /// </summary>
    public class CSLotteryRsp : tsf4g_csharp_interface, IPackable, IUnpackable 
    {
        /// <summary>
        /// stResultInfo is created up front, and its constructor in turn creates its goods record,
        /// so the whole chain is ready for pack or unpack.
        /// </summary>
        public CSLotteryRsp()
        {
            stResultInfo = new LotteryResult();
        }
        
         public  int iEno;
         public  int iLotteryFlag;
         public  LotteryResult stResultInfo;
         public  static  readonly uint  BASEVERSION = 1;
         public  static  readonly uint  CURRVERSION = 1;

         public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) ||(size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size);

            // Delegates to the buffer overload; buffer and usedSize are copied back only on
            // TDR_NO_ERROR.
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);


            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }
        public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)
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
            // Wire layout is iEno, iLotteryFlag, then LotteryResult, which writes iWeight, iValue
            // and its goods record. That gives four ints before the goods bytes.
            iRet = destBuf.writeInt32(iEno );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeInt32(iLotteryFlag );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            // The nested result continues in the same destBuf. Its error code is returned as it
            // is, after the two ints above are already written.
            iRet = stResultInfo.pack( ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            return iRet;
            
        }

        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) ||(size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size);

            // usedSize is taken from srcBuf after the call, successful or not.
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }
        /// <summary>
        /// Reads the two ints and then the nested result in the same order pack wrote them.
        /// </summary>
        public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer)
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
    
            iRet = srcBuf.readInt32(ref iEno);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt32(ref iLotteryFlag);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            // The nested LotteryResult is filled in place from srcBuf. If it fails, iEno and
            // iLotteryFlag keep the values just read.
            iRet = stResultInfo.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            
            return iRet;
            
        }
        

        
    }
}
