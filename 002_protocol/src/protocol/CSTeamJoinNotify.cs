/*
 * Serializes a team-join notification as a nested TmpTeamMember record followed by a 64-bit
 * ullMasterID that is only on the wire from version 474. The byte-array overloads of pack and
 * unpack check the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf, and delegate to the
 * buffer overloads. Those overloads clamp cutVer to this class's version range and then walk the
 * fields in one fixed order. Both sides must use the same order and cutVer, or the fields shift
 * against each other.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
		public class CSTeamJoinNotify :  tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
		{
			public CSTeamJoinNotify ()
			{
				stTeamMember = new TmpTeamMember();
			}
			/// <summary>
			/// Together with CURRVERSION this sets the accepted version window: a cutVer of 0 or
			/// above 618 is treated as 618.
			/// </summary>
			public static readonly uint BASEVERSION = 1;
			public static readonly uint CURRVERSION = 618;
			///
			//<summary>
			//474
			//</summary>
			public static readonly uint VERSION_ullMasterID = 474;
			public TmpTeamMember stTeamMember;
			public ulong ullMasterID;
			public TdrError.ErrorType construct()
			{
				TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
				return iRet;
			}
			/// <summary>
			/// Returns an invalid-buffer error for a null or empty array, or a size larger than the
			/// array; buffer and usedSize are only changed when packing succeeds.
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
					buffer = destBuf.getBeginPtr() ;
					usedSize = destBuf.getUsedSize();
				}
					return iRet;
			}
			public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
			{
				TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
				if (cutVer == 0 || CURRVERSION < cutVer)
				{
					cutVer = CURRVERSION;
				}
				if (BASEVERSION > cutVer)
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				// The nested member is packed with the already clamped cutVer, so a caller's 0
				// reaches it as 618.
				iRet = stTeamMember.pack(ref destBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				// Example: cutVer 500 writes ullMasterID after the member record, while cutVer 300
				// leaves it out entirely.
				if (VERSION_ullMasterID <= cutVer)
				{
					iRet = destBuf.writeUInt64((System.UInt64)(ullMasterID));
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				return iRet;
			}
			public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
			{
				if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				{
					return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
				}
				TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
				TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
				// usedSize is copied back even when unpacking failed.
				usedSize = srcBuf.getUsedSize();
				return iRet;
			}
			public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
			{
				TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
				if (cutVer == 0 || CURRVERSION < cutVer)
				{
					cutVer = CURRVERSION;
				}
				if (BASEVERSION > cutVer)
				{
					return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
				}
				iRet = stTeamMember.unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				if (VERSION_ullMasterID <= cutVer)
				{
					iRet = srcBuf.readUInt64(ref ullMasterID);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				else
				{
					{
						// Payloads older than 474 carry no master ID, so the field is zeroed
						// instead of keeping a value from an earlier use of this object.
						ullMasterID = 0 ;
					}
				}
				return iRet;
			}
		}
}
