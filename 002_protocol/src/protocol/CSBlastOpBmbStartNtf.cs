			/*
			 * Converts a message of iOperation, wCharacterId and iWidgetID to and from a byte
			 * buffer at fixed positions. The byte-array overloads check the array and wrap it in a
			 * write or read buffer. They then call the buffer overloads, which clamp cutVer and
			 * move the fields one after another. Since fields are matched only by position, any
			 * change to the write order needs the same change to the read order.
			 */
			namespace protocol
		{
	public class CSBlastOpBmbStartNtf: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable{

			/// <summary>
			/// Field declaration order has no effect on the bytes; the order of the write and read
			/// calls below alone fixes the layout.
			/// </summary>
			public int iOperation;
			public ushort wCharacterId;
			public int iWidgetID;
		public CSBlastOpBmbStartNtf()
		{
		}
		/// <summary>
		/// Accepted cutVer range. A requested value of 0 or above CURRVERSION is replaced by
		/// CURRVERSION, so with both set to 1 every call runs at version 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
		}

		/// <summary>
		/// Rejects a null or zero-length array, or a size exceeding its length, with the
		/// invalid-parameter error. On success the array reference and usedSize are refreshed from
		/// the write buffer; on failure neither is touched.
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
		/// Layout is iOperation, wCharacterId, iWidgetID, giving 10 bytes at fixed width. Any
		/// failed write returns immediately, possibly after earlier fields have been written.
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

			iRet = destBuf.writeUInt16(wCharacterId);

			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet; 

			iRet = destBuf.writeInt32(iWidgetID);

			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet; 
			
			return iRet;
		}

		/// <summary>
		/// usedSize is assigned after the read whether it succeeded or not, so it is set even on an
		/// error return.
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
		/// Mirrors the write order. A read error returns at once, and fields after the failing one
		/// are left as they were.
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

			iRet = srcBuf.readUInt16(ref wCharacterId);

			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet; 

			iRet = srcBuf.readInt32(ref iWidgetID);

			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet; 
			
			return iRet;

		}



	}
}
