/*
 * Serializes a shot record that carries the same fields as the full shot record, except the float
 * position and speed vectors. The byte-array entry points validate the array, wrap it in a TDR
 * read or write buffer, and forward to the stream methods. The stream methods clamp the version,
 * then write or read the scalars and the four short vectors in a fixed order. They stop at the
 * first failing step. The last two bytes are gated by version, and unpack zeroes them when they
 * are absent.
 */
using tsf4g_tdr_csharp;


namespace protocol
{
	public class CSMatchSimpleShootData: tsf4g_csharp_interface,IPackable,IUnpackable
	{
		public uint dwShotTime;	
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
		/// Only the four short vectors need allocating; unpack reads into these same instances.
		/// </summary>
		public CSMatchSimpleShootData () 
		{
		
			stSourcePos = new CSVector3s();
			stSourceDir = new CSVector3s();
			stTargetPos = new CSVector3s();
			stHitPos = new CSVector3s();
		}
		
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Sets the ceiling for cutVer: zero, or any value above 685, is replaced by 685 before any
		/// field is written or read.
		/// </summary>
		public static readonly uint CURRVERSION = 685;
		/// <summary>
		/// Layouts from 675 onward include bCurInaccuracy after bMutiRaycastIndex.
		/// </summary>
		public static readonly uint VERSION_bCurInaccuracy = 675;
		/// <summary>
		/// Layouts from 685 onward also carry bShotFired as the final byte.
		/// </summary>
		public static readonly uint VERSION_bShotFired = 685;
		
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;
			
			
			return tdr_error;
		}
		
		/// <summary>
		/// Fails early for a null or zero-length array or when size exceeds the array length. Only
		/// a successful pack updates buffer and usedSize.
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
			
			// For example, cutVer 680 is kept and yields a layout with bCurInaccuracy but without
			// bShotFired.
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
			
			
			// Stream order starts with dwShotTime and then the source position; unlike the full
			// shot record, no float position or speed precedes the short vectors.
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
			
			// The byte is skipped, not zero-filled, for older layouts, so the reader must apply
			// the same threshold.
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
		/// usedSize is assigned whether or not unpack succeeded, reflecting how far the read buffer
		/// advanced.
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
			
			
			// Mirrors pack field by field; any change to one side's order or gates must be made on
			// the other.
			tdr_error = srcBuf.readUInt32(ref dwShotTime);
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
			
			// Uses the clamped cutVer, so a sender and receiver that agree on a version also agree
			// on whether this byte exists.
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
				// Clears the field when the layout predates it, so a reused object does not keep
				// an older value.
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
				// Likewise cleared when the stream predates version 685.
				bShotFired = 0;
			}
			
			return tdr_error;
		}
	}
};
