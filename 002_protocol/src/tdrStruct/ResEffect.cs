/*
 * Decodes buff visual effect data from a TdrReadBuf. BuffEffect reads a count, three EffectUnit
 * entries and one MaterailInfo. MaterailInfo reads a flag, an embedded MatColor and two
 * fixed-length path strings. EffectUnit reads a type, a 16-bit position type and one fixed-length
 * path. Every nested load takes the same reader by reference, so fields are consumed in
 * declaration order, and a failure at any depth stops the whole decode and is passed up unchanged.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct {
    /// <summary>
    /// One effect entry: a 32-bit type, an unsigned 16-bit position type, then a path string read
    /// with a length of 128.
    /// </summary>
    public class EffectUnit : tsf4g_csharp_interface {

        public int iEffectType;
        /// <summary>
        /// Read with readUInt16, unlike the 32-bit type before it.
        /// </summary>
        public ushort wPosType;
        /// <summary>
        /// Stays null after construction, because the constructor does not assign it; only load
        /// sets it.
        /// </summary>
        public string szEffectPath;
           //[128]chars

        public static readonly uint LENGTH_szEffectPath = 128;


        public EffectUnit() {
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
            // A cutVer of 0 or above CURRVERSION is replaced by CURRVERSION before the base
            // version check.
            if (cutVer == 0 || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if(BASEVERSION > cutVer)
            {
                return  TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            /*read EFFECTTYPE*/

            iRet = srcBuf.readInt32(ref iEffectType);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read POSTYPE*/

            iRet = srcBuf.readUInt16(ref wPosType);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

	        {/*load FKString:szEffectPath*/
		        // The literal 128 equals LENGTH_szEffectPath but is not taken from it, so a change
		        // to one has to be copied to the other for the read length to match the declared
		        // length.
		        int count = (int)128;
		        iRet = srcBuf.readFKString(ref szEffectPath, count);

			    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			    {
				    return iRet;
			    }
	        }



            return iRet;

        }


     }

    /// <summary>
    /// Four signed 16-bit channels read in R, G, B, A order. MaterailInfo embeds one of these
    /// between its flag and its paths.
    /// </summary>
    public class MatColor : tsf4g_csharp_interface {

        public short R;
        public short G;
        public short B;
        public short A;



        public MatColor() {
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
            /*read R*/

            iRet = srcBuf.readInt16(ref R);

			// If an earlier channel fails, the later channels keep their previous values.
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read G*/

            iRet = srcBuf.readInt16(ref G);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read B*/

            iRet = srcBuf.readInt16(ref B);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            /*read A*/

            iRet = srcBuf.readInt16(ref A);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }



            return iRet;

        }


     }

    /// <summary>
    /// Material override block. nHasMatChange is read as a 16-bit value, and the color and both
    /// paths are read whatever it holds.
    /// </summary>
    public class MaterailInfo : tsf4g_csharp_interface {

        public short nHasMatChange;
        public MatColor stMColor;
        public string szMatPath;
           //[128]chars
        public string szMatPathFX;
           //[128]chars

        public static readonly uint LENGTH_szMatPath = 128;

        public static readonly uint LENGTH_szMatPathFX = 128;

        /// <summary>
        /// stMColor has to exist before load, which calls into it with no null check. The two path
        /// strings stay null until loaded.
        /// </summary>
        public MaterailInfo() {
            stMColor = new MatColor();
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
            /*read HASMATCHANGE*/

            iRet = srcBuf.readInt16(ref nHasMatChange);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            // The embedded color is read from the same reader, between the flag and the paths,
            // using the already clamped cutVer.
            iRet = stMColor.load(ref srcBuf, cutVer);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

	        {/*load FKString:szMatPath*/
		        // The length 128 matches LENGTH_szMatPath. The next block uses the same value for
		        // LENGTH_szMatPathFX.
		        int count = (int)128;
		        iRet = srcBuf.readFKString(ref szMatPath, count);

			    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			    {
				    return iRet;
			    }
	        }

	        {/*load FKString:szMatPathFX*/
		        int count = (int)128;
		        iRet = srcBuf.readFKString(ref szMatPathFX, count);

			    if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			    {
				    return iRet;
			    }
	        }



            return iRet;

        }


     }

    /// <summary>
    /// Groups three effect slots with one material. iNum is read first, but all three EffectUnit
    /// slots are always decoded.
    /// </summary>
    public class BuffEffect : tsf4g_csharp_interface {

        public int iNum;
        public EffectUnit[] astEffects;
        public MaterailInfo stMaterail;


        /// <summary>
        /// Every nested object is created here so that load can fill them without allocating.
        /// </summary>
        public BuffEffect() {
            astEffects = new EffectUnit[3];
            for (int i=0; i<3; ++i) 
            {
               astEffects[i] = new EffectUnit();
            }
            stMaterail = new MaterailInfo();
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
            /*read NUM*/

            iRet = srcBuf.readInt32(ref iNum);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }

            // An array shorter than three is replaced with three fresh EffectUnit objects. A
            // longer one keeps its extra slots unread.
            if (astEffects.Length < 3) {
                astEffects = new EffectUnit[3];
                for (int i=0; i<3; ++i) 
                {
                   astEffects[i] = new EffectUnit();
                }
            }

            // Effects are read in index order. The material below is read only if all three
            // succeed.
            for (int i=0; i<3; ++i) {
                iRet = astEffects[i].load(ref srcBuf, cutVer);

				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
                {
            		return iRet;
                }
            }

            // The material block is the last part of a BuffEffect, so its error, or success, is
            // the final result.
            iRet = stMaterail.load(ref srcBuf, cutVer);

			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
	            return iRet;
            }



            return iRet;

        }

    }

}
