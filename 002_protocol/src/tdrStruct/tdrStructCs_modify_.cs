/*
 * Defines record types that fill their public fields by reading binary data through the TdrReadBuf
 * reader of the tsf4g_tdr_csharp library. Each class has two load entry points. One takes a raw
 * byte array, checks it, wraps it in a TdrReadBuf and reports how many bytes were used. The other
 * reads the fields in declaration order from a reader the caller already holds. Outer records such
 * as ResWeaponDecomposQuality, ResRawMatWeaponCompose and ResWeaponUIMat pass that same reader and
 * version to their nested records, so nested data is read inline right after the outer record's
 * leading fields. Every read yields an error code, and the first nonzero code stops the load and
 * is returned to the caller.
 */
using System;
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    /// <summary>
    /// Ten numeric values, six Int32 and four float, read back to back. ResWeaponDecomposQuality
    /// embeds two of these, so changing the read order here shifts every value it reads afterwards.
    /// </summary>
    public class QualityDecomposDetail : tsf4g_csharp_interface	// Number = 3087148469
    {
        /// <summary>
        /// Nothing is allocated, so every field stays at 0 or 0.0f until load fills it.
        /// </summary>
        public QualityDecomposDetail()
        {
        }

        /// <summary>
        /// BASEVERSION and CURRVERSION bound the cutVer argument of load; with both set to 1, every
        /// accepted cutVer ends up as 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1 ;		/*base version*/
        public static readonly uint CURRVERSION = 1 ;		/*current version*/
		/*
		名称:消耗的金币
		范围:[-2147483648,2147483647]
		*/
		public Int32 iGemCost; 	//  
		/*
		名称:金币的基础数量
		范围:[-2147483648,2147483647]
		*/
		public Int32 iGoldBase; 	//  
		/*
		名称:武器胚子的额外加成
		范围:[-2147483648,2147483647]
		*/
		public Int32 iWeaponEmbryosAddition; 	//  
		/*
		名称:武器部件的额外加成
		范围:[-2147483648,2147483647]
		*/
		public Int32 iWidgetAddition; 	//  
		/*
		名称:经验返还的比例系数,基础值
		范围:[-2147483648,2147483647]
		*/
		public float fExpRetRatioBase; 	//  
		/*
		名称:经验返还的比例系数,额外
		范围:[-2147483648,2147483647]
		*/
		public float fExpRetRatioAddtion; 	//  
		/*
		名称:部件返还的比例系数,基础值
		范围:[-2147483648,2147483647]
		*/
		public float fWidgetRetRatioBase; 	//  
		/*
		名称:部件返还的比例系数,额外
		范围:[-2147483648,2147483647]
		*/
		public float fWidgetRetRatioAddtion; 	//  
		/*
		名称:原胚材料返还的数量基础值
		范围:[-2147483648,2147483647]
		*/
		public Int32 iRawMatRetBase; 	//  
		/*
		名称:原胚材料返还的数量额外
		范围:[-2147483648,2147483647]
		*/
		public Int32 iRawMatReAddtion; 	//  

        /// <summary>
        /// Returns success without touching any field, so it neither resets nor allocates; values
        /// from an earlier load stay until the next load overwrites them.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        /// <summary>
        /// Entry point for a raw byte array. A null or zero-length array, or a size larger than the
        /// array (for example size 64 with a 40-element array), returns
        /// TDR_ERR_INVALID_BUFFER_PARAMETER and leaves usedSize unchanged; a size of 0 with a
        /// non-empty array passes this check.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0)  == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            var srcBuf = new TdrReadBuf(ref buffer, size);
            var iRet = this.load(ref srcBuf, cutVer);
            // usedSize is taken from the reader even when the field load failed, so the caller can
            // see how far reading got before the error.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads from the reader's current position; because callers share one reader across nested
        /// records, the next record is read from wherever this one stopped.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            /*disable endian when network encode*/
            srcBuf.disableEndian();
            var iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 means the current version, and anything above CURRVERSION is lowered
            // to it: 0 becomes 1, 5 becomes 1, 1 stays 1.
            if ((cutVer == 0) || (cutVer > QualityDecomposDetail.CURRVERSION))
            {
                cutVer = QualityDecomposDetail.CURRVERSION;
            }
            // Runs only after the clamp above, so it compares the adjusted value, not the caller's
            // original one, against BASEVERSION.
            if (cutVer < QualityDecomposDetail.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // The do/while(false) gives one exit point: each break skips the remaining reads and
            // returns the failing code, leaving earlier fields filled and later ones at their
            // previous values.
            do
            {
                // Only the order of these calls decides which value lands in which field: four
                // Int32 values first, then four floats, then the two raw-material Int32 values.
                iRet = srcBuf.readInt32(ref iGemCost);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iGoldBase);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iWeaponEmbryosAddition);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iWidgetAddition);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readFloat(ref fExpRetRatioBase);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readFloat(ref fExpRetRatioAddtion);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readFloat(ref fWidgetRetRatioBase);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readFloat(ref fWidgetRetRatioAddtion);
                if (iRet != 0)
                {
                    break;
                }
            
                // The last two values of the record; an error here still leaves all eight earlier
                // fields loaded.
                iRet = srcBuf.readInt32(ref iRawMatRetBase);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iRawMatReAddtion);
                if (iRet != 0)
                {
                    break;
                }
            }while(false);
            return iRet;
        }
    }
}
namespace tdrStruct
{
    /// <summary>
    /// A quality value, two QualityDecomposDetail blocks and four Int32 resource ids, read in that
    /// sequence from one reader.
    /// </summary>
    public class ResWeaponDecomposQuality : tsf4g_csharp_interface	// Number = 3244919906
    {
        public ResWeaponDecomposQuality()
        {
            // The nested records and the four-slot array are created here because load writes into
            // them directly and never creates them. Setting either block to null, or replacing
            // RawMatResIDS with an array shorter than 4, makes load throw instead of returning an
            // error code.
            stQualityWeaponLearn = new QualityDecomposDetail();
            stQualityWeaponDecompos = new QualityDecomposDetail();
            RawMatResIDS = new int[4];
        }

