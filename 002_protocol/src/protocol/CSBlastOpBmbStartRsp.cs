			/*
			 * Converts a message of iOperation and iWidgetID to and from a byte buffer. The
			 * byte-array overloads check the array and wrap it. They then call the buffer
			 * overloads, which clamp cutVer and move the two 32-bit fields in order. Because
			 * fields are matched by position, pack and unpack must keep the same sequence.
			 */
			namespace protocol
		{
	public class CSBlastOpBmbStartRsp: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable{

			public int iOperation;
			public int iWidgetID;
		public CSBlastOpBmbStartRsp()
		{
		}
		/// <summary>
		/// cutVer bounds. Both are 1, so any requested value, whether 0 or larger than 1, ends up
		/// as 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
		}

		/// <summary>
		/// Rejects a null or empty array, or a size beyond the array length. Only a successful pack
		/// updates buffer and usedSize.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte []buffer, int size , ref int usedSize , uint	cutVer )
		{
			//从这个函数的外部调用打包接口，你可以更方便的控制写缓冲的大小
			if (buffer == null || buffer.GetLength(0) == 0
				|| size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer , size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref  destBuf, cutVer);

			if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		/// <summary>
		/// Writes iOperation then iWidgetID, 8 bytes at fixed width. A failed first write skips the
		/// second.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint	cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			  //是否对cutver值进行修正
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				   cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeInt32(iOperation);

			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet; 

			iRet = destBuf.writeInt32(iWidgetID);

			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet; 
			
			return iRet;
		}

		/// <summary>
		/// usedSize is filled in after every unpack attempt, not only successful ones.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte []buffer, int size, ref int usedSize,  uint cutVer)
		{
			//从这个函数的外部调用解包接口，你可以更方便的控制读缓冲的大小
			if (buffer == null || buffer.GetLength(0) == 0
				|| size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf , cutVer);

			 usedSize = srcBuf.getUsedSize();

		   return iRet;

		}


		/// <summary>
		/// Reads in write order. A failure reading iOperation leaves iWidgetID at its previous
		/// value.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint	cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			  //是否对cutver值进行修正
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				   cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				   return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref iOperation);

			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet; 

			iRet = srcBuf.readInt32(ref iWidgetID);

			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet; 
			
			return iRet;

		}



	}
}
