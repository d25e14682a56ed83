/*
 * Packs and unpacks a fire-start notification made of a face direction, an aim position (both
 * CSVector3s), a weapon resource id and a weapon skin avatar id. The byte-array overloads wrap the
 * array in a TDR buffer and delegate to the buffer overloads. Those clamp cutVer to CURRVERSION,
 * then walk the fields in a fixed order, passing the same cutVer down into the nested vectors.
 * Each later field is written or read only once cutVer reaches its VERSION_ constant; when
 * unpacking older data it is reset instead.
 */
using System;

namespace protocol
{
	public class CSMatchStartFireNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public CSVector3s stFaceDirection;
		public CSVector3s stAimPosition;
		public System.Int32 iWeaponResId;
		public System.Int32 iWeaponSkinAvatarId;
		
		/// <summary>
		/// Both vectors are allocated here because pack and unpack call into them directly and
		/// never create them.
		/// </summary>
		public CSMatchStartFireNotify() 
		{
			stFaceDirection = new CSVector3s();
			stAimPosition = new CSVector3s();
		}
		
		public static readonly System.UInt32 BASEVERSION = 1;
		/// <summary>
		/// Fields joined the message at these versions: aim position at 247, weapon id at 481, and
		/// skin id at 534, which is also CURRVERSION.
		/// </summary>
		public static readonly System.UInt32 CURRVERSION = 534;
		public static readonly System.UInt32 VERSION_stAimPosition = 247;
		public static readonly System.UInt32 VERSION_iWeaponResId = 481;
		public static readonly System.UInt32 VERSION_iWeaponSkinAvatarId = 534;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		
		/// <summary>
		/// Checks the array and size, then packs through a write buffer limited to size bytes.
		/// buffer and usedSize change only when packing succeeds.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref System.Byte[] buffer, System.Int32 size, ref System.Int32 usedSize, System.UInt32 cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, System.UInt32 cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			   
			// Example: a cutVer of 300 packs the face direction and aim position only, and 500
			// adds the weapon id. A cutVer of 0, or anything above 534, becomes 534 and includes
			// all four fields.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			// Face direction has no version gate, so it is always the first item in the payload at
			// any accepted version.
			ret = stFaceDirection.pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			if (VERSION_stAimPosition <= cutVer)
			{
				ret = stAimPosition.pack(ref destBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			if (VERSION_iWeaponResId <= cutVer)
			{
				ret = destBuf.writeInt32((System.Int32)iWeaponResId);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			if (VERSION_iWeaponSkinAvatarId <= cutVer)
			{
				ret = destBuf.writeInt32((System.Int32)iWeaponSkinAvatarId);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			return ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref System.Byte[] buffer, System.Int32 size, ref System.Int32 usedSize, System.UInt32 cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
			// usedSize is reported whether or not unpacking succeeded.
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, System.UInt32 cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			   
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			ret = stFaceDirection.unpack(ref srcBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			if (VERSION_stAimPosition <= cutVer)
			{
				ret = stAimPosition.unpack(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				// Data older than 247 carries no aim position, so the existing vector is reset
				// through its own construct, and any error from that is returned.
				ret = stAimPosition.construct();
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			if (VERSION_iWeaponResId <= cutVer)
			{
				ret = srcBuf.readInt32(ref iWeaponResId);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				// Zeroed when the version predates the field, so a value from an earlier unpack
				// into this object is not kept.
				iWeaponResId = 0;
			}
			
			if (VERSION_iWeaponSkinAvatarId <= cutVer)
			{
				ret = srcBuf.readInt32(ref iWeaponSkinAvatarId);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				// Same reset as the weapon id, for data older than 534.
				iWeaponSkinAvatarId = 0;
			}
			
			return ret;
		}
	}
}