        public static readonly uint BASEVERSION = 1 ;		/*base version*/
        public static readonly uint CURRVERSION = 1 ;		/*current version*/
		/*
		名称:品质等级
		范围:[-2147483648,2147483647]
		*/
		public Int32 iQuality; 	//  
		/*
		名称:武器培养的消耗结算
		*/
		public QualityDecomposDetail stQualityWeaponLearn;	//  
		/*
		名称:武器分解的产出比例
		*/
		public QualityDecomposDetail stQualityWeaponDecompos;	//  
		/*
		名称:分解产出的原胚资源ID
		范围:[-2147483648,2147483647]
		*/
		public int[] RawMatResIDS;	//4  

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        /// <summary>
        /// Same argument checks as the other byte-array loads; usedSize covers the whole record,
        /// nested blocks included, since they are read through the one reader.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0)  == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            var srcBuf = new TdrReadBuf(ref buffer, size);
            var iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            /*disable endian when network encode*/
            srcBuf.disableEndian();
            var iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // Clamped before the nested loads, so both blocks receive 1 even when the caller
            // passed 0.
            if ((cutVer == 0) || (cutVer > ResWeaponDecomposQuality.CURRVERSION))
            {
                cutVer = ResWeaponDecomposQuality.CURRVERSION;
            }
            if (cutVer < ResWeaponDecomposQuality.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            do
            {
                iRet = srcBuf.readInt32(ref iQuality);
                if (iRet != 0)
                {
                    break;
                }
            
                // The nested load gets the already clamped cutVer, runs its own clamp and
                // BASEVERSION check, and reads its ten values starting right after iQuality.
                iRet = stQualityWeaponLearn.load(ref srcBuf, cutVer);
                if (iRet != 0)
                {
                    break;
                }
            
                // Reached only when the first block succeeded; its values follow directly after
                // the first block's.
                iRet = stQualityWeaponDecompos.load(ref srcBuf, cutVer);
                if (iRet != 0)
                {
                    break;
                }
            
                // Exactly four ids are read regardless of the array's length; an array longer than
                // 4 keeps its extra entries unchanged.
                for (int i = 0 ; i < 4; ++i) 
                {
                    iRet = srcBuf.readInt32(ref RawMatResIDS[i]);
                    if (iRet != 0)
                    {
                        // This break leaves only the for loop; the do/while ends right after it,
                        // so the failing code still reaches the return.
                        break;
                    }
                }
            }while(false);
            return iRet;
        }
    }
}
//---------------------------------------------------------
namespace tdrStruct
{
    /// <summary>
    /// Two Int32 values read in order; ResWeaponDecomposRating embeds two of these blocks.
    /// </summary>
    public class RatingDecomposDetail : tsf4g_csharp_interface	// Number = 2121617087
    {
        public RatingDecomposDetail()
        {
        }

