/*
 * Decodes one player-upgrade record from a byte buffer into six public int fields. The byte-array
 * load checks the buffer, wraps it in a TdrReadBuf and passes it to the reader-based load. That
 * load settles the cut version and then reads the fields one by one in declaration order, stopping
 * at the first read that returns a non-zero error.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResPlayerUpgrade : tsf4g_csharp_interface
	{
		#region variable
		public int iLevel;
		public int iHP;
		public int iArmor;
		public int iTotalExp;
		public int iTotalHealth;
		public int iAddVigorLevelUp;
		#endregion variable

		#region meta_data
		public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
		#endregion meta_data

		public TdrError.ErrorType construct()
		{	
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType load(
									ref byte[]	buffer,
									int size,
									ref int usedSize,
									uint cutVer )
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            // The reader-based overload does all the decoding. usedSize is then taken from the
            // reader even when that call failed, so the caller sees how many bytes were consumed
            // before the error.
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			

			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType load(
									ref TdrReadBuf srcBuf,
									uint cutVer)
		{
			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// Both versions are 1, so any cutVer (0, 1 or 5) ends up as 1 and the too-small check
			// below cannot fire.
			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// "iLevel"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iLevel);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iHP"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iHP);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iArmor"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iArmor);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iTotalExp"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iTotalExp);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iTotalHealth"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iTotalHealth);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iAddVigorLevelUp"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iAddVigorLevelUp);

			if (iRet != 0)
			{
				return iRet;
			}
			return iRet;
		}

	}
}
