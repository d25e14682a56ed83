/*
 * Reads fixed-layout configuration records from a binary buffer, one class per record kind, each
 * holding its values in public fields. Every class follows the same pattern. construct reports
 * success without touching state. The byte-array load checks its arguments, wraps the bytes in a
 * TdrReadBuf, hands off to the stream load and reports how many bytes were consumed. The stream
 * load clamps the requested version, then reads each field in declaration order, stopping at the
 * first read that fails. ResAddMonthSigingAwardCfg nests five AddMonthSigingAwardInfo records and
 * loads them from the same reader, so the read position carries from one record into the next.
 */
using tsf4g_tdr_csharp;


namespace tdrStruct
{
/// <summary>
/// Holds two 32-bit ints followed by four strings. The order of the reads in load is the order of
/// the bytes in the buffer, so reordering those reads changes which bytes land in which field.
/// </summary>
public class ResPushMsgCfg : tsf4g_csharp_interface
{
    public int  iID;
    public int  iIsOpened;
    public string szTitle;
    public string szSetTitle;
    public string szTime;
    public string szContent;
    
    /// <summary>
    /// Both version constants are 1, so load's clamping turns any requested cutVer into 1 for this
    /// class.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// The 200 here mirrors the literal 200 that load passes to readFKString for szTitle. Load does
    /// not read this constant, so changing it alone does not change how the string is read.
    /// </summary>
    public static readonly uint LENGTH_szTitle = 200;
    public static readonly uint LENGTH_szSetTitle = 200;
    public static readonly uint LENGTH_szTime = 200;
    public static readonly uint LENGTH_szContent = 200;

    /// <summary>
    /// constructor
    /// </summary>
    public TdrError.ErrorType construct()
    {
		// No fields are set here. Until load runs, strings stay null and ints stay zero, which are
		// the C# defaults.
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

	/// <summary>
    /// load struct from buffer
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
    {
        // Rejects a null array, an empty array, or a size larger than the array. For example, a
        // 100-byte array with size 120 returns TDR_ERR_INVALID_BUFFER_PARAMETER before any field
        // is changed.
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        // The reader is limited to the first size bytes. All field parsing happens in the stream
        // overload.
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = load(ref srcBuf, cutVer);

        // usedSize is written whether load succeeded or not, so after a failure it reports where
        // the reader stopped.
        usedSize = srcBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// load struct from host buffer
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) 
    {
        //filp Endian is opened
        srcBuf.disableEndian();

		// ret is returned unchanged when every read succeeds.
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        // Zero means "use the current version", and a version newer than this class knows is
        // lowered to CURRVERSION. For example, cutVer 0 and cutVer 7 both become 1.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        // With both constants at 1, every input ends up as 1 after clamping and passes this check.
        // The error can only occur if BASEVERSION is raised above CURRVERSION.
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //member iID
        ret = srcBuf.readInt32(ref this.iID);
        // Each read is checked right away. On failure, the reader's error is returned and every
        // later field keeps the value it had before the call.
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        //member iIsOpened
        ret = srcBuf.readInt32(ref this.iIsOpened);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

		//member szTitle
		int szTitleStrSize = 200;
        // 200 is the fixed capacity used for szTitle and equals LENGTH_szTitle. The next three
        // strings use the same capacity.
        ret = srcBuf.readFKString(ref szTitle, szTitleStrSize);

        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
			return ret;
        }
        
		//member szSetTitle
		int szSetTitleStrSize = 200;
        ret = srcBuf.readFKString(ref szSetTitle, szSetTitleStrSize);

        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
			return ret;
        }
        
		//member szTime
		int szTimeStrSize = 200;
        ret = srcBuf.readFKString(ref szTime, szTimeStrSize);

        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
			return ret;
        }
        