        public static readonly uint BASEVERSION = 1 ;		/*base version*/
        public static readonly uint CURRVERSION = 1 ;		/*current version*/
		/*
		名称:原胚材料返还的数量基础值
		范围:[-2147483648,2147483647]
		*/
		public Int32 iRawMatRetBase; 	//  
		/*
		名称:原胚材料返还的数量额外
		范围:[-2147483648,2147483647]
		*/
		public Int32 iRawMatReAddtion; 	//  

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0)  == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            var srcBuf = new TdrReadBuf(ref buffer, size);
            var iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// After the version clamp it reads iRawMatRetBase and then iRawMatReAddtion, and stops
        /// after the first read if that one fails.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            /*disable endian when network encode*/
            srcBuf.disableEndian();
            var iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > RatingDecomposDetail.CURRVERSION))
            {
                cutVer = RatingDecomposDetail.CURRVERSION;
            }
            if (cutVer < RatingDecomposDetail.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            do
            {
                iRet = srcBuf.readInt32(ref iRawMatRetBase);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iRawMatReAddtion);
                if (iRet != 0)
                {
                    break;
                }
            }while(false);
            return iRet;
        }
    }
}
namespace tdrStruct
{
    /// <summary>
    /// A rating value followed by two RatingDecomposDetail blocks, five Int32 values in all, read
    /// from one reader.
    /// </summary>
    public class ResWeaponDecomposRating : tsf4g_csharp_interface	// Number = 2512103805
    {
        public ResWeaponDecomposRating()
        {
            // Both blocks must exist before load runs, because load calls their load without a
            // null check.
            stRatingWeaponLearn = new RatingDecomposDetail();
            stRatingWeaponDecompos = new RatingDecomposDetail();
        }

        public static readonly uint BASEVERSION = 1 ;		/*base version*/
        public static readonly uint CURRVERSION = 1 ;		/*current version*/
		/*
		名称:品级
		范围:[-2147483648,2147483647]
		*/
		public Int32 iRating; 	//  
		/*
		名称:武器培养的消耗结算
		*/
		public RatingDecomposDetail stRatingWeaponLearn;	//  
		/*
		名称:武器分解的产出比例
		*/
		public RatingDecomposDetail stRatingWeaponDecompos;	//  

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0)  == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            var srcBuf = new TdrReadBuf(ref buffer, size);
            var iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            /*disable endian when network encode*/
            srcBuf.disableEndian();
            var iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // The clamped value is what the two nested blocks receive below.
            if ((cutVer == 0) || (cutVer > ResWeaponDecomposRating.CURRVERSION))
            {
                cutVer = ResWeaponDecomposRating.CURRVERSION;
            }
            if (cutVer < ResWeaponDecomposRating.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            do
            {
                iRet = srcBuf.readInt32(ref iRating);
                if (iRet != 0)
                {
                    break;
                }
            
                // Reads two Int32 values from the position right after iRating; the second block
                // then continues from where this one stopped.
                iRet = stRatingWeaponLearn.load(ref srcBuf, cutVer);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = stRatingWeaponDecompos.load(ref srcBuf, cutVer);
                if (iRet != 0)
                {
                    break;
                }
            }while(false);
            return iRet;
        }
    }
}
namespace tdrStruct
{
    /// <summary>
    /// An item resource id followed by one float, read in that order.
    /// </summary>
    public class ResWeaponLearnFluidDetail : tsf4g_csharp_interface	// Number = 318350287
    {
        public ResWeaponLearnFluidDetail()
        {
        }

