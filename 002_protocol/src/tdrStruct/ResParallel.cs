/*
 * Decodes parallel-effect resource data from TdrReadBuf readers. ResParallel reads an ID and a
 * total, then ten Parallels, each of which reads a count and two integer IDs. ResParallelAttr is a
 * separate record of timing and flag fields, two embedded TriggerData pairs, five buff IDs, three
 * fixed-length strings and a trailing 16-bit flag. Count fields such as iParallelNum, iTotal,
 * iTriggerDataNum and iBuffNum are stored but never bound the loops, which always read the full
 * fixed arrays. Every load returns on its first error, leaving earlier fields updated.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct {
    /// <summary>
    /// A count followed by exactly two integer IDs, read in that order.
    /// </summary>
    public class Parallels : tsf4g_csharp_interface {

        public int iParallelNum;
        /// <summary>
        /// Plain ints rather than objects, so a rebuild here only reallocates and needs no per-slot
        /// construction.
        /// </summary>
        public int[] ParallelIDs;


        public Parallels() {
            ParallelIDs = new int[2];
        }

        public static readonly uint BASEVERSION =  1;
	public static readonly uint CURRVERSION =  1;
        public TdrError.ErrorType construct() {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        public TdrError.ErrorType load(ref byte[]buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            /*read PARALLELNUM*/

            iRet = srcBuf.readInt32(ref iParallelNum);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            // An array shorter than two is replaced with a zeroed length-two array. A longer one
            // keeps its extra entries untouched.
            if (ParallelIDs.Length < 2) {
                ParallelIDs = new int[2];
            }

            for (int i=0; i<2; ++i) {
                // Reads straight into the array element by reference. Both IDs are read even when
                // iParallelNum is 0 or 1.
                iRet = srcBuf.readInt32(ref ParallelIDs[i]);

				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
            		return iRet;
                }
            }



            return iRet;

        }

    }

    /// <summary>
    /// Reads iResID and iTotal, then ten Parallels back to back, twenty IDs in all. iTotal does not
    /// limit this.
    /// </summary>
    public class ResParallel : tsf4g_csharp_interface {

        public int iResID;
        public int iTotal;
        public Parallels[] astParallels;


        public ResParallel() {
            astParallels = new Parallels[10];
            for (int i=0; i<10; ++i) 
            {
               astParallels[i] = new Parallels();
            }
        }

        public static readonly uint BASEVERSION =  1;
	public static readonly uint CURRVERSION =  1;
        public TdrError.ErrorType construct() {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Rejects a null or empty array or a size past its end, then decodes through the
        /// shared-reader overload and reports usedSize.
        /// </summary>
        public TdrError.ErrorType load(ref byte[]buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            /*read RESID*/

            iRet = srcBuf.readInt32(ref iResID);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read TOTAL*/

            iRet = srcBuf.readInt32(ref iTotal);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            // An array shorter than ten is rebuilt with ten fresh Parallels, discarding what it
            // held.
            if (astParallels.Length < 10) {
                astParallels = new Parallels[10];
                for (int i=0; i<10; ++i) 
                {
                   astParallels[i] = new Parallels();
                }
            }

            // Each Parallels reads its count and two IDs before the next starts. The first error
            // ends the whole record.
            for (int i=0; i<10; ++i) {
                iRet = astParallels[i].load(ref srcBuf, cutVer);

				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
            		return iRet;
                }
            }



            return iRet;

        }


    }

    /// <summary>
    /// A type code followed by a float value. ResParallelAttr reads exactly two of these right
    /// after iTriggerDataNum.
    /// </summary>
    public class TriggerData : tsf4g_csharp_interface {

        public int iValueType;
        public float fValue;



        public TriggerData() {
        }

        public static readonly uint BASEVERSION =  1;
	public static readonly uint CURRVERSION =  1;
        public TdrError.ErrorType construct() {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        public TdrError.ErrorType load(ref byte[]buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            /*read VALUETYPE*/

            iRet = srcBuf.readInt32(ref iValueType);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read VALUE*/

            iRet = srcBuf.readFloat(ref fValue);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }



            return iRet;

        }


     }

    /// <summary>
    /// Wire order is declaration order: iID, the float fProbability and six more integers, then two
    /// TriggerData, two integers, five buff IDs, three strings and the 16-bit nManualTrigger.
    /// </summary>
    public class ResParallelAttr : tsf4g_csharp_interface {

        public int iID;
        public float fProbability;
        public int iCDTime;
        public int iLastTriggerTime;
        public int iIsActive;
        public int iIsHalo;
        public int iTriggerEventID;
        public int iTriggerDataNum;
        public TriggerData[] astTriggerData;
        public int iTriggerSkillID;
        public int iBuffNum;
        public int[] Buffs;
        public string szName;
           //[64]chars
        public string szDesc;
           //[512]chars
        public string szIconPath;
           //[64]chars
        public short nManualTrigger;

        public static readonly uint LENGTH_szName = 64;

        public static readonly uint LENGTH_szDesc = 512;

        public static readonly uint LENGTH_szIconPath = 64;

        /// <summary>
        /// Builds two TriggerData objects and a zeroed five-slot Buffs array. The three strings
        /// stay null until load.
        /// </summary>
        public ResParallelAttr() {
            astTriggerData = new TriggerData[2];
            for (int i=0; i<2; ++i) 
            {
               astTriggerData[i] = new TriggerData();
            }
            Buffs = new int[5];
        }

        public static readonly uint BASEVERSION =  1;
	public static readonly uint CURRVERSION =  1;
        public TdrError.ErrorType construct() {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Same buffer checks as the other records. usedSize is set even when decoding fails
        /// partway.
        /// </summary>
        public TdrError.ErrorType load(ref byte[]buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            srcBuf.disableEndian();
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above CURRVERSION is clamped, and the result is passed on to both
            // TriggerData loads.
            if (cutVer == 0 || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            /*read ID*/

            iRet = srcBuf.readInt32(ref iID);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read PROBABILITY*/

            iRet = srcBuf.readFloat(ref fProbability);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read CDTIME*/

            iRet = srcBuf.readInt32(ref iCDTime);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read LASTTRIGGERTIME*/

            iRet = srcBuf.readInt32(ref iLastTriggerTime);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read ISACTIVE*/

            iRet = srcBuf.readInt32(ref iIsActive);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read ISHALO*/

            iRet = srcBuf.readInt32(ref iIsHalo);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read TRIGGEREVENTID*/

            iRet = srcBuf.readInt32(ref iTriggerEventID);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read TRIGGERDATANUM*/

            iRet = srcBuf.readInt32(ref iTriggerDataNum);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            // An array shorter than two is rebuilt with fresh TriggerData objects before reading.
            if (astTriggerData.Length < 2) {
                astTriggerData = new TriggerData[2];
                for (int i=0; i<2; ++i) 
                {
                   astTriggerData[i] = new TriggerData();
                }
            }

            // Both trigger entries are read even when iTriggerDataNum is 0 or 1.
            for (int i=0; i<2; ++i) {
                iRet = astTriggerData[i].load(ref srcBuf, cutVer);

				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
            		return iRet;
                }
            }

            /*read TRIGGERSKILLID*/

            iRet = srcBuf.readInt32(ref iTriggerSkillID);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read BUFFNUM*/

            iRet = srcBuf.readInt32(ref iBuffNum);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            // Only Buffs is reallocated here, since plain ints need no per-slot construction.
            if (Buffs.Length < 5) {
                Buffs = new int[5];
            }

            // Five buff IDs are read whatever iBuffNum says. With iBuffNum 2, the remaining three
            // slots still take the next values from the buffer.
            for (int i=0; i<5; ++i) {
                iRet = srcBuf.readInt32(ref Buffs[i]);

				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
            		return iRet;
                }
            }

	        {/*load FKString:szName*/
		        // The lengths 64, 512 and 64 equal LENGTH_szName, LENGTH_szDesc and
		        // LENGTH_szIconPath, but are written here as literals rather than taken from the
		        // constants.
		        int count = (int)64;
		        iRet = srcBuf.readFKString(ref szName, count);

			    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			    {
				    return iRet;
			    }
	        }

	        {/*load FKString:szDesc*/
		        int count = (int)512;
		        iRet = srcBuf.readFKString(ref szDesc, count);

			    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			    {
				    return iRet;
			    }
	        }

	        {/*load FKString:szIconPath*/
		        int count = (int)64;
		        iRet = srcBuf.readFKString(ref szIconPath, count);

			    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			    {
				    return iRet;
			    }
	        }

            /*read MANUALTRIGGER*/

            iRet = srcBuf.readInt16(ref nManualTrigger);

			// nManualTrigger is the last field, so it is read only when every earlier field,
			// including all three strings, succeeded.
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }



            return iRet;

        }

    }

}
