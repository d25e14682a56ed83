/*
 * Defines a match-join request made of a join type, a room id, a nested CSMatchPlayerData and a
 * selected map id, and converts it to and from the TDR binary format. Fields are written and read
 * in declaration order. The player data is packed or unpacked in place on the same buffer by its
 * own methods, so its variable size, which depends on its strings and versioned fields, decides
 * where iSelectedMapId lands.
 */
using tsf4g_tdr_csharp;

#region METALINE
//<METALINE>
//	<class version="1" name="CSMatchJoinMatchReq">
//		<entry name="iJoinType" type="int32" defaultvalue="0" />
//		<entry name="ullRoomId" type="uint64" defaultvalue="0" />
//		<entry name="stPlayerData" type="CSMatchPlayerData" />
//		<entry name="iSelectedMapId" type="int32" defaultvalue="0" />
//	</class>
//</METALINE>
#endregion

namespace protocol
{
	public class CSMatchJoinMatchReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public static readonly uint BASEVERSION = (uint)1;
		/// <summary>
		/// CURRVERSION equals the player data's newest version. None of this class's own fields is
		/// versioned, so cutVer matters only for what the nested player data includes.
		/// </summary>
		public static readonly uint CURRVERSION = (uint)618;

		public int iJoinType;
		public ulong ullRoomId;
		public CSMatchPlayerData stPlayerData;
		public int iSelectedMapId;
		public CSMatchJoinMatchReq()
		{
			stPlayerData = new CSMatchPlayerData();
		}

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack(ref byte[] buffer,  int size,  ref int usedSize, uint cutVer)
		{
			if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,  size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if ( TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// After this step cutVer is never 0, so the player data receives a concrete version.
			// For example, it receives 618 when the caller passed 0.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeInt32( iJoinType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt64( ullRoomId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// An error from the nested pack is returned at once, and iSelectedMapId is not
			// written.
			iRet = this.stPlayerData.pack( ref destBuf,  cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32( iSelectedMapId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		return iRet;
		}
		/// <summary>
		/// usedSize is set even on failure, and fields read before a failing step keep their new
		/// values.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,  size);
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet    = TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32(ref this.iJoinType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt64(ref this.ullRoomId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// The player data must be unpacked with the same cutVer used to pack it. Otherwise its
			// versioned fields are read from the wrong bytes, and iSelectedMapId is read from the
			// wrong position.
			iRet = this.stPlayerData.unpack( ref srcBuf,  cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32( ref this.iSelectedMapId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		return iRet;
		}
	}
}
