/*
 * Decodes two small float records from a binary buffer. Each class offers the same pair of
 * loaders. The byte-array one validates the array, builds a reader from it and the size, delegates
 * to the reader-based one, and reports the reader's used size even when decoding failed. The
 * reader-based load clamps the version and reads the floats in declaration order, stopping at the
 * first error.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class AvatarSkillDesc :  tsf4g_csharp_interface 
    {
        public  AvatarSkillDesc()
        {
        }
        public float fKillCommonSolider;
		public float fKillEliteSolider;
		public float fKillBossSolider;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

        /// <summary>
        /// Null, empty, or a size larger than the array returns the invalid-buffer error before any
        /// reading.
        /// </summary>
        public TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || (buffer.GetLength(0)) == 0 || size > (buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf tempSrcBuf = new TdrReadBuf(ref buffer, size);

			TdrError.ErrorType iRet = this.load(ref tempSrcBuf, cutVer);

			// usedSize is set from the reader even when iRet is an error, so callers see how far
			// the reader got before the failure.
			usedSize = tempSrcBuf.getUsedSize();

			return iRet;
		}

        public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}


			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			// The order of these reads is the order in the buffer; reordering them changes which
			// float lands in which field.
			iRet = srcBuf.readFloat(ref fKillCommonSolider);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readFloat(ref fKillEliteSolider);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readFloat(ref fKillBossSolider);

			// On a failure partway through, fields read earlier already hold new values while
			// later ones keep their previous ones.
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			return iRet;
		}
    }
    public class GameModeSkillRev :  tsf4g_csharp_interface 
    {
        public  GameModeSkillRev()
        {
        }
        public float fPVE_Chlg;
		public float fPVE_Level;
		public float fPVE_TeamPVE;
		public float fPVP_FixMove;
		public float fPVP_FreeMove;
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

        public TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || (buffer.GetLength(0)) == 0 || size > (buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf tempSrcBuf = new TdrReadBuf(ref buffer, size);

			TdrError.ErrorType iRet = this.load(ref tempSrcBuf, cutVer);

			usedSize = tempSrcBuf.getUsedSize();

			return iRet;
		}

        public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}


			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			// Five floats are read in declaration order, so a load either fills all five fields or
			// stops at the first failing read.
			iRet = srcBuf.readFloat(ref fPVE_Chlg);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readFloat(ref fPVE_Level);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readFloat(ref fPVE_TeamPVE);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readFloat(ref fPVP_FixMove);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = srcBuf.readFloat(ref fPVP_FreeMove);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			return iRet;
		}
    }
}