        public static readonly uint BASEVERSION = 1 ;		/*base version*/
        public static readonly uint CURRVERSION = 1 ;		/*current version*/
		/*
		名称:资源ID
		范围:[-2147483648,2147483647]
		*/
		public Int32 iItemResID; 	//  
		/*
		名称:提供的额外的经验
		范围:[-2147483648,2147483647]
		*/
		public float fAddtion; 	//  

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0)  == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            var srcBuf = new TdrReadBuf(ref buffer, size);
            var iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            /*disable endian when network encode*/
            srcBuf.disableEndian();
            var iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > ResWeaponLearnFluidDetail.CURRVERSION))
            {
                cutVer = ResWeaponLearnFluidDetail.CURRVERSION;
            }
            if (cutVer < ResWeaponLearnFluidDetail.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            do
            {
                iRet = srcBuf.readInt32(ref iItemResID);
                if (iRet != 0)
                {
                    break;
                }
            
                // Reached only if the id read succeeded; on an earlier failure fAddtion keeps its
                // previous value.
                iRet = srcBuf.readFloat(ref fAddtion);
                if (iRet != 0)
                {
                    break;
                }
            }while(false);
            return iRet;
        }
    }
}
namespace tdrStruct
{
    /// <summary>
    /// A raw resource id, a count, and a fixed run of 15 WeaponComposeDetail records, each loaded
    /// by its own load from the same reader.
    /// </summary>
    public class ResRawMatWeaponCompose : tsf4g_csharp_interface	// Number = 49253127
    {
        public ResRawMatWeaponCompose()
        {
            // All 15 slots get an object up front because load calls each slot's load without
            // checking for null.
            astWeapons = new WeaponComposeDetail[15];
            for (int i = 0; i < 15; ++i) 
            {
                astWeapons[i] = new WeaponComposeDetail();
            }
        }

        public static readonly uint BASEVERSION = 1 ;		/*base version*/
        public static readonly uint CURRVERSION = 1 ;		/*current version*/
		/*
		名称:原胚资源ID
		范围:[-2147483648,2147483647]
		*/
		public Int32 iRawResID; 	//  
		/*
		名称:合成的结果个数
		此字段的个数据来自字段 count
		范围:[-2147483648,2147483647]
		*/
		public Int32 iCount; 	//  
		/*
		范围:[-2147483648,2147483647]
		*/
		public WeaponComposeDetail[] astWeapons;	//15  

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0)  == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            var srcBuf = new TdrReadBuf(ref buffer, size);
            var iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            /*disable endian when network encode*/
            srcBuf.disableEndian();
            var iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // The clamped cutVer is passed to every one of the 15 nested records.
            if ((cutVer == 0) || (cutVer > ResRawMatWeaponCompose.CURRVERSION))
            {
                cutVer = ResRawMatWeaponCompose.CURRVERSION;
            }
            if (cutVer < ResRawMatWeaponCompose.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            do
            {
                iRet = srcBuf.readInt32(ref iRawResID);
                if (iRet != 0)
                {
                    break;
                }
            
                // iCount is stored like any other Int32; nothing in load uses it, so a count of 3
                // still leads to all 15 records being read.
                iRet = srcBuf.readInt32(ref iCount);
                if (iRet != 0)
                {
                    break;
                }
            
                // An array with fewer than 15 entries is replaced by a new one of 15 fresh
                // records. An array of 15 or more is kept and only its first 15 entries are
                // loaded. A null array throws, since Length is read before anything else.
                if (astWeapons.Length < 15){
                    astWeapons = new WeaponComposeDetail[15];
                    for (int i = 0; i < 15; ++i) 
                    {
                        astWeapons[i] = new WeaponComposeDetail();
                    }
                }
                // Records load in index order from the shared reader, so record 4 starts where
                // record 3 ended; a failure at index i leaves records i+1 onward untouched.
                for (int i = 0 ; i < 15; ++i) 
                {
                    iRet = astWeapons[i].load(ref srcBuf, cutVer);
                    if (iRet != 0)
                    {
                        break;
                    }
                }
            }while(false);
            return iRet;
        }
    }
}
namespace tdrStruct
{
    /// <summary>
    /// Five Int32 header values followed by 15 ExchangeDetail records, all read from one reader.
    /// </summary>
    public class ResRawMatExchange : tsf4g_csharp_interface	// Number = 1585684523
    {
        public ResRawMatExchange()
        {
            // Pre-filled for the same reason as in ResRawMatWeaponCompose: load calls each slot's
            // load directly.
            astExchangeDetail = new ExchangeDetail[15];
            for (int i = 0; i < 15; ++i) 
            {
                astExchangeDetail[i] = new ExchangeDetail();
            }
        }