		//member szContent
		int szContentStrSize = 200;
        ret = srcBuf.readFKString(ref szContent, szContentStrSize);

        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
			return ret;
        }
        
        // Execution reaches this line only when every read succeeded, so ret is TDR_NO_ERROR.
        return ret;
    }// end of load buffer with special version

}// end of class ResPushMsgCfg
/// <summary>
/// Mixes 32-bit ints with single-byte sbyte fields. Load reads iID, chStoreType, chShopType,
/// szName, szDesc and chPriceType, then the six remaining ints in the order declared.
/// </summary>
public class ResDailyPvpShopCfg : tsf4g_csharp_interface
{
    public int  iID;
    /// <summary>
    /// sbyte fields are read with readInt8 and hold values from -128 to 127.
    /// </summary>
    public sbyte  chStoreType;
    public sbyte  chShopType;
    public string szName;
    public string szDesc;
    public sbyte  chPriceType;
    public int  iPrice;
    public int  iResID1;
    public int  iNum1;
    public int  iRevID1;
    public int  iChance;
    public int  iBuyCountLimit;
    
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// 64 and 512 repeat the literals load passes for szName and szDesc. Keep each pair equal when
    /// changing either one.
    /// </summary>
    public static readonly uint LENGTH_szName = 64;
    public static readonly uint LENGTH_szDesc = 512;

