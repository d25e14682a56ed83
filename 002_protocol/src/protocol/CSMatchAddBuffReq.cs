/*
 * Packs and unpacks a request that carries a buff resource id, a duration, a delta value, a target
 * id, a source type and a source id, using the tsf4g TDR read and write buffers. The byte-array
 * overloads wrap the array in a TdrWriteBuf or TdrReadBuf and hand off to the buffer overloads,
 * which do the field-by-field work. Both directions clamp cutVer to CURRVERSION and handle the two
 * source fields only from version 205 on. Pack and unpack therefore need the same cutVer for the
 * layouts to match.
 */
using System;

namespace protocol
{
	public class CSMatchAddBuffReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public System.Int32 iBuffResId;
		public System.Int32 iDuration;
		public System.Int32 iDeltaValue;
		public System.UInt16 wTargetId;
		public System.SByte chSrcType;
		public System.Int32 iSrcId;
		
		public CSMatchAddBuffReq() 
		{
		}
		
		/// <summary>
		/// A cutVer of 0, or one above CURRVERSION, is treated as CURRVERSION. Each VERSION_
		/// constant gives the first version at which that field is on the wire.
		/// </summary>
		public static readonly System.UInt32 BASEVERSION = 1;
		public static readonly System.UInt32 CURRVERSION = 205;
		public static readonly System.UInt32 VERSION_chSrcType = 205;
		public static readonly System.UInt32 VERSION_iSrcId = 205;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		
		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array, then packs through a
		/// TdrWriteBuf limited to size bytes. buffer and usedSize are written back only on success,
		/// so after an error usedSize still holds the caller's value.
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
			   
			// Example: a cutVer of 0 or 300 becomes 205, so every field is written. A cutVer of
			// 204 stays 204 and drops the last two fields.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			// Fields go out in this fixed order. The first write that fails, such as one that runs
			// past size, ends packing with that error, and the fields before it are already in the
			// buffer.
			ret = destBuf.writeInt32((System.Int32)iBuffResId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32((System.Int32)iDuration);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt32((System.Int32)iDeltaValue);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeUInt16((System.UInt16)wTargetId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			// From version 205 the wire form grows from 14 bytes (4+4+4+2) to 19, adding the
			// 1-byte source type and the 4-byte source id.
			if (VERSION_chSrcType <= cutVer)
			{
				ret = destBuf.writeInt8((System.SByte)chSrcType);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			if (VERSION_iSrcId <= cutVer)
			{
				ret = destBuf.writeInt32((System.Int32)iSrcId);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Unlike pack, usedSize is set even when unpacking fails, so it reports how far the reader
		/// got before the error.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref System.Byte[] buffer, System.Int32 size, ref System.Int32 usedSize, System.UInt32 cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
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
			
			ret = srcBuf.readInt32(ref iBuffResId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref iDuration);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref iDeltaValue);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readUInt16(ref wTargetId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			if (VERSION_chSrcType <= cutVer)
			{
				ret = srcBuf.readInt8(ref chSrcType);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				// Data older than 205 has no source type. The field is set to 0 so that a value
				// from an earlier unpack into the same object does not survive.
				chSrcType = 0;
			}
			
			if (VERSION_iSrcId <= cutVer)
			{
				ret = srcBuf.readInt32(ref iSrcId);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				// Zeroed for the same reason as chSrcType when the version predates the field.
				iSrcId = 0;
			}
			
			return ret;
		}
	}
}
