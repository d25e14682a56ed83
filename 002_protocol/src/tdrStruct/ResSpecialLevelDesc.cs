/*
 * Reads a ResSpecialLevelDesc record from a TDR read buffer: eleven integers followed by a fixed
 * block of ten SpecialItemDesc entries, each holding an item ID and a count. The outer load reads
 * its integers in declaration order and then passes the same TdrReadBuf by ref to each entry's
 * load, so the position advances through all of them. Both classes normalise the cut version
 * identically and stop at the first non-success code. On failure, already-read fields and entries
 * hold new values and the rest keep their old ones.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    /// <summary>
    /// A single item entry, stored as iItemID then iItemCount and read in that order.
    /// </summary>
    public class SpecialItemDesc: tsf4g_csharp_interface
    {
    	public static readonly uint BASEVERSION = 1;
    	public static readonly uint CURRVERSION = 1;
    
		public int		iItemID;

		public int		iItemCount;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            return iRet;
        }
        
        /// <summary>
        /// Used on its own, this validates the array and size and reports usedSize; when nested,
        /// only the buffer overload below is called.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }            
           
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);                        
            
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            
            usedSize = srcBuf.getUsedSize();
                        
            return iRet;     
        }
        
        /// <summary>
        /// When called from ResSpecialLevelDesc.load, the buffer already sits after the previous
        /// field, and disableEndian is called on it again for each of the ten entries.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            if (cutVer == 0 || CURRVERSION < cutVer)
            {                
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }           
            
            /* load iItemID */
            iRet = srcBuf.readInt32(ref iItemID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iItemCount */
            iRet = srcBuf.readInt32(ref iItemCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            return iRet;
        }        
    }
    /// <summary>
    /// Eleven integer settings followed by always ten item slots.
    /// </summary>
    public class ResSpecialLevelDesc: tsf4g_csharp_interface
    {
    	public static readonly uint BASEVERSION = 1;
    	public static readonly uint CURRVERSION = 1;
    
		public int		iLevelID;

		public int		iIsShowFightPrepare;

		public int		iCanHireFriend;

		public int		iCanUseLansquenet;

		public int		iCanPlayerRevive;

		public int		iIsShowSwitchWeapon;

		public int		iIsOnlyUseSpecialWeapon;

		public int		iMainHandWeaponID;

		public int		iSubHandWeaponID;

		public int		iIsOnlyUseSpecialItem;

		/// <summary>
		/// iItemTypeCount is read and stored but does not bound the item loop; a value of 2 still
		/// leads to ten entries being read.
		/// </summary>
		public int		iItemTypeCount;

		/// <summary>
		/// Ten slots are created here and filled in the constructor, because load calls load on
		/// each of the ten and needs every slot to be non-null.
		/// </summary>
		public SpecialItemDesc[]		astItems = new SpecialItemDesc[10];

        /// <summary>
        /// Pre-fills every slot so that a newly constructed object can be loaded directly.
        /// </summary>
        public ResSpecialLevelDesc()
        {
            for (int j = 0; j < 10; ++j)
            {
                astItems[j] = new SpecialItemDesc();
            }
        }

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            return iRet;
        }
        
        /// <summary>
        /// Same argument guard as the other array loads: invalid input returns an error before any
        /// read, and valid input always gets usedSize set after loading.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }            
           
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);                        
            
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            
            usedSize = srcBuf.getUsedSize();
                        
            return iRet;     
        }
        
        /// <summary>
        /// Unlike ResMultiPVELevelList.load, this does not rebuild a short array before the loop,
        /// so astItems must still have at least ten non-null entries when it is called.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            if (cutVer == 0 || CURRVERSION < cutVer)
            {                
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }           
            
            /* load iLevelID */
            iRet = srcBuf.readInt32(ref iLevelID);
            // Each integer read below returns its error code immediately, leaving later fields and
            // all ten items unread.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iIsShowFightPrepare */
            iRet = srcBuf.readInt32(ref iIsShowFightPrepare);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iCanHireFriend */
            iRet = srcBuf.readInt32(ref iCanHireFriend);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iCanUseLansquenet */
            iRet = srcBuf.readInt32(ref iCanUseLansquenet);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iCanPlayerRevive */
            iRet = srcBuf.readInt32(ref iCanPlayerRevive);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iIsShowSwitchWeapon */
            iRet = srcBuf.readInt32(ref iIsShowSwitchWeapon);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iIsOnlyUseSpecialWeapon */
            iRet = srcBuf.readInt32(ref iIsOnlyUseSpecialWeapon);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iMainHandWeaponID */
            iRet = srcBuf.readInt32(ref iMainHandWeaponID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iSubHandWeaponID */
            iRet = srcBuf.readInt32(ref iSubHandWeaponID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iIsOnlyUseSpecialItem */
            iRet = srcBuf.readInt32(ref iIsOnlyUseSpecialItem);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iItemTypeCount */
            iRet = srcBuf.readInt32(ref iItemTypeCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
        	
        	
        	// Exactly ten entries are read in index order, whatever iItemTypeCount says, so the
        	// buffer must contain all ten.
        	for (int i = 0; i < 10; ++i)
        	{
        	    // cutVer was normalised above, so each item receives the capped value, 1, whatever
        	    // the caller passed.
        	    iRet = astItems[i].load(ref srcBuf, cutVer);
        	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        	    {
        	        return iRet;
        	    }
        	}            
            return iRet;
        }        
    }
}