        public static readonly uint BASEVERSION = 1 ;		/*base version*/
        public static readonly uint CURRVERSION = 1 ;		/*current version*/
		/*
		名称:1000101
		改成:当前兑换的资源ID
		范围:[-2147483648,2147483647]
		*/
		public Int32 iExchangeResID; 	//        
		/*
		名称:兑换所除所需资源的ID 1000101 → 兑换所除所需
		范围:[-2147483648,2147483647]
		*/
		public Int32 iExchangeRevID; 	//  
		/*
		名称:掉落的重复使用数目 1 → 一个部件只产出1次
		范围:[-2147483648,2147483647]
		*/
		public Int32 iTagID; 	//  
		/*
		名称:最低转换数 3 → 最低兑换3点稀有矿石
		此字段的个数据来自字段 Count
		范围:[-2147483648,2147483647]
		*/
		public Int32 iCount; 	//  Count
		/*
		名称:最多兑换的数目 5 → 每日兑换不能超过5个
		范围:[-2147483648,2147483647]
		*/
		public Int32 iDailyExchangeMaxCount; 	//  
		/*
		范围:[-2147483648,2147483647]
		*/
		public ExchangeDetail[] astExchangeDetail;	//15  

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0)  == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            var srcBuf = new TdrReadBuf(ref buffer, size);
            var iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            /*disable endian when network encode*/
            srcBuf.disableEndian();
            var iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > ResRawMatExchange.CURRVERSION))
            {
                cutVer = ResRawMatExchange.CURRVERSION;
            }
            if (cutVer < ResRawMatExchange.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            do
            {
                // The five header values are read in declaration order; reordering these calls
                // changes which number lands in which field.
                iRet = srcBuf.readInt32(ref iExchangeResID);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iExchangeRevID);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iTagID);
                if (iRet != 0)
                {
                    break;
                }
            
                // Stored as read, like iDailyExchangeMaxCount after it; neither is range-checked
                // here, and iCount does not bound how many detail records follow.
                iRet = srcBuf.readInt32(ref iCount);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iDailyExchangeMaxCount);
                if (iRet != 0)
                {
                    break;
                }
            
                // Ensures at least 15 non-null slots exist before the loop indexes them; larger
                // arrays are left as they are.
                if (astExchangeDetail.Length < 15){
                    astExchangeDetail = new ExchangeDetail[15];
                    for (int i = 0; i < 15; ++i) 
                    {
                        astExchangeDetail[i] = new ExchangeDetail();
                    }
                }
                // All 15 detail records are read back to back after the header, each through
                // ExchangeDetail's own load with the clamped cutVer.
                for (int i = 0 ; i < 15; ++i) 
                {
                    iRet = astExchangeDetail[i].load(ref srcBuf, cutVer);
                    if (iRet != 0)
                    {
                        break;
                    }
                }
            }while(false);
            return iRet;
        }
    }
}
namespace tdrStruct
{
    /// <summary>
    /// A string read with a size of 128 followed by three Int32 values stored in RGB.
    /// </summary>
    public class WeaponMat : tsf4g_csharp_interface	// Number = 2312646582
    {
        public WeaponMat()
        {
            // RGB gets its three slots here because load writes RGB[0] to RGB[2] without resizing;
            // szWeaponMatPath stays null until load sets it.
            RGB = new int[3];
        }

