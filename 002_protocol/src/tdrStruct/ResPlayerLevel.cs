/*
 * Decodes one player-level record of three ints, iLevel, iLevelUpExp and iHealth, from a byte
 * buffer. The byte-array load checks the buffer and delegates to the TdrReadBuf load, which clamps
 * the cut version and reads the three fields in order, stopping at the first non-zero result.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	public class ResPlayerLevel : tsf4g_csharp_interface
	{
		#region variable
		public int iLevel;
		public int iLevelUpExp;
		public int iHealth;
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

            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
			

			// This is taken from the reader even after a failed read. With all three reads
			// succeeding, it covers exactly the three int fields.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType load(
									ref TdrReadBuf srcBuf,
									uint cutVer)
		{
			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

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
			// "iLevelUpExp"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iLevelUpExp);

			if (iRet != 0)
			{
				return iRet;
			}
			// "iHealth"          尺寸单位: 1
			iRet = srcBuf.readInt32(ref iHealth);

			if (iRet != 0)
			{
				return iRet;
			}
			// This is reached only when all three reads returned 0.
			return iRet;
		}

	}
}