    /// <summary>
    /// constructor
    /// </summary>
    public TdrError.ErrorType construct()
    {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

	/// <summary>
    /// load struct from buffer
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
    {
        // A size equal to the array length is accepted; only a larger size is refused.
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = load(ref srcBuf, cutVer);

        // usedSize tells the caller how many bytes this record took from the array.
        usedSize = srcBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// load struct from host buffer
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) 
    {
        //filp Endian is opened
        srcBuf.disableEndian();

		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //member iID
        ret = srcBuf.readInt32(ref this.iID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member chStoreType
        ret = srcBuf.readInt8(ref this.chStoreType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member chShopType
        ret = srcBuf.readInt8(ref this.chShopType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

		//member szName
		int szNameStrSize = 64;
        // szName is read with capacity 64, then szDesc with capacity 512.
        ret = srcBuf.readFKString(ref szName, szNameStrSize);

        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
			return ret;
        }
        
		//member szDesc
		int szDescStrSize = 512;
        ret = srcBuf.readFKString(ref szDesc, szDescStrSize);

        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
			return ret;
        }
        
        
        //member chPriceType
        ret = srcBuf.readInt8(ref this.chPriceType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iPrice
        ret = srcBuf.readInt32(ref this.iPrice);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iResID1
        ret = srcBuf.readInt32(ref this.iResID1);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iNum1
        ret = srcBuf.readInt32(ref this.iNum1);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iRevID1
        ret = srcBuf.readInt32(ref this.iRevID1);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iChance
        ret = srcBuf.readInt32(ref this.iChance);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iBuyCountLimit
        ret = srcBuf.readInt32(ref this.iBuyCountLimit);
        // This is the last field. A buffer that ends before it returns the reader's error after
        // all the other fields have already been filled.
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        return ret;
    }// end of load buffer with special version

}// end of class ResDailyPvpShopCfg
/// <summary>
/// Close to ResDailyPvpShopCfg, but with no chStoreType and with iWeeks plus separate daily and
/// total buy limits at the end.
/// </summary>
public class ResWeeklyPvpShopCfg : tsf4g_csharp_interface
{
    public int  iID;
    public sbyte  chShopType;
    public string szName;
    public string szDesc;
    public sbyte  chPriceType;
    public int  iPrice;
    public int  iResID1;
    public int  iNum1;
    public int  iWeeks;
    public int  iDailyBuyCountLimit;
    public int  iTotalBuyCountLimit;
    
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public static readonly uint LENGTH_szName = 64;
    public static readonly uint LENGTH_szDesc = 512;

    /// <summary>
    /// constructor
    /// </summary>
    public TdrError.ErrorType construct()
    {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

	/// <summary>
    /// load struct from buffer
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        // cutVer is passed on unchanged; clamping happens inside the stream overload.
        TdrError.ErrorType ret = load(ref srcBuf, cutVer);

        usedSize = srcBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// load struct from host buffer
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) 
    {
        //filp Endian is opened
        srcBuf.disableEndian();

		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        // A cutVer of 0 is a legal argument here and is treated as CURRVERSION.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //member iID
        ret = srcBuf.readInt32(ref this.iID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member chShopType
        ret = srcBuf.readInt8(ref this.chShopType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

		//member szName
		int szNameStrSize = 64;
        ret = srcBuf.readFKString(ref szName, szNameStrSize);

        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
			return ret;
        }
        
		//member szDesc
		int szDescStrSize = 512;
        ret = srcBuf.readFKString(ref szDesc, szDescStrSize);

        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
			return ret;
        }
        
        
        //member chPriceType
        ret = srcBuf.readInt8(ref this.chPriceType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iPrice
        ret = srcBuf.readInt32(ref this.iPrice);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iResID1
        ret = srcBuf.readInt32(ref this.iResID1);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iNum1
        ret = srcBuf.readInt32(ref this.iNum1);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iWeeks
        ret = srcBuf.readInt32(ref this.iWeeks);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iDailyBuyCountLimit
        ret = srcBuf.readInt32(ref this.iDailyBuyCountLimit);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iTotalBuyCountLimit
        ret = srcBuf.readInt32(ref this.iTotalBuyCountLimit);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        return ret;
    }// end of load buffer with special version

}// end of class ResWeeklyPvpShopCfg
/// <summary>
/// Holds the shortest record here and has no strings: an int, an sbyte, an int, an sbyte and an
/// int, read in that order.
/// </summary>
public class ResDailyShopRefreshCfg : tsf4g_csharp_interface
{
    public int  iID;
    public sbyte  chStoreType;
    public int  iRefreshCount;
    public sbyte  chPriceType;
    public int  iPrice;
    
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    /// <summary>
    /// constructor
    /// </summary>
    public TdrError.ErrorType construct()
    {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

	/// <summary>
    /// load struct from buffer
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        // The wrapper and its checks are the same as in the other classes; only the field reads
        // below differ.
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = load(ref srcBuf, cutVer);

        usedSize = srcBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// load struct from host buffer
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) 
    {
        //filp Endian is opened
        srcBuf.disableEndian();

		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //member iID
        ret = srcBuf.readInt32(ref this.iID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member chStoreType
        ret = srcBuf.readInt8(ref this.chStoreType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iRefreshCount
        ret = srcBuf.readInt32(ref this.iRefreshCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member chPriceType
        ret = srcBuf.readInt8(ref this.chPriceType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iPrice
        ret = srcBuf.readInt32(ref this.iPrice);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        // Returns TDR_NO_ERROR once all five fields have been read.
        return ret;
    }// end of load buffer with special version

}// end of class ResDailyShopRefreshCfg
/// <summary>
/// Holds a keyed entry with a 32-char key, an iType value and three value slots: a string, an int
/// and a float.
/// </summary>
public class ResDefaultValues : tsf4g_csharp_interface
{
    public int  iID;
    public string szKey;
    public int  iType;
    public string szStrValue;
    public int  iIntValue;
    /// <summary>
    /// A float field, the only one in this group, read with readFloat.
    /// </summary>
    public float  fFloatValue;
    
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public static readonly uint LENGTH_szKey = 32;
    public static readonly uint LENGTH_szStrValue = 128;

    /// <summary>
    /// constructor
    /// </summary>
    public TdrError.ErrorType construct()
    {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

	/// <summary>
    /// load struct from buffer
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = load(ref srcBuf, cutVer);

        usedSize = srcBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// load struct from host buffer
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) 
    {
        //filp Endian is opened
        srcBuf.disableEndian();

		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //member iID
        ret = srcBuf.readInt32(ref this.iID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

		//member szKey
		int szKeyStrSize = 32;
        // szKey is read with capacity 32, matching LENGTH_szKey.
        ret = srcBuf.readFKString(ref szKey, szKeyStrSize);

        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
			return ret;
        }
        
        
        //member iType
        ret = srcBuf.readInt32(ref this.iType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

		//member szStrValue
		int szStrValueStrSize = 128;
        // szStrValue is read with capacity 128, matching LENGTH_szStrValue.
        ret = srcBuf.readFKString(ref szStrValue, szStrValueStrSize);

        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
			return ret;
        }
        
        
        //member iIntValue
        ret = srcBuf.readInt32(ref this.iIntValue);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member fFloatValue
        ret = srcBuf.readFloat(ref this.fFloatValue);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        return ret;
    }// end of load buffer with special version

}// end of class ResDefaultValues
/// <summary>
/// Holds an item id, four scalar limits, two fixed-length int arrays, and a final scalar limit.
/// </summary>
public class ResItemLimitCfg : tsf4g_csharp_interface
{
    public int  iItemId;
    public int  iChlgLimit;
    public int  iPvpLimit;
    public int  iLansKOFLimit;
    /// <summary>
    /// Holds 3 entries, allocated in the constructor and filled by load.
    /// </summary>
    public int[]  PveLimitList;
    /// <summary>
    /// Holds 4 entries, allocated in the constructor and filled by load.
    /// </summary>
    public int[]  MultPveLimitList;
    public int  iCrusadeLimit;
    
    /// <summary>
    /// These allocations are the only storage load writes the array values into. If a caller
    /// replaces either public array with a shorter one, load will throw IndexOutOfRangeException.
    /// </summary>
    public ResItemLimitCfg()
    {
        PveLimitList = new int[3];
    MultPveLimitList = new int[4];
    }
    
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    /// <summary>
    /// constructor
    /// </summary>
    public TdrError.ErrorType construct()
    {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

	/// <summary>
    /// load struct from buffer
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = load(ref srcBuf, cutVer);

        usedSize = srcBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// load struct from host buffer
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) 
    {
        //filp Endian is opened
        srcBuf.disableEndian();

		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //member iItemId
        ret = srcBuf.readInt32(ref this.iItemId);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iChlgLimit
        ret = srcBuf.readInt32(ref this.iChlgLimit);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iPvpLimit
        ret = srcBuf.readInt32(ref this.iPvpLimit);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iLansKOFLimit
        ret = srcBuf.readInt32(ref this.iLansKOFLimit);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        // Reads exactly three ints into PveLimitList[0] through [2]. The count 3 is hard-coded
        // both here and in the constructor.
        for (int i = 0; i < 3; i++)
        {
            //member PveLimitList
            ret = srcBuf.readInt32(ref this.PveLimitList[i]);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
        }
        
        // Reads exactly four ints into MultPveLimitList[0] through [3].
        for (int i = 0; i < 4; i++)
        {
            //member MultPveLimitList
            ret = srcBuf.readInt32(ref this.MultPveLimitList[i]);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
        }
        
        //member iCrusadeLimit
        ret = srcBuf.readInt32(ref this.iCrusadeLimit);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        return ret;
    }// end of load buffer with special version

}// end of class ResItemLimitCfg
/// <summary>
/// Holds one entry with month and day ints, award fields, two unsigned byte fields and a trailing
/// 64-capacity string.
/// </summary>
public class ResMonthSigingCfg : tsf4g_csharp_interface
{
    public int  iID;
    public int  iMonth;
    public int  iDay;
    /// <summary>
    /// A byte field is unsigned and is read with readUInt8, so it ranges from 0 to 255, unlike the
    /// sbyte fields elsewhere in this group.
    /// </summary>
    public byte  bAwardType;
    public int  iAwardNum;
    public int  iAwardID;
    public int  iRevID;
    /// <summary>
    /// Also an unsigned byte read with readUInt8, placed between iRevID and iAwardTimes.
    /// </summary>
    public byte  bVipLevel;
    public int  iAwardTimes;
    public string szMonthGuns;
    
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public static readonly uint LENGTH_szMonthGuns = 64;

    /// <summary>
    /// constructor
    /// </summary>
    public TdrError.ErrorType construct()
    {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

	/// <summary>
    /// load struct from buffer
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = load(ref srcBuf, cutVer);

        usedSize = srcBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// load struct from host buffer
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) 
    {
        //filp Endian is opened
        srcBuf.disableEndian();

		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //member iID
        ret = srcBuf.readInt32(ref this.iID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iMonth
        ret = srcBuf.readInt32(ref this.iMonth);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iDay
        ret = srcBuf.readInt32(ref this.iDay);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member bAwardType
        ret = srcBuf.readUInt8(ref this.bAwardType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iAwardNum
        ret = srcBuf.readInt32(ref this.iAwardNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iAwardID
        ret = srcBuf.readInt32(ref this.iAwardID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iRevID
        ret = srcBuf.readInt32(ref this.iRevID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member bVipLevel
        ret = srcBuf.readUInt8(ref this.bVipLevel);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iAwardTimes
        ret = srcBuf.readInt32(ref this.iAwardTimes);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

		//member szMonthGuns
		int szMonthGunsStrSize = 64;
        // szMonthGuns is the last field, with capacity 64 matching LENGTH_szMonthGuns.
        ret = srcBuf.readFKString(ref szMonthGuns, szMonthGunsStrSize);

        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
			return ret;
        }
        
        return ret;
    }// end of load buffer with special version

}// end of class ResMonthSigingCfg
/// <summary>
/// Holds three ints. It is loaded on its own or as one of the five slots inside
/// ResAddMonthSigingAwardCfg.
/// </summary>
public class AddMonthSigingAwardInfo : tsf4g_csharp_interface
{
    public int  iResID;
    public int  iRevID;
    public int  iNum;
    
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    /// <summary>
    /// constructor
    /// </summary>
    public TdrError.ErrorType construct()
    {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

	/// <summary>
    /// load struct from buffer
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = load(ref srcBuf, cutVer);

        usedSize = srcBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// load struct from host buffer
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) 
    {
        //filp Endian is opened
        srcBuf.disableEndian();

		// When called from the parent, cutVer has already been clamped there, so clamping it again
		// here leaves it unchanged.
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //member iResID
        ret = srcBuf.readInt32(ref this.iResID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iRevID
        ret = srcBuf.readInt32(ref this.iRevID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iNum
        ret = srcBuf.readInt32(ref this.iNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        return ret;
    }// end of load buffer with special version

}// end of class AddMonthSigingAwardInfo
public class ResAddMonthSigingAwardCfg : tsf4g_csharp_interface
{
    public int  iID;
    public int  iAddDay;
    public int  iCount;
    /// <summary>
    /// Holds five slots that are always present, whatever iCount says.
    /// </summary>
    public AddMonthSigingAwardInfo[]  astAddMonthSigingAwardInfo;
    
    /// <summary>
    /// Filling every slot here lets load call each element's load without a null check.
    /// </summary>
    public ResAddMonthSigingAwardCfg()
    {
        astAddMonthSigingAwardInfo = new AddMonthSigingAwardInfo[5];
    for (int i = 0; i < 5; i++)
        {
            this.astAddMonthSigingAwardInfo[i] = new AddMonthSigingAwardInfo();
        }
    }
    
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    /// <summary>
    /// constructor
    /// </summary>
    public TdrError.ErrorType construct()
    {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

	/// <summary>
    /// load struct from buffer
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = load(ref srcBuf, cutVer);

        usedSize = srcBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// load struct from host buffer
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) 
    {
        //filp Endian is opened
        srcBuf.disableEndian();

		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //member iID
        ret = srcBuf.readInt32(ref this.iID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iAddDay
        ret = srcBuf.readInt32(ref this.iAddDay);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iCount
        ret = srcBuf.readInt32(ref this.iCount);
        // iCount is stored but does not bound the element loop below.
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        // If a caller replaced the array with a shorter one, a fresh five-element array is built.
        // An array of five or more is kept, and only its first five elements are loaded.
        if (this.astAddMonthSigingAwardInfo.Length < 5)
        {
            this.astAddMonthSigingAwardInfo = new AddMonthSigingAwardInfo[5];
            for (int i = 0; i < 5; i++)
            {
                this.astAddMonthSigingAwardInfo[i] = new AddMonthSigingAwardInfo();
            }
        }
        
        // Always reads five elements in index order. Each element advances the shared reader, so
        // element i starts where element i-1 ended.
        for (int i = 0; i < 5; i++)
        {
            // Passes the cutVer already clamped above, so each element's version check sees 1.
            ret = this.astAddMonthSigingAwardInfo[i].load(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                // If element i fails, elements before i are already loaded and elements after i
                // keep their previous values.
                return ret;
            }
        }
        
        return ret;
    }// end of load buffer with special version

}// end of class ResAddMonthSigingAwardCfg
/// <summary>
/// Holds a role id, three strings, four point and id ints, a three-int array and two trailing ints.
/// </summary>
public class ResNpcFriendInfoCfg : tsf4g_csharp_interface
{
    public int  iRoleId;
    public string szOpenID;
    public string szName;
    public string szUrl;
    public int  iPassPoints;
    public int  iPkPoints;
    public int  iChallengePoints;
    public int  iRoleCfgId;
    /// <summary>
    /// Holds 3 entries, allocated in the constructor and filled by load.
    /// </summary>
    public int[]  LanqtIdList;
    public int  iRoleVehicleCfgId;
    public int  iMultPveScore;
    
    /// <summary>
    /// The array must hold at least three entries before load runs, because load writes indices 0
    /// to 2 directly.
    /// </summary>
    public ResNpcFriendInfoCfg()
    {
        LanqtIdList = new int[3];
    }
    
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public static readonly uint LENGTH_szOpenID = 64;
    public static readonly uint LENGTH_szName = 64;
    public static readonly uint LENGTH_szUrl = 256;

    /// <summary>
    /// constructor
    /// </summary>
    public TdrError.ErrorType construct()
    {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

	/// <summary>
    /// load struct from buffer
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

        TdrError.ErrorType ret = load(ref srcBuf, cutVer);

        usedSize = srcBuf.getUsedSize();

        return ret;
    }

    /// <summary>
    /// load struct from host buffer
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer) 
    {
        //filp Endian is opened
        srcBuf.disableEndian();

		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //member iRoleId
        ret = srcBuf.readInt32(ref this.iRoleId);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

		//member szOpenID
		int szOpenIDStrSize = 64;
        // szOpenID and szName are each read with capacity 64.
        ret = srcBuf.readFKString(ref szOpenID, szOpenIDStrSize);

        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
			return ret;
        }
        
		//member szName
		int szNameStrSize = 64;
        ret = srcBuf.readFKString(ref szName, szNameStrSize);

        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
			return ret;
        }
        
		//member szUrl
		int szUrlStrSize = 256;
        // szUrl has the largest capacity in this record, 256, matching LENGTH_szUrl.
        ret = srcBuf.readFKString(ref szUrl, szUrlStrSize);

        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
			return ret;
        }
        
        
        //member iPassPoints
        ret = srcBuf.readInt32(ref this.iPassPoints);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iPkPoints
        ret = srcBuf.readInt32(ref this.iPkPoints);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iChallengePoints
        ret = srcBuf.readInt32(ref this.iChallengePoints);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        
        //member iRoleCfgId
        ret = srcBuf.readInt32(ref this.iRoleCfgId);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        // Reads exactly three ints into LanqtIdList, after iRoleCfgId and before
        // iRoleVehicleCfgId.
        for (int i = 0; i < 3; i++)
        {
            //member LanqtIdList
            ret = srcBuf.readInt32(ref this.LanqtIdList[i]);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
        }
        
        //member iRoleVehicleCfgId
        ret = srcBuf.readInt32(ref this.iRoleVehicleCfgId);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        //member iMultPveScore
        ret = srcBuf.readInt32(ref this.iMultPveScore);
        // iMultPveScore is the last field; if it fails, every earlier field has already been
        // updated.
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        
        return ret;
    }// end of load buffer with special version

}// end of class ResNpcFriendInfoCfg
}//end of namespace


/* end of file */