        public static readonly uint BASEVERSION = 1 ;		/*base version*/
        public static readonly uint CURRVERSION = 1 ;		/*current version*/
		/// <summary>
		/// Equal to the literal 128 that load passes to readFKString; the two must change together.
		/// </summary>
		public static readonly uint LENGTH_szWeaponMatPath = 128;
		/*
		名称:武器的部位模型的路径
		范围:[-2147483648,2147483647]
		*/
		public string szWeaponMatPath; 	//[ 0 , 128 ] UTF-8 String  
		/*
		范围:[-2147483648,2147483647]
		*/
		public int[] RGB;	//3  

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0)  == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            var srcBuf = new TdrReadBuf(ref buffer, size);
            var iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            /*disable endian when network encode*/
            srcBuf.disableEndian();
            var iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > WeaponMat.CURRVERSION))
            {
                cutVer = WeaponMat.CURRVERSION;
            }
            if (cutVer < WeaponMat.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            do
            {
                // The size argument comes from this local literal, not from
                // LENGTH_szWeaponMatPath.
                int sizeInfo_szWeaponMatPath = 128;
                iRet = srcBuf.readFKString(ref szWeaponMatPath, sizeInfo_szWeaponMatPath);
                if (iRet != 0)
                {
                    break;
                }
            
                // Three Int32 values follow the string; a break here leaves only this loop, and
                // the do/while ends after it, so the error code is still returned.
                for (int i = 0 ; i < 3; ++i) 
                {
                    iRet = srcBuf.readInt32(ref RGB[i]);
                    if (iRet != 0)
                    {
                        break;
                    }
                }
            }while(false);
            return iRet;
        }
    }
}
namespace tdrStruct
{
    /// <summary>
    /// A resource id, a count and 10 WeaponMat entries, read in sequence.
    /// </summary>
    public class ResWeaponUIMat : tsf4g_csharp_interface	// Number = 2344870442
    {
        public ResWeaponUIMat()
        {
            // Each of the 10 entries gets its own WeaponMat, and with it its own three-slot RGB
            // array.
            astUIMats = new WeaponMat[10];
            for (int i = 0; i < 10; ++i) 
            {
                astUIMats[i] = new WeaponMat();
            }
        }

        public static readonly uint BASEVERSION = 1 ;		/*base version*/
        public static readonly uint CURRVERSION = 1 ;		/*current version*/
		/*
		名称:服务器端使用
		*/
		public Int32 iWeaponResId;	// 服务器端使用  
		/*
		名称:武器的部位模型的路径个数
		范围:[-2147483648,2147483647]
		*/
		public Int32 iMatNum; 	//  
		/*
		范围:[-2147483648,2147483647]
		*/
		public WeaponMat[] astUIMats;	//10  

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0)  == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            var srcBuf = new TdrReadBuf(ref buffer, size);
            var iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            /*disable endian when network encode*/
            srcBuf.disableEndian();
            var iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > ResWeaponUIMat.CURRVERSION))
            {
                cutVer = ResWeaponUIMat.CURRVERSION;
            }
            if (cutVer < ResWeaponUIMat.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            do
            {
                iRet = srcBuf.readInt32(ref iWeaponResId);
                if (iRet != 0)
                {
                    break;
                }
            
                // iMatNum is stored but does not limit the loop below: all 10 WeaponMat entries
                // are read even when it is, say, 2.
                iRet = srcBuf.readInt32(ref iMatNum);
                if (iRet != 0)
                {
                    break;
                }
            
                // Replaces an array shorter than 10 with ten fresh entries; a longer array is kept
                // and only its first 10 are loaded.
                if (astUIMats.Length < 10){
                    astUIMats = new WeaponMat[10];
                    for (int i = 0; i < 10; ++i) 
                    {
                        astUIMats[i] = new WeaponMat();
                    }
                }
                // Each WeaponMat.load reads one string and three Int32 values, and the next entry
                // starts where it stopped.
                for (int i = 0 ; i < 10; ++i) 
                {
                    iRet = astUIMats[i].load(ref srcBuf, cutVer);
                    if (iRet != 0)
                    {
                        break;
                    }
                }
            }while(false);
            return iRet;
        }
    }
}
//兵团强化经验、等级表
namespace tdrStruct
{
    /// <summary>
    /// Nineteen Int32 values and no nested records, read straight through in declaration order.
    /// </summary>
    public class ResLansquenetQuality : tsf4g_csharp_interface	// Number = 1991657908
    {
        public ResLansquenetQuality()
        {
        }

