/*
 * Converts one shot record to and from a TDR byte stream as a fixed sequence of fields, ending
 * with two one-byte fields whose presence depends on the version. The byte-array overloads of pack
 * and unpack check the caller's buffer, wrap it in a TdrWriteBuf or TdrReadBuf and hand off to the
 * stream overloads. The stream overloads write or read each field in declaration order and return
 * the first error they meet. The six nested vectors serialize themselves with the same cutVer.
 * Pack and unpack must keep identical order and version gates, or every byte after a mismatch is
 * misread.
 */
using tsf4g_tdr_csharp;


namespace protocol
{
	public class CSMatchShootData: tsf4g_csharp_interface,IPackable,IUnpackable
	{
		public uint dwShotTime;	
		public CSVector3f stPosition;	
		public CSVector3f stSpeed;	
		public CSVector3s stSourcePos;	
		public CSVector3s stSourceDir;	
		public CSVector3s stTargetPos;	
		public CSVector3s stHitPos;	
		public ushort wCharacterId;	
		public int iFinalDamage;	
		public sbyte chHitBodyType;	
		public byte bMask;	
		public byte bMutiRaycastIndex;	
		public byte bCurInaccuracy;	
		public byte bShotFired;	
		/// <summary>
		/// Allocates all six nested vectors up front, so pack and unpack can call into them
		/// directly; unpack fills these objects in place rather than replacing them.
		/// </summary>
		public CSMatchShootData () 
		{
		
			stPosition = new CSVector3f();
			stSpeed = new CSVector3f();
			stSourcePos = new CSVector3s();
			stSourceDir = new CSVector3s();
			stTargetPos = new CSVector3s();
			stHitPos = new CSVector3s();
		}
		
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Highest layout this class knows; a requested cutVer of zero or above this value is
		/// treated as this one.
		/// </summary>
		public static readonly uint CURRVERSION = 685;
		/// <summary>
		/// bCurInaccuracy is on the wire only when the effective cutVer is 675 or more.
		/// </summary>
		public static readonly uint VERSION_bCurInaccuracy = 675;
		/// <summary>
		/// Equal to CURRVERSION, so bShotFired is written or read only for the newest layout.
		/// </summary>
		public static readonly uint VERSION_bShotFired = 685;
		
		/// <summary>
		/// Allocates nothing and resets no field; it only reports success.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			
			
			return tdr_error;
		}
		
		/// <summary>
		/// Treats size as the writable limit and rejects a null or empty array or a size larger
		/// than the array. On success, buffer is reassigned from destBuf.getBeginPtr() and usedSize
		/// receives the byte count. On failure, usedSize keeps whatever the caller passed in.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = (int)(destBuf.getUsedSize());
			}
			
			return iRet;			
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			
			// Worked values: cutVer 0 or 900 becomes 685 and writes both trailing bytes; cutVer
			// 680 stays 680 and writes bCurInaccuracy but not bShotFired; cutVer 600 writes
			// neither.
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			tdr_error = destBuf.writeUInt32(dwShotTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			// Nested vectors get the already clamped cutVer, so they apply their own version rules
			// to the same target layout.
			tdr_error = stPosition.pack(ref destBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = stSpeed.pack(ref destBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = stSourcePos.pack(ref destBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = stSourceDir.pack(ref destBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = stTargetPos.pack(ref destBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = stHitPos.pack(ref destBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = destBuf.writeUInt16(wCharacterId);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = destBuf.writeInt32(iFinalDamage);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = destBuf.writeInt8(chHitBodyType);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = destBuf.writeUInt8(bMask);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = destBuf.writeUInt8(bMutiRaycastIndex);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			// A lower cutVer leaves this byte out entirely rather than writing a placeholder, so
			// the record is one byte shorter.
			if (VERSION_bCurInaccuracy <= cutVer)
			{
			
			tdr_error = destBuf.writeUInt8(bCurInaccuracy);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			}
			
			
			if (VERSION_bShotFired <= cutVer)
			{
			
			tdr_error = destBuf.writeUInt8(bShotFired);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			}
			

			return tdr_error;
		}
		
		
		/// <summary>
		/// Unlike pack, this sets usedSize even when reading fails, so the caller can see how many
		/// bytes were consumed before the error.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = (int)(srcBuf.getUsedSize());
			
			return iRet;			
		}
		
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			// Reads follow exactly the order pack writes; reordering either side alone breaks
			// compatibility.
			tdr_error = srcBuf.readUInt32(ref dwShotTime);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = stPosition.unpack(ref srcBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = stSpeed.unpack(ref srcBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = stSourcePos.unpack(ref srcBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = stSourceDir.unpack(ref srcBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = stTargetPos.unpack(ref srcBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = stHitPos.unpack(ref srcBuf, cutVer);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = srcBuf.readUInt16(ref wCharacterId);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = srcBuf.readInt32(ref iFinalDamage);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = srcBuf.readInt8(ref chHitBodyType);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = srcBuf.readUInt8(ref bMask);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			
			tdr_error = srcBuf.readUInt8(ref bMutiRaycastIndex);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			// For a layout older than 675 the byte is absent from the stream, so the field is
			// reset to 0 instead of keeping a value from an earlier unpack into this object.
			if (VERSION_bCurInaccuracy <= cutVer)
			{
				
			
			tdr_error = srcBuf.readUInt8(ref bCurInaccuracy);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			}
			else 
			{
				bCurInaccuracy = 0;
			}
			
			if (VERSION_bShotFired <= cutVer)
			{
				
			
			tdr_error = srcBuf.readUInt8(ref bShotFired);
			if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR) 		
			{
				return tdr_error;
			}
			
			}
			else 
			{
				// Same reset for layouts older than 685, where bShotFired is not on the wire.
				bShotFired = 0;
			}
			
			return tdr_error;
		}
	}
};
