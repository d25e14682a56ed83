/*
 * Reads a dependence record from a binary buffer. The byte-array load checks the buffer, wraps it
 * in a reader and hands off to the reader-based load. That load reads a count and then three
 * integer IDs in fixed order.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    public class BuffDependences :  tsf4g_csharp_interface 
    {
        public  BuffDependences()
        {
			IDs = new int[3];
        }
        public int iDependenceNum;
		public int[] IDs;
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

			
			// A cutVer of 0 or above CURRVERSION becomes CURRVERSION, so 0 and 9 both become 1
			// here.
			if (0 == cutVer || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}


			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			iRet = srcBuf.readInt32(ref iDependenceNum);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// All three slots are read whatever iDependenceNum holds, so a count of 1 still
			// consumes three IDs.
			if (IDs.Length < 3)
			{
				IDs = new int[3];
			}
			for (int i=0; i<3; i++)
			{
				iRet = srcBuf.readInt32(ref IDs[i]);

				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}
			return iRet;
		}
    }
}
