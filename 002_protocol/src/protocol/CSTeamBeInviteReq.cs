/*
 * Serialises and deserialises a versioned message whose layout grows with the cut version. Three
 * leading fields are always present, each later field is gated by a VERSION_ constant and moved
 * only when cutVer has reached it, and three unsigned fields close the encoding for every cutVer.
 * Pack and unpack must keep the same field order, because the reader finds each field purely by
 * position. The play list is a variable-length array of at most 10 nested PlayListDetail records
 * whose length is carried by iPlayListCount just before it. ArmerEquipScheme is packed and
 * unpacked as a nested record with the same cutVer.
 */
namespace protocol
{
	public class CSTeamBeInviteReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable 
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 606;
		/// <summary>
		/// Each VERSION_ constant is the lowest cut version whose encoding includes that field;
		/// fields sharing a constant, such as the three at 180, appear or vanish together.
		/// </summary>
		public static readonly uint VERSION_iRoomType = 180;
		public static readonly uint VERSION_iMapID = 180;
		public static readonly uint VERSION_iHardLevel = 180;
		public static readonly uint VERSION_chNetworkType = 182;
		public static readonly uint VERSION_iNetworkDelay = 182;
		public static readonly uint VERSION_iPlayListCount = 216;
		public static readonly uint VERSION_astPlayList = 216;
		public static readonly uint VERSION_bReconfirm = 454;
		public static readonly uint VERSION_iArmerSchemeID = 464;
		public static readonly uint VERSION_stArmerEquipScheme = 464;
		public static readonly uint VERSION_iMatchSubType = 606;
		public ulong ullTeamID;
		public ulong ullInviterID;
		public int iResult;
		public int iRoomType;
		public int iMapID;
		public int iHardLevel;
		public sbyte chNetworkType;
		public int iNetworkDelay;
		/// <summary>
		/// Number of meaningful astPlayList entries; pack and unpack accept only 0 to 10.
		/// </summary>
		public int iPlayListCount;
		public PlayListDetail[] astPlayList;
		public byte bReconfirm;
		public int iArmerSchemeID;
		public ArmerEquipScheme stArmerEquipScheme;
		public int iMatchSubType;
		public uint iModelID;
		public uint iCarrerID;
		public uint iLookID;
		 public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		/// <summary>
		/// Preallocates all ten play list slots and the nested scheme so a fresh instance can be
		/// filled and packed without null checks; unpack later replaces the array with one sized to
		/// the received count.
		/// </summary>
		public CSTeamBeInviteReq()
		{
			astPlayList = new PlayListDetail[10];
			for ( int i = 0; i < 10; ++ i ) {
				astPlayList[i] = new PlayListDetail();
			}
stArmerEquipScheme = new ArmerEquipScheme();
		}
		 public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		 public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		 	// cutVer 0 or anything above 606 encodes the full layout. For example, cutVer 300
		 	// includes the fields at 180, 182 and 216 but leaves out bReconfirm, the two scheme
		 	// fields and iMatchSubType.
		 	if(0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			iRet = destBuf.writeUInt64(this.ullTeamID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt64(this.ullInviterID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeInt32(this.iResult);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}


			// From here on, each field is written only if its VERSION_ constant is at most cutVer,
			// so a peer asking for an older cut gets a shorter message.
			if (VERSION_iRoomType <= cutVer)
			{

				iRet = destBuf.writeInt32(this.iRoomType);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}

			if (VERSION_iMapID <= cutVer)
			{

				iRet = destBuf.writeInt32(this.iMapID);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}

			if (VERSION_iHardLevel <= cutVer)
			{

				iRet = destBuf.writeInt32(this.iHardLevel);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}

			if (VERSION_chNetworkType <= cutVer)
			{

				iRet = destBuf.writeInt8(this.chNetworkType);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}

			if (VERSION_iNetworkDelay <= cutVer)
			{

				iRet = destBuf.writeInt32(this.iNetworkDelay);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}

			if (VERSION_iPlayListCount <= cutVer)
			{

				iRet = destBuf.writeInt32(this.iPlayListCount);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}

			// The count and the list share version 216, so whenever the list is written, the count
			// it depends on has been written just before it.
			if (VERSION_astPlayList <= cutVer)
			{

				if (0 > (this.iPlayListCount))
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (10 < (this.iPlayListCount))
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				// After an unpack the array may be shorter than 10, so a count raised since then
				// is caught here instead of indexing past the end. For example, after receiving 3
				// entries, setting iPlayListCount to 5 returns TDR_ERR_VAR_ARRAY_CONFLICT.
				if (this.astPlayList.Length < iPlayListCount)
				{
				    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}
				for (int i0 = 0; i0 < this.iPlayListCount; i0++)
				{
										// Each entry packs itself with the same cutVer, so its own
										// nested fields follow the same cut.
										iRet = this.astPlayList[i0].pack(ref destBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}

				}

			}

			if (VERSION_bReconfirm <= cutVer)
			{

				iRet = destBuf.writeUInt8(this.bReconfirm);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}

			if (VERSION_iArmerSchemeID <= cutVer)
			{

				iRet = destBuf.writeInt32(this.iArmerSchemeID);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}

			if (VERSION_stArmerEquipScheme <= cutVer)
			{
						iRet = this.stArmerEquipScheme.pack(ref destBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}

			if (VERSION_iMatchSubType <= cutVer)
			{

				iRet = destBuf.writeInt32(this.iMatchSubType);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}


			// These three fields have no version gate and are written for every cutVer, after all
			// the versioned fields.
			iRet = destBuf.writeUInt32(iModelID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt32(iCarrerID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt32(iLookID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}
		/// <summary>
		/// Applies the same buffer checks as pack; usedSize is updated even if unpacking fails.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf,cutVer);

			usedSize = srcBuf.getUsedSize();


			return iRet;
		}
		
		
		 public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		 	if(0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			iRet = srcBuf.readUInt64(ref this.ullTeamID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt64(ref this.ullInviterID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref this.iResult);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}


			// When the cut predates a field, nothing is read for it and it is reset to 0, so no
			// value from an earlier message survives.
			if (VERSION_iRoomType <= cutVer)
			{

				iRet = srcBuf.readInt32(ref this.iRoomType);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}
			else {
			    this.iRoomType = 0;

			}

			if (VERSION_iMapID <= cutVer)
			{

				iRet = srcBuf.readInt32(ref this.iMapID);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}
			else {
			    this.iMapID = 0;

			}

			if (VERSION_iHardLevel <= cutVer)
			{

				iRet = srcBuf.readInt32(ref this.iHardLevel);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}
			else {
			    this.iHardLevel = 0;

			}

			if (VERSION_chNetworkType <= cutVer)
			{

				iRet = srcBuf.readInt8(ref this.chNetworkType);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}
			else {
			    this.chNetworkType = 0;

			}

			if (VERSION_iNetworkDelay <= cutVer)
			{

				iRet = srcBuf.readInt32(ref this.iNetworkDelay);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}
			else {
			    this.iNetworkDelay = 0;

			}

			if (VERSION_iPlayListCount <= cutVer)
			{

				iRet = srcBuf.readInt32(ref this.iPlayListCount);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}
			else
			{
			    // A zero count makes the older-cut branch below run its construct loop zero times.
			    this.iPlayListCount = 0;

			}

			if (VERSION_astPlayList <= cutVer)
			{

				if (0 > (this.iPlayListCount))
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (10 < (this.iPlayListCount))
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				// The array is rebuilt with exactly iPlayListCount fresh entries before reading,
				// so afterwards its length matches the received count instead of staying at 10.
				astPlayList = new PlayListDetail[this.iPlayListCount];
				for (int i0=0; i0< this.iPlayListCount; ++i0)
				{
				astPlayList[i0] = new PlayListDetail();
				}

				for (int i0 = 0; i0 < this.iPlayListCount; i0++)
				{
										iRet = this.astPlayList[i0].unpack(ref srcBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}

				}

			}
			else {
			    // Reached only when cutVer predates the play list. The count was zeroed above, so
			    // these checks pass and the existing array is left untouched.
			    if (0 > (this.iPlayListCount))
			    {
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			    }
			    if (10 < (this.iPlayListCount))
			    {
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			    }

			    for (int i0 = 0; i0 < this.iPlayListCount; i0++)
			    {
					iRet = this.astPlayList[i0].construct();
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
					    return iRet;
					}
			    }

			}

			if (VERSION_bReconfirm <= cutVer)
			{

				iRet = srcBuf.readUInt8(ref this.bReconfirm);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}
			else {
			    this.bReconfirm = 0;

			}

			if (VERSION_iArmerSchemeID <= cutVer)
			{

				iRet = srcBuf.readInt32(ref this.iArmerSchemeID);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}
			else {
			    this.iArmerSchemeID = 0;

			}

			if (VERSION_stArmerEquipScheme <= cutVer)
			{
						iRet = this.stArmerEquipScheme.unpack(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}
			else {
			    // For an older cut no scheme bytes are read; the scheme's construct is called
			    // instead, and any error it returns stops the unpack.
			    iRet = this.stArmerEquipScheme.construct();
			    if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			    {
					return iRet;
			    }
			}

			if (VERSION_iMatchSubType <= cutVer)
			{

				iRet = srcBuf.readInt32(ref this.iMatchSubType);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}

			}
			else {
			    this.iMatchSubType = 0;

			}


			// Read for every cutVer, matching pack, which always writes these three fields last.
			iRet = srcBuf.readUInt32(ref iModelID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt32(ref iCarrerID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt32(ref iLookID);
			if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}
	}
}
