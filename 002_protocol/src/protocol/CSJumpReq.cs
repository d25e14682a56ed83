			/*
			 * Converts a message of an id, a 32-bit time value and three nested vectors to and
			 * from a byte buffer. The byte-array overloads check the array, build a write or read
			 * buffer around it and call the buffer overloads. Those overloads clamp cutVer, handle
			 * the two scalar fields and then have each vector pack or unpack itself into the
			 * shared buffer with the clamped version. Fields are matched by position only, so the
			 * two sequences must be changed together.
			 */
			namespace protocol
		{
	public class CSJumpReq: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable{

			public ushort wCharacterId;
			public uint dwClientTime;
			/// <summary>
			/// Position, speed and direction are moved through their own pack and unpack methods,
			/// in that order.
			/// </summary>
			public CSVector3s stPosition;
			public CSVector3s stSpeed;
			public CSVector3s stDirection;
		/// <summary>
		/// Creates the three vectors up front so that pack and unpack never dereference an unset
		/// field. Assigning null to one afterwards makes pack or unpack throw a
		/// NullReferenceException instead of returning an error.
		/// </summary>
		public CSJumpReq()
		{
					stPosition = new CSVector3s();
					stSpeed = new CSVector3s();
					stDirection = new CSVector3s();
		}
		/// <summary>
		/// Accepted cutVer range. With both at 1, a requested 0 or any larger value becomes 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
		}

		/// <summary>
		/// A null or empty array, or a size exceeding its length, fails with the invalid-parameter
		/// error before anything is written. The caller's buffer reference and usedSize change only
		/// on full success.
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
		/// Writes wCharacterId (2 bytes) and dwClientTime (4 bytes), then the three vectors. It
		/// returns at the first error, so part of the message may already be in the buffer.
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

			iRet = destBuf.writeUInt16(wCharacterId);

			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet; 

			iRet = destBuf.writeUInt32(dwClientTime);

			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet; 
			
			// The vectors get the clamped cutVer, so a requested 0 reaches them as 1.
			iRet = stPosition.pack(ref destBuf, cutVer);

			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			iRet = stSpeed.pack(ref destBuf, cutVer);

			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			iRet = stDirection.pack(ref destBuf, cutVer);

			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;
		}

		/// <summary>
		/// usedSize is assigned after the attempt whether it succeeded or failed.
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
		/// Follows the same order as pack. A failure returns immediately, leaving everything after
		/// the failing field or vector unchanged.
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

			iRet = srcBuf.readUInt16(ref wCharacterId);

			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet; 

			iRet = srcBuf.readUInt32(ref dwClientTime);

			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet; 
			
			// Unpacks into the vector instances created by the constructor, or whatever instances
			// the fields hold now, passing the clamped cutVer.
			iRet = stPosition.unpack(ref srcBuf, cutVer);

			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			iRet = stSpeed.unpack(ref srcBuf, cutVer);

			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			iRet = stDirection.unpack(ref srcBuf, cutVer);

			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;

		}



	}
}
