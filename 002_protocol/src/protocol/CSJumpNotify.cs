			/*
			 * Converts a message of an id, a 32-bit time value and three nested vectors to and
			 * from a byte buffer. The byte-array overloads validate and wrap the array, then
			 * delegate to the buffer overloads. Those overloads clamp cutVer, move the two scalar
			 * fields and then let each vector pack or unpack itself into the same buffer. The
			 * clamped version is passed down to the vectors. Since fields are matched by position,
			 * the write and read sequences must stay identical.
			 */
			namespace protocol
		{
	public class CSJumpNotify: tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable{

			public ushort wCharacterId;
			public uint dwClientTime;
			/// <summary>
			/// The three vectors are packed and unpacked through their own methods, in declaration
			/// order here: position, speed, direction.
			/// </summary>
			public CSVector3s stPosition;
			public CSVector3s stSpeed;
			public CSVector3s stDirection;
		/// <summary>
		/// Allocates all three vectors so that pack and unpack can call into them directly. If one
		/// is later set to null, pack or unpack throws a NullReferenceException rather than
		/// returning an error code.
		/// </summary>
		public CSJumpNotify()
		{
					stPosition = new CSVector3s();
					stSpeed = new CSVector3s();
					stDirection = new CSVector3s();
		}
		/// <summary>
		/// cutVer range for this message. Both values are 1, so every requested cutVer, including
		/// 0, is clamped to 1 before use.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
		}

		/// <summary>
		/// Returns the invalid-parameter error for a null or empty array, or a size larger than the
		/// array. buffer and usedSize are written back only when the whole message, vectors
		/// included, packed without error.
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
		/// Layout is wCharacterId (2 bytes), dwClientTime (4 bytes), then the three vectors in
		/// their own format. Packing stops at the first error from any field or vector.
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
			
			// Each vector receives the already clamped cutVer. A caller passing 0 therefore has
			// the vectors packed at version 1.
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
		/// usedSize is set from the read buffer even when unpacking fails partway.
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
		/// Reads in the exact order pack writes. A failed read returns at once, and fields or
		/// vectors after it keep their prior contents.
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
			
			// Each vector unpacks into the object this message already holds rather than a new
			// one, using the clamped cutVer.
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