        public static readonly uint BASEVERSION = 1 ;		/*base version*/
        public static readonly uint CURRVERSION = 1 ;		/*current version*/
		/*
		名称:兵团ID 编号格式：6位
		范围:[-2147483648,2147483647]
		*/
		public Int32 iLevelId; 	//  
		/*
		名称:兵团等级 从1开始
		范围:[-2147483648,2147483647]
		*/
		public Int32 iLevel; 	//  
		/*
		名称:最小值
		范围:[-2147483648,2147483647]
		*/
		public Int32 iMinLevel; 	//  
		/*
		名称:最大值
		范围:[-2147483648,2147483647]
		*/
		public Int32 iMaxLevel; 	//  
		/*
		名称:最高经验
		范围:[-2147483648,2147483647]
		*/
		public Int32 iMaxExp; 	//  
		/*
		名称:转化成功获得经验系数 转化成功所的经验 = 转化经验 ×该系数
		范围:[-2147483648,2147483647]
		*/
		public Int32 iTransformExpFactor; 	//  
		/*
		名称:所需银币
		范围:[-2147483648,2147483647]
		*/
		public Int32 iNeedGold; 	//  
		/*
		名称:所需宝石
		范围:[-2147483648,2147483647]
		*/
		public Int32 iNeedDiamond; 	//  
		/*
		名称:属性系数
		范围:[-2147483648,2147483647]
		*/
		public Int32 iFactor; 	//  
		/*
		名称:可选消耗品最小品质
		范围:[-2147483648,2147483647]
		*/
		public Int32 iMinConsumGrade; 	//  
		/*
		名称:对应8420101
		范围:[-2147483648,2147483647]
		*/
		public Int32 iMinConsumGradeId; 	//  
		/*
		名称:可选消耗品最大品质
		范围:[-2147483648,2147483647]
		*/
		public Int32 iMaxConsumGrade; 	//  
		/*
		名称:对应8420101
		范围:[-2147483648,2147483647]
		*/
		public Int32 iMaxConsumGradeId; 	//  
		/*
		名称:用户选择消耗品的个数 从4个依次递减为1个
		范围:[-2147483648,2147483647]
		*/
		public Int32 iConsumNum; 	//  
		/*
		名称:消耗品怪物升级时提供属性的条数
		范围:[-2147483648,2147483647]
		*/
		public Int32 iGrowPropertyNum; 	//  
		/*
		名称:消耗品怪物是否能生成一品质的属性 1：可以 0：不可以
		范围:[-2147483648,2147483647]
		*/
		public Int32 iIsOneQuality; 	//  
		/*
		名称:品质金钥匙兑换的个数
		范围:[-2147483648,2147483647]
		*/
		public Int32 iExchangeNum; 	//  
		/*
		名称:一键升级升级所获得经验
		范围:[-2147483648,2147483647]
		*/
		public Int32 iOneClickNeedNum; 	//  
		/*
		名称:一键升级升级所获得经验
		范围:[-2147483648,2147483647]
		*/
		public Int32 iOneClickNeedExp; 	//  

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0)  == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            var srcBuf = new TdrReadBuf(ref buffer, size);
            var iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            /*disable endian when network encode*/
            srcBuf.disableEndian();
            var iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // Clamped the same way as the other records: 0 or anything above 1 becomes 1.
            if ((cutVer == 0) || (cutVer > ResLansquenetQuality.CURRVERSION))
            {
                cutVer = ResLansquenetQuality.CURRVERSION;
            }
            if (cutVer < ResLansquenetQuality.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            do
            {
                // No value is checked after it is read: an iMinLevel above iMaxLevel, or an
                // iIsOneQuality other than 0 or 1, loads without error.
                iRet = srcBuf.readInt32(ref iLevelId);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iLevel);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iMinLevel);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iMaxLevel);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iMaxExp);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iTransformExpFactor);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iNeedGold);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iNeedDiamond);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iFactor);
                if (iRet != 0)
                {
                    break;
                }
            
                // The grade fields are interleaved with their ids: minimum grade, minimum id,
                // maximum grade, maximum id.
                iRet = srcBuf.readInt32(ref iMinConsumGrade);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iMinConsumGradeId);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iMaxConsumGrade);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iMaxConsumGradeId);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iConsumNum);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iGrowPropertyNum);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iIsOneQuality);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iExchangeNum);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iOneClickNeedNum);
                if (iRet != 0)
                {
                    break;
                }
            
                // Last value of the record; a failure here still leaves all 18 earlier fields
                // loaded.
                iRet = srcBuf.readInt32(ref iOneClickNeedExp);
                if (iRet != 0)
                {
                    break;
                }
            }while(false);
            return iRet;
        }
    }
}
namespace tdrStruct
{
    /// <summary>
    /// One Int32, a string read with a size of 64, seven Int32 values and three floats, read in
    /// that order.
    /// </summary>
    public class ResWeaponQuality : tsf4g_csharp_interface	// Number = 1324023580
    {
        /// <summary>
        /// Nothing is set here, so szWeaponQualityDesc is null and the numeric fields are zero
        /// until load runs.
        /// </summary>
        public ResWeaponQuality()
        {
        }

