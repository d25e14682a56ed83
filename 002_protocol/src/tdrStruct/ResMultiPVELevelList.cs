/*
 * Reads ResMultiPVELevelList records from a TDR read buffer. Each record holds integer settings,
 * five strings and a fixed block of ten MultiPVESubLevelInfo entries. The outer load reads its own
 * fields in declaration order, then passes the same TdrReadBuf by ref to each entry's load, so
 * reading continues where the previous field stopped. Both classes normalise the cut version the
 * same way and return the first non-success code unchanged. A failure partway therefore leaves
 * earlier fields and entries filled and later ones as they were.
 */
using tsf4g_tdr_csharp;
namespace tdrStruct
{
    /// <summary>
    /// One sub-level entry, stored as three strings followed by two integers and a float, read in
    /// exactly that order.
    /// </summary>
    public class MultiPVESubLevelInfo: tsf4g_csharp_interface
    {
    	public static readonly uint BASEVERSION = 1;
    	public static readonly uint CURRVERSION = 1;
    	/// <summary>
    	/// load does not read these length constants; it passes its own literal 128 to
    	/// readFKString, so changing a constant alone does not change what load asks for.
    	/// </summary>
    	public static readonly uint LENGTH_szLevelScenePath = 128;
    	public static readonly uint LENGTH_szTaskLevelPath = 128;
    	public static readonly uint LENGTH_szLevelDataPath = 128;
    
		public string		szLevelScenePath;

		public string		szTaskLevelPath;

		public string		szLevelDataPath;

		public int		iEndDelay;

		public int		iEventID;

		public float		fIrritableTime;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            return iRet;
        }
        
        /// <summary>
        /// Same guard as the other byte-array loads: a null or empty array, or a size beyond the
        /// array length, returns an error without reading, and usedSize is set only after the inner
        /// load has run.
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
        /// ResMultiPVELevelList.load also calls this with its shared buffer, so each entry starts
        /// where the previous one ended, and disableEndian is called on that buffer again for every
        /// entry.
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
            
            // readFKString receives this local 128, not LENGTH_szLevelScenePath; the same pattern
            // repeats for the next two strings.
            int unLen_szLevelScenePath = 128;
            /* load szLevelScenePath */
            iRet = srcBuf.readFKString(ref szLevelScenePath, unLen_szLevelScenePath);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            int unLen_szTaskLevelPath = 128;
            /* load szTaskLevelPath */
            iRet = srcBuf.readFKString(ref szTaskLevelPath, unLen_szTaskLevelPath);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            int unLen_szLevelDataPath = 128;
            /* load szLevelDataPath */
            iRet = srcBuf.readFKString(ref szLevelDataPath, unLen_szLevelDataPath);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iEndDelay */
            iRet = srcBuf.readInt32(ref iEndDelay);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iEventID */
            iRet = srcBuf.readInt32(ref iEventID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load fIrritableTime */
            iRet = srcBuf.readFloat(ref fIrritableTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            return iRet;
        }        
    }
    /// <summary>
    /// A level record with fixed integer settings, five strings, a stored count and always ten
    /// sub-level slots.
    /// </summary>
    public class ResMultiPVELevelList: tsf4g_csharp_interface
    {
    	public static readonly uint BASEVERSION = 1;
    	public static readonly uint CURRVERSION = 1;
    	public static readonly uint LENGTH_szTeamateDeadSound = 128;
    	public static readonly uint LENGTH_szTeamateReviveSound = 128;
    	public static readonly uint LENGTH_szSelfDeadSound = 128;
    	public static readonly uint LENGTH_szTipsIconPath = 128;
    	public static readonly uint LENGTH_szScenePath = 128;
    
		public int		iLevelID;

		/// <summary>
		/// This field is read with readUInt32, unlike the signed integers around it.
		/// </summary>
		public uint		ulVersion;

		public int		iReliveCoinLimit;

		public string		szTeamateDeadSound;

		public string		szTeamateReviveSound;

		public string		szSelfDeadSound;

		public string		szTipsIconPath;

		public string		szScenePath;

		public int		iSubLevelCount;

		/// <summary>
		/// Always ten slots, each one filled by the constructor, because load calls load on every
		/// one of the ten slots and needs each to be non-null.
		/// </summary>
		public MultiPVESubLevelInfo[]		astSubLevelInfos = new MultiPVESubLevelInfo[10];

        /// <summary>
        /// Pre-fills all ten slots so that load can be called on a freshly constructed object
        /// without any further setup.
        /// </summary>
        public ResMultiPVELevelList()
        {
            for (int j = 0; j < 10; ++j)
            {
                astSubLevelInfos[j] = new MultiPVESubLevelInfo();
            }
        }

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            return iRet;
        }
        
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
        /// Reads eight scalar and string fields, then the ten entries, all from one buffer position
        /// that advances through every nested call.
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
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load ulVersion */
            iRet = srcBuf.readUInt32(ref ulVersion);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iReliveCoinLimit */
            iRet = srcBuf.readInt32(ref iReliveCoinLimit);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            // As in the sub-level entries, the literal 128 passed here is separate from the
            // LENGTH_ constants; the same holds for the four strings that follow.
            int unLen_szTeamateDeadSound = 128;
            /* load szTeamateDeadSound */
            iRet = srcBuf.readFKString(ref szTeamateDeadSound, unLen_szTeamateDeadSound);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            int unLen_szTeamateReviveSound = 128;
            /* load szTeamateReviveSound */
            iRet = srcBuf.readFKString(ref szTeamateReviveSound, unLen_szTeamateReviveSound);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            int unLen_szSelfDeadSound = 128;
            /* load szSelfDeadSound */
            iRet = srcBuf.readFKString(ref szSelfDeadSound, unLen_szSelfDeadSound);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            int unLen_szTipsIconPath = 128;
            /* load szTipsIconPath */
            iRet = srcBuf.readFKString(ref szTipsIconPath, unLen_szTipsIconPath);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            
            int unLen_szScenePath = 128;
            /* load szScenePath */
            iRet = srcBuf.readFKString(ref szScenePath, unLen_szScenePath);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
            /* load iSubLevelCount */
            iRet = srcBuf.readInt32(ref iSubLevelCount);
            // iSubLevelCount is stored but does not limit the loop below; a count of 3 still leads
            // to ten entries being read from the buffer.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;                   
            }
        	// re-create the array when it is too short
        	if (astSubLevelInfos.Length < 10)
        	{
        	    // This only happens if a caller has replaced the public array with one shorter
        	    // than ten, and the fresh entries then replace whatever it held. A longer array is
        	    // kept, and only its first ten slots are loaded.
        	    astSubLevelInfos = new MultiPVESubLevelInfo[10];
                for (int j = 0; j < 10; ++j)
                {
                    astSubLevelInfos[j] = new MultiPVESubLevelInfo();
                }
        	}
        	
        	
        	for (int i = 0; i < 10; ++i)
        	{
        	    // cutVer has already been normalised above, so each entry receives 1 whether the
        	    // caller passed 0, 1 or a larger value.
        	    iRet = astSubLevelInfos[i].load(ref srcBuf, cutVer);
        	    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        	    {
        	        return iRet;
        	    }
        	}            
            return iRet;
        }        
    }
}