        public static readonly uint BASEVERSION = 1 ;		/*base version*/
        public static readonly uint CURRVERSION = 1 ;		/*current version*/
		/// <summary>
		/// Equal to the literal 64 that load passes to readFKString; the two must change together.
		/// </summary>
		public static readonly uint LENGTH_szWeaponQualityDesc = 64;
		/*
		名称:当前武器的品质
		范围:[-2147483648,2147483647]
		*/
		public Int32 iCurWeaponQuality; 	//  
		/*
		名称:品级描述
		范围:[-2147483648,2147483647]
		*/
		public string szWeaponQualityDesc; 	//[ 0 , 64 ] UTF-8 String  
		/*
		名称:升级品质所需品阶
		*/
		public Int32 iQualityLevelLimit;	// 升级品质所需品阶  
		/*
		名称:强化的下一个品阶 10002
		范围:[-2147483648,2147483647]
		*/
		public Int32 iNextWeaponQuality; 	//  
		/*
		名称:需要手枪的总数
		范围:[-2147483648,2147483647]
		*/
		public Int32 iNeedWeaponQuality; 	//  
		/*
		名称:武器的每阶需要的武器总数
		范围:[-2147483648,2147483647]
		*/
		public Int32 iWeaponNum; 	//  
		/*
		名称:武器的初始战斗力
		范围:[-2147483648,2147483647]
		*/
		public Int32 iWeaponInitBattlePower; 	//  
		/*
		名称:武器的每阶战斗力的加成
		范围:[-2147483648,2147483647]
		*/
		public Int32 iWeaponAddBattlePower; 	//  
		/*
		名称:部件的每阶战斗力的加成
		范围:[-2147483648,2147483647]
		*/
		public Int32 iWidgetAddBattlePower; 	//  
		/*
		名称:武器强化属性的比例基础,基础属性的加成系数
		范围:[-2147483648,2147483647]
		*/
		public float fWeaponQualityAddition; 	//  
		/*
		名称:武器强化带来的伤害系数
		范围:[-2147483648,2147483647]
		*/
		public float fQualityDamageAddition; 	//  
		/*
		名称:强化带来的属性加成
		范围:[-2147483648,2147483647]
		*/
		public float fQualityAttrAddition; 	//  

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }


        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0)  == 0) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            var srcBuf = new TdrReadBuf(ref buffer, size);
            var iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            /*disable endian when network encode*/
            srcBuf.disableEndian();
            var iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (cutVer > ResWeaponQuality.CURRVERSION))
            {
                cutVer = ResWeaponQuality.CURRVERSION;
            }
            if (cutVer < ResWeaponQuality.BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            do
            {
                iRet = srcBuf.readInt32(ref iCurWeaponQuality);
                if (iRet != 0)
                {
                    break;
                }
            
                // The string sits between two Int32 fields, so the reads after it start from
                // wherever readFKString leaves the reader.
                int sizeInfo_szWeaponQualityDesc = 64;
                iRet = srcBuf.readFKString(ref szWeaponQualityDesc, sizeInfo_szWeaponQualityDesc);
                if (iRet != 0)
                {
                    break;
                }
            
                // From here seven Int32 values follow the string, ending with
                // iWidgetAddBattlePower.
                iRet = srcBuf.readInt32(ref iQualityLevelLimit);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iNextWeaponQuality);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iNeedWeaponQuality);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iWeaponNum);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iWeaponInitBattlePower);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iWeaponAddBattlePower);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readInt32(ref iWidgetAddBattlePower);
                if (iRet != 0)
                {
                    break;
                }
            
                // The three floats close the record; a failure in any of them keeps the earlier
                // nine fields as loaded.
                iRet = srcBuf.readFloat(ref fWeaponQualityAddition);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readFloat(ref fQualityDamageAddition);
                if (iRet != 0)
                {
                    break;
                }
            
                iRet = srcBuf.readFloat(ref fQualityAttrAddition);
                if (iRet != 0)
                {
                    break;
                }
            }while(false);
            return iRet;
        }
    }
}
