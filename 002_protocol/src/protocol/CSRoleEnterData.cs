/*
 * Serializes one role-entry record to and from the TDR binary format. The constructor
 * pre-allocates every nested record and every array at full capacity. pack walks the fields in a
 * fixed order and writes each into a TdrWriteBuf; unpack walks the same order and reads them back
 * from a TdrReadBuf. A field tied to a VERSION_ constant travels only when the effective cutVer is
 * at least that constant, so both sides must agree on cutVer or every later field shifts. Each
 * variable array travels as a count followed by that many elements, and any error returns at once,
 * leaving the buffer or object partly filled.
 */
using tsf4g_tdr_csharp;
using ErrorType = tsf4g_tdr_csharp.TdrError.ErrorType;

namespace protocol
{
/// <summary>
/// The order of statements in pack and unpack is the wire layout. A field added, removed or moved
/// in one method must be mirrored at the same position in the other, together with any version
/// constant that gates it.
/// </summary>
public class CSRoleEnterData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// Allocates every nested record before any pack or unpack call. unpack decodes into these
	/// single records instead of creating new ones, so they must already exist when it runs.
	/// </summary>
	public CSRoleEnterData ()
	{
		stRoleProfile = new RoleProfile();
		// Each array is created at the capacity that pack and unpack enforce as the upper bound
		// for its count; here that is 300, matching the 300 check on iWeaponCount. Every slot gets
		// its own element, so any count up to that bound can be packed straight away.
		this.astWeapons = new WeaponDetail[300];
		for( int i=0; i<300; ++i)
		{
			this.astWeapons[i] = new WeaponDetail();
		}
		this.astLansquenets = new LansquenetDetail[50];
		for( int i=0; i<50; ++i)
		{
			this.astLansquenets[i] = new LansquenetDetail();
		}
		this.astVehicles = new VehicleDetail[10];
		for( int i=0; i<10; ++i)
		{
			this.astVehicles[i] = new VehicleDetail();
		}
		stBagInfo = new BagItemInfo();
		this.astPlayList = new PlayListDetail[10];
		for( int i=0; i<10; ++i)
		{
			this.astPlayList[i] = new PlayListDetail();
		}
		this.astTeamMember = new TeamMemberDetail[10];
		for( int i=0; i<10; ++i)
		{
			this.astTeamMember[i] = new TeamMemberDetail();
		}
		stAchievements = new RoleAchievement();
		stLoginAward = new LoginAward();
		stClientData = new CSClientData();
		stLevelScore = new RoleLevelScore();
		stVip = new VipInfo();
		// DefaultItem, ResNumList and VehicleItem have no count field. pack and unpack always move
		// exactly 3, 6 and 3 ints, and unpack reads into these arrays in place, so their lengths
		// must stay at least that large.
		this.DefaultItem = new int[3];
		this.ResNumList = new int[6];
		stLoginReward = new LoginRewardInfo();
		this.astLotteryTypeList = new LotteryTypeInfo[5];
		for( int i=0; i<5; ++i)
		{
			this.astLotteryTypeList[i] = new LotteryTypeInfo();
		}
		this.VehicleItem = new int[3];
		stActorSendVigor = new CSActorSendVigorInfo();
		stSingleShopCountLimit = new SingleShopCountLimitInfo();
		stGoldBuy = new GoldBuyInfo();
		stPvpBaseData = new PvpBaseData();
		stWarBlessing = new WarBlessingInfo();
		stSweep = new SweepInfo();
		this.astSeasonAwardInfo = new CSSeasonAwardInfo[4];
		for( int i=0; i<4; ++i)
		{
			this.astSeasonAwardInfo[i] = new CSSeasonAwardInfo();
		}
		stItemUseRecord = new ItemUseRecord();
		stPvpStatisticData = new PvpStatisticData();
		stHandbookInfo = new HandbookInfo();
		this.astWarBlessingList = new WarBlessingInfo[5];
		for( int i=0; i<5; ++i)
		{
			this.astWarBlessingList[i] = new WarBlessingInfo();
		}
		stEnterDataMisc = new EnterDataMisc();
		stSkipChlg = new SkipChlgData();
		stChatEnterData = new CSChatEnterData();
		this.astCarryItem = new CarryItem[5];
		for( int i=0; i<5; ++i)
		{
			this.astCarryItem[i] = new CarryItem();
		}
		stHandbookNeedShow = new HandbookNeedShow();
		this.astSwitchList = new GlobalFuncSwitchInfo[50];
		for( int i=0; i<50; ++i)
		{
			this.astSwitchList[i] = new GlobalFuncSwitchInfo();
		}
		// ResList starts with seven ints, the bound on iResTypeNum. Unlike the three fixed int
		// arrays, unpack replaces it with an array sized to the count it reads.
		this.ResList = new int[7];
		this.astArmerList = new ArmerInfo[100];
		for( int i=0; i<100; ++i)
		{
			this.astArmerList[i] = new ArmerInfo();
		}
		stArmShemeList = new ArmerEquipSchemeList();
		this.astWeaponSkinList = new WeaponSkinInfo[300];
		for( int i=0; i<300; ++i)
		{
			this.astWeaponSkinList[i] = new WeaponSkinInfo();
		}
		stGuildLivenessGiftData = new GuildLivenessGiftData();
		stLmEnterData = new CSLmEnterData();
	}

	/// <summary>
	/// Returns TDR_NO_ERROR without changing any field. unpack calls construct on nested records
	/// whose version is absent, but for this record itself no reset takes place.
	/// </summary>
	public ErrorType construct()
	{
		ErrorType rt = TdrError.ErrorType.TDR_NO_ERROR;

		return rt;
	}

	/// <summary>
	/// Convenience entry over a raw byte array. size is the number of bytes pack may use and must
	/// not exceed buffer's length; the number actually written comes back through usedSize.
	/// </summary>
	public ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// A null or empty array, or a size larger than the array, is rejected before any
		// TdrWriteBuf is built. For example, a 100-byte buffer with size 120 returns
		// TDR_ERR_INVALID_BUFFER_PARAMETER and leaves usedSize as it was passed in.
		if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

		ErrorType rt = this.pack(ref destBuf, cutVer);

		// buffer and usedSize are updated only on success; on any failure the caller's usedSize
		// keeps its incoming value.
		if( TdrError.ErrorType.TDR_NO_ERROR == rt)
		{
			// buffer is reassigned to whatever destBuf.getBeginPtr() returns, which is why the
			// parameter is passed by ref.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return rt;
	}

	/// <summary>
	/// Core writer, called by the raw-array pack and by any enclosing record. It appends fields in
	/// wire order and passes the same cutVer down to every nested record's pack, so the whole tree
	/// is cut at one version.
	/// </summary>
	public ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		ErrorType rt = TdrError.ErrorType.TDR_NO_ERROR;


		// Normalizes cutVer: 0 means the current version, and anything newer than CURRVERSION is
		// capped. So cutVer 0 and cutVer 1000 both become 674, while 300 stays 300.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		// A cutVer under BASEVERSION is refused before anything is written, so destBuf stays
		// untouched in that case.
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		// bFlag has no version constant and is always written, as is every other field written
		// without an if around it. Every write result is checked, and the first failure is
		// returned unchanged.
		rt = destBuf.writeUInt8((byte)this.bFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		// A gated field is emitted only once cutVer has reached its version. With cutVer 50,
		// wPayZone (53) is skipped but bMCardLeftDay and bWCardLeftDay (40) are written, so the
		// stream runs bFlag, two single bytes, then dwSvrTime.
		if( VERSION_wPayZone <= cutVer)
		{
		rt = destBuf.writeUInt16((ushort)this.wPayZone);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_bMCardLeftDay <= cutVer)
		{
		rt = destBuf.writeUInt8((byte)this.bMCardLeftDay);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_bWCardLeftDay <= cutVer)
		{
		rt = destBuf.writeUInt8((byte)this.bWCardLeftDay);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		// Version constants do not rise in stream order. dwMCardAccu needs 602 yet sits right
		// after fields needing 40 and 53, so at cutVer 600 it is omitted while much later fields
		// such as stLmEnterData (598) are present.
		if( VERSION_dwMCardAccu <= cutVer)
		{
		rt = destBuf.writeUInt32((uint)this.dwMCardAccu);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_dwWCardAccu <= cutVer)
		{
		rt = destBuf.writeUInt32((uint)this.dwWCardAccu);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		// From dwSvrTime through iGold the fields are ungated, so every message carries them
		// regardless of cutVer.
		rt = destBuf.writeUInt32((uint)this.dwSvrTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = destBuf.writeUInt64((ulong)this.ullGID);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = destBuf.writeInt32((int)this.iMoney);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = destBuf.writeInt32((int)this.iGold);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		// Nested records pack themselves through the same destBuf and cutVer. Whatever they write
		// lands between iGold and iWeaponCount, and their errors are passed straight back.
		rt = this.stRoleProfile.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		// The count is written before it is validated, so a negative or oversized iWeaponCount has
		// already been written into destBuf when the error is returned.
		rt = destBuf.writeInt32((int)this.iWeaponCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		// These count rules are shared by every variable array here. A negative count gives
		// TDR_ERR_MINUS_REFER_VALUE. A count above the fixed bound (300 for weapons) gives
		// TDR_ERR_REFER_SURPASS_COUNT. A count larger than the current array gives
		// TDR_ERR_VAR_ARRAY_CONFLICT.
		if( 0 > this.iWeaponCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (300 < this.iWeaponCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// This third check matters after an unpack, which shrinks astWeapons to the count it read.
		// Raising iWeaponCount from 2 to 3 without growing the array then fails here instead of
		// indexing past the end.
		if (this.astWeapons.Length < this.iWeaponCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		// Only the first iWeaponCount elements are written. With count 2, the stream holds the
		// int32 2 followed by astWeapons[0] and astWeapons[1]; slots beyond that are ignored.
		for (int i = 0; i < this.iWeaponCount; ++i)
		{
			rt = this.astWeapons[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		// Same count-then-elements layout as the weapons, with a bound of 50 matching the
		// constructor's capacity.
		rt = destBuf.writeInt32((int)this.iLansquenetCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		if( 0 > this.iLansquenetCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (50 < this.iLansquenetCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.astLansquenets.Length < this.iLansquenetCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		for (int i = 0; i < this.iLansquenetCount; ++i)
		{
			rt = this.astLansquenets[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		// Vehicles, play lists and team members below each use the same pattern with a bound of
		// 10.
		rt = destBuf.writeInt32((int)this.iVehicleCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		if( 0 > this.iVehicleCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (10 < this.iVehicleCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.astVehicles.Length < this.iVehicleCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		for (int i = 0; i < this.iVehicleCount; ++i)
		{
			rt = this.astVehicles[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		rt = this.stBagInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = destBuf.writeInt32((int)this.iPlayListCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		if( 0 > this.iPlayListCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (10 < this.iPlayListCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.astPlayList.Length < this.iPlayListCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		for (int i = 0; i < this.iPlayListCount; ++i)
		{
			rt = this.astPlayList[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		rt = destBuf.writeInt32((int)this.iTeamMemberCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		if( 0 > this.iTeamMemberCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (10 < this.iTeamMemberCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.astTeamMember.Length < this.iTeamMemberCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		for (int i = 0; i < this.iTeamMemberCount; ++i)
		{
			rt = this.astTeamMember[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		// Three ungated nested records follow in a row; each one's layout depends on cutVer only
		// through its own pack.
		rt = this.stAchievements.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = this.stLoginAward.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = this.stClientData.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = destBuf.writeInt32((int)this.iLoginDays);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = this.stLevelScore.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = destBuf.writeInt32((int)this.iPointDeadTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = destBuf.writeInt32((int)this.iMaxPointCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = destBuf.writeInt32((int)this.iCurrentPoints);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = destBuf.writeInt32((int)this.iVigorDeadTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = destBuf.writeInt32((int)this.iVigor);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = destBuf.writeInt32((int)this.iMaxVigorCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = destBuf.writeInt32((int)this.iVigorBuyTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = this.stVip.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		// The fixed int arrays are written without a count, so DefaultItem always contributes
		// exactly three int32 values and ResNumList six, whatever their contents.
		for (int i = 0; i < 3; ++i)
		{
			rt = destBuf.writeInt32((int)this.DefaultItem[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		for (int i = 0; i < 6; ++i)
		{
			rt = destBuf.writeInt32((int)this.ResNumList[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		rt = this.stLoginReward.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		// The lottery list repeats the count pattern with a bound of 5, again written before the
		// checks run.
		rt = destBuf.writeInt32((int)this.iLotteryTypeNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		if( 0 > this.iLotteryTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (5 < this.iLotteryTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.astLotteryTypeList.Length < this.iLotteryTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		for (int i = 0; i < this.iLotteryTypeNum; ++i)
		{
			rt = this.astLotteryTypeList[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}

		for (int i = 0; i < 3; ++i)
		{
			rt = destBuf.writeInt32((int)this.VehicleItem[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		rt = this.stActorSendVigor.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = this.stSingleShopCountLimit.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = this.stGoldBuy.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		// stPvpBaseData is the first gated nested record (version 6). Below that version nothing
		// is written for it, and unpack falls back to construct() instead.
		if( VERSION_stPvpBaseData <= cutVer)
		{
		rt = this.stPvpBaseData.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}

		rt = this.stWarBlessing.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = this.stSweep.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		// Count and array are gated separately, but both constants are 86, so they appear or
		// vanish together. The array checks below still read iSeasonAwardInfoCnt from the object.
		if( VERSION_iSeasonAwardInfoCnt <= cutVer)
		{
		rt = destBuf.writeInt32((int)this.iSeasonAwardInfoCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		// When the array is gated in, its bound is 4, matching the constructor's capacity.
		if( VERSION_astSeasonAwardInfo <= cutVer)
		{

		if( 0 > this.iSeasonAwardInfoCnt)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (4 < this.iSeasonAwardInfoCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.astSeasonAwardInfo.Length < this.iSeasonAwardInfoCnt)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		for (int i = 0; i < this.iSeasonAwardInfoCnt; ++i)
		{
			rt = this.astSeasonAwardInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		}

		if( VERSION_ullSwitchFlag <= cutVer)
		{
		rt = destBuf.writeUInt64((ulong)this.ullSwitchFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_stItemUseRecord <= cutVer)
		{
		rt = this.stItemUseRecord.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}

		if( VERSION_dwRoleCreateTime <= cutVer)
		{
		rt = destBuf.writeUInt32((uint)this.dwRoleCreateTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_stPvpStatisticData <= cutVer)
		{
		rt = this.stPvpStatisticData.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}

		if( VERSION_stHandbookInfo <= cutVer)
		{
		rt = this.stHandbookInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}

		// The war blessing list is gated at 176, while the single stWarBlessing record above is
		// always written.
		if( VERSION_iWarBlessingNum <= cutVer)
		{
		rt = destBuf.writeInt32((int)this.iWarBlessingNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_astWarBlessingList <= cutVer)
		{

		if( 0 > this.iWarBlessingNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (5 < this.iWarBlessingNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.astWarBlessingList.Length < this.iWarBlessingNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		for (int i = 0; i < this.iWarBlessingNum; ++i)
		{
			rt = this.astWarBlessingList[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		}

		// stEnterDataMisc needs only 151, although it follows the 176-gated war blessing list. So
		// at cutVer 160 it is written right after stHandbookInfo, with no war blessing data in
		// between.
		if( VERSION_stEnterDataMisc <= cutVer)
		{
		rt = this.stEnterDataMisc.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}

		if( VERSION_ullFlag2 <= cutVer)
		{
		rt = destBuf.writeUInt64((ulong)this.ullFlag2);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_stSkipChlg <= cutVer)
		{
		rt = this.stSkipChlg.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}

		if( VERSION_stChatEnterData <= cutVer)
		{
		rt = this.stChatEnterData.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}

		// The carry-item count and list share version 194 and a bound of 5.
		if( VERSION_iCarryItemSysCount <= cutVer)
		{
		rt = destBuf.writeInt32((int)this.iCarryItemSysCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_astCarryItem <= cutVer)
		{

		if( 0 > this.iCarryItemSysCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (5 < this.iCarryItemSysCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.astCarryItem.Length < this.iCarryItemSysCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		for (int i = 0; i < this.iCarryItemSysCount; ++i)
		{
			rt = this.astCarryItem[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		}

		if( VERSION_stHandbookNeedShow <= cutVer)
		{
		rt = this.stHandbookNeedShow.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}

		if( VERSION_iNetworkDelayBAN <= cutVer)
		{
		rt = destBuf.writeInt32((int)this.iNetworkDelayBAN);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_ullGuildID <= cutVer)
		{
		rt = destBuf.writeUInt64((ulong)this.ullGuildID);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_dwNotCarryItemsIsChoose <= cutVer)
		{
		rt = destBuf.writeUInt32((uint)this.dwNotCarryItemsIsChoose);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_iGameSvrId <= cutVer)
		{
		rt = destBuf.writeInt32((int)this.iGameSvrId);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_iHandShakeMagicNumber <= cutVer)
		{
		rt = destBuf.writeInt32((int)this.iHandShakeMagicNumber);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_wSwitchNum <= cutVer)
		{
		rt = destBuf.writeUInt16((ushort)this.wSwitchNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_astSwitchList <= cutVer)
		{

		// wSwitchNum is an unsigned 16-bit value, so unlike the int counts it has no negative
		// check, only the bound of 50 and the array-length check.
		if (50 < this.wSwitchNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.wSwitchNum > this.astSwitchList.Length)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		for (int i = 0; i < this.wSwitchNum; ++i)
		{
			rt = this.astSwitchList[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		}

		if( VERSION_iResTypeNum <= cutVer)
		{
		rt = destBuf.writeInt32((int)this.iResTypeNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		// ResList elements are plain int32 values written directly rather than nested records.
		// With iResTypeNum 3, the stream holds 3 followed by ResList[0], ResList[1] and
		// ResList[2].
		if( VERSION_ResList <= cutVer)
		{

		if( 0 > this.iResTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (7 < this.iResTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.iResTypeNum > this.ResList.Length)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		for (int i = 0; i < this.iResTypeNum; ++i)
		{
			rt = destBuf.writeInt32((int)this.ResList[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}
		}

		if( VERSION_iArmerNum <= cutVer)
		{
		rt = destBuf.writeInt32((int)this.iArmerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		// The armer list is bounded at 100, and the weapon-skin list further down at 300, each
		// matching the constructor's capacity.
		if( VERSION_astArmerList <= cutVer)
		{

		if( 0 > this.iArmerNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (100 < this.iArmerNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.iArmerNum > this.astArmerList.Length)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		for (int i = 0; i < this.iArmerNum; ++i)
		{
			rt = this.astArmerList[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		}

		if( VERSION_stArmShemeList <= cutVer)
		{
		rt = this.stArmShemeList.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}

		if( VERSION_iWeaponSkinNum <= cutVer)
		{
		rt = destBuf.writeInt32((int)this.iWeaponSkinNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_astWeaponSkinList <= cutVer)
		{

		if( 0 > this.iWeaponSkinNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (300 < this.iWeaponSkinNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.astWeaponSkinList.Length < this.iWeaponSkinNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		
		for (int i = 0; i < this.iWeaponSkinNum; ++i)
		{
			rt = this.astWeaponSkinList[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		}

		if( VERSION_stGuildLivenessGiftData <= cutVer)
		{
		rt = this.stGuildLivenessGiftData.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}

		if( VERSION_stLmEnterData <= cutVer)
		{
		rt = this.stLmEnterData.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}

		if( VERSION_dwMCardEndTime <= cutVer)
		{
		rt = destBuf.writeUInt32((uint)this.dwMCardEndTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_dwWCardEndTime <= cutVer)
		{
		rt = destBuf.writeUInt32((uint)this.dwWCardEndTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		// chIsPasswdActive is a signed byte, so it goes through writeInt8 rather than writeUInt8
		// like bFlag.
		if( VERSION_chIsPasswdActive <= cutVer)
		{
		rt = destBuf.writeInt8((sbyte)this.chIsPasswdActive);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_dwPasswdCancelTime <= cutVer)
		{
		rt = destBuf.writeUInt32((uint)this.dwPasswdCancelTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_iAlarmFinishTimes <= cutVer)
		{
		rt = destBuf.writeInt32((int)this.iAlarmFinishTimes);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}

		if( VERSION_iAlarmFinishSpeed <= cutVer)
		{
		rt = destBuf.writeInt32((int)this.iAlarmFinishSpeed);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}


		// rt is TDR_NO_ERROR here, because every failing step has already returned.
		return rt;
	}

	/// <summary>
	/// Mirror of the raw-array pack: same buffer checks, then the core unpack reads from the first
	/// size bytes through a TdrReadBuf.
	/// </summary>
	public ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		ErrorType rt = this.unpack(ref srcBuf, cutVer);

		// Unlike pack, usedSize is reported whether or not unpack succeeded, so after a failure it
		// reflects the read position srcBuf reports.
		usedSize = srcBuf.getUsedSize();

		return rt;
	}

	/// <summary>
	/// Core reader. It must consume fields in exactly the order pack produced them at the same
	/// cutVer. It overwrites scalar fields, decodes into the existing nested records, and replaces
	/// variable arrays with new ones sized to the counts it reads.
	/// </summary>
	public ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		ErrorType rt = TdrError.ErrorType.TDR_NO_ERROR;


		// Same cutVer normalization as pack, so a reader passing 0 decodes as version 674 and
		// needs a writer that also used 674 or 0.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		rt = srcBuf.readUInt8(ref this.bFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		// For a field newer than cutVer nothing is read and the field is set to 0, so an object
		// reused across messages does not keep a value from an earlier, newer message.
		if( VERSION_wPayZone <= cutVer)
		{
		rt = srcBuf.readUInt16(ref this.wPayZone);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.wPayZone = 0;
		}

		if( VERSION_bMCardLeftDay <= cutVer)
		{
		rt = srcBuf.readUInt8(ref this.bMCardLeftDay);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.bMCardLeftDay = 0;
		}

		if( VERSION_bWCardLeftDay <= cutVer)
		{
		rt = srcBuf.readUInt8(ref this.bWCardLeftDay);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.bWCardLeftDay = 0;
		}

		if( VERSION_dwMCardAccu <= cutVer)
		{
		rt = srcBuf.readUInt32(ref this.dwMCardAccu);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.dwMCardAccu = 0;
		}

		if( VERSION_dwWCardAccu <= cutVer)
		{
		rt = srcBuf.readUInt32(ref this.dwWCardAccu);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.dwWCardAccu = 0;
		}

		rt = srcBuf.readUInt32(ref this.dwSvrTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = srcBuf.readUInt64(ref this.ullGID);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = srcBuf.readInt32(ref this.iMoney);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = srcBuf.readInt32(ref this.iGold);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		// Nested records are decoded into the instances the constructor created; unpack never
		// replaces them.
		rt = this.stRoleProfile.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		// The count is checked before any allocation, so a value such as 100000 from a corrupt
		// stream stops at TDR_ERR_REFER_SURPASS_COUNT instead of allocating a huge array; 300 is
		// the largest count accepted.
		rt = srcBuf.readInt32(ref this.iWeaponCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		if( 0 > this.iWeaponCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (300 < this.iWeaponCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// astWeapons is replaced by an array of exactly iWeaponCount elements, possibly
		// zero-length. After unpack its Length equals the count, not the capacity of 300 the
		// constructor gave it.
		this.astWeapons = new WeaponDetail[(int)this.iWeaponCount];

		for( int i=0; i<this.iWeaponCount; ++i)
		{
			this.astWeapons[i] = new WeaponDetail();
		}

		// Elements are created in a separate pass before decoding, so every slot exists even if
		// decoding stops early. If element k fails, the elements after it keep their freshly
		// constructed state.
		for (int i = 0; i < this.iWeaponCount; ++i)
		{
			rt = this.astWeapons[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		rt = srcBuf.readInt32(ref this.iLansquenetCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		if( 0 > this.iLansquenetCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (50 < this.iLansquenetCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		this.astLansquenets = new LansquenetDetail[(int)this.iLansquenetCount];

		for( int i=0; i<this.iLansquenetCount; ++i)
		{
			this.astLansquenets[i] = new LansquenetDetail();
		}

		for (int i = 0; i < this.iLansquenetCount; ++i)
		{
			rt = this.astLansquenets[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		rt = srcBuf.readInt32(ref this.iVehicleCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		if( 0 > this.iVehicleCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (10 < this.iVehicleCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		this.astVehicles = new VehicleDetail[(int)this.iVehicleCount];

		for( int i=0; i<this.iVehicleCount; ++i)
		{
			this.astVehicles[i] = new VehicleDetail();
		}

		for (int i = 0; i < this.iVehicleCount; ++i)
		{
			rt = this.astVehicles[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		rt = this.stBagInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = srcBuf.readInt32(ref this.iPlayListCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		if( 0 > this.iPlayListCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (10 < this.iPlayListCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		this.astPlayList = new PlayListDetail[(int)this.iPlayListCount];

		for( int i=0; i<this.iPlayListCount; ++i)
		{
			this.astPlayList[i] = new PlayListDetail();
		}

		for (int i = 0; i < this.iPlayListCount; ++i)
		{
			rt = this.astPlayList[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		rt = srcBuf.readInt32(ref this.iTeamMemberCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		if( 0 > this.iTeamMemberCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (10 < this.iTeamMemberCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		this.astTeamMember = new TeamMemberDetail[(int)this.iTeamMemberCount];

		for( int i=0; i<this.iTeamMemberCount; ++i)
		{
			this.astTeamMember[i] = new TeamMemberDetail();
		}

		for (int i = 0; i < this.iTeamMemberCount; ++i)
		{
			rt = this.astTeamMember[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		rt = this.stAchievements.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = this.stLoginAward.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = this.stClientData.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = srcBuf.readInt32(ref this.iLoginDays);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = this.stLevelScore.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = srcBuf.readInt32(ref this.iPointDeadTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = srcBuf.readInt32(ref this.iMaxPointCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = srcBuf.readInt32(ref this.iCurrentPoints);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = srcBuf.readInt32(ref this.iVigorDeadTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = srcBuf.readInt32(ref this.iVigor);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = srcBuf.readInt32(ref this.iMaxVigorCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = srcBuf.readInt32(ref this.iVigorBuyTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		rt = this.stVip.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		// The fixed int arrays are read in place into the constructor's arrays, always 3, 6 and 3
		// values, with no count in the stream.
		for (int i = 0; i < 3; ++i)
		{
			rt = srcBuf.readInt32(ref this.DefaultItem[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		for (int i = 0; i < 6; ++i)
		{
			rt = srcBuf.readInt32(ref this.ResNumList[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		rt = this.stLoginReward.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = srcBuf.readInt32(ref this.iLotteryTypeNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }

		if( 0 > this.iLotteryTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (5 < this.iLotteryTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		this.astLotteryTypeList = new LotteryTypeInfo[(int)this.iLotteryTypeNum];

		for( int i=0; i<this.iLotteryTypeNum; ++i)
		{
			this.astLotteryTypeList[i] = new LotteryTypeInfo();
		}

		for (int i = 0; i < this.iLotteryTypeNum; ++i)
		{
			rt = this.astLotteryTypeList[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}

		for (int i = 0; i < 3; ++i)
		{
			rt = srcBuf.readInt32(ref this.VehicleItem[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		rt = this.stActorSendVigor.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = this.stSingleShopCountLimit.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = this.stGoldBuy.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		if( VERSION_stPvpBaseData <= cutVer)
		{
		rt = this.stPvpBaseData.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}
		else
		{
			// When the record's version is missing, construct() is called on the existing instance
			// instead of reading, and any error it reports is returned like a read failure.
			rt = this.stPvpBaseData.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		rt = this.stWarBlessing.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		rt = this.stSweep.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}

		if( VERSION_iSeasonAwardInfoCnt <= cutVer)
		{
		rt = srcBuf.readInt32(ref this.iSeasonAwardInfoCnt);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.iSeasonAwardInfoCnt = 0;
		}

		if( VERSION_astSeasonAwardInfo <= cutVer)
		{

		if( 0 > this.iSeasonAwardInfoCnt)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (4 < this.iSeasonAwardInfoCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		this.astSeasonAwardInfo = new CSSeasonAwardInfo[(int)this.iSeasonAwardInfoCnt];

		for( int i=0; i<this.iSeasonAwardInfoCnt; ++i)
		{
			this.astSeasonAwardInfo[i] = new CSSeasonAwardInfo();
		}

		for (int i = 0; i < this.iSeasonAwardInfoCnt; ++i)
		{
			rt = this.astSeasonAwardInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		}
		else
		{

		// This branch runs only when cutVer is below 86. The count was just set to 0 there,
		// because both constants are 86, so the checks pass and the construct loop runs zero
		// times, leaving astSeasonAwardInfo as it was.
		if( 0 > this.iSeasonAwardInfoCnt)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (4 < this.iSeasonAwardInfoCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		for (int i = 0; i < this.iSeasonAwardInfoCnt; ++i)
		{
			rt = this.astSeasonAwardInfo[i].construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }
		}
		}

		if( VERSION_ullSwitchFlag <= cutVer)
		{
		rt = srcBuf.readUInt64(ref this.ullSwitchFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.ullSwitchFlag = 0;
		}

		if( VERSION_stItemUseRecord <= cutVer)
		{
		rt = this.stItemUseRecord.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}
		else
		{
			rt = this.stItemUseRecord.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		if( VERSION_dwRoleCreateTime <= cutVer)
		{
		rt = srcBuf.readUInt32(ref this.dwRoleCreateTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.dwRoleCreateTime = 0;
		}

		if( VERSION_stPvpStatisticData <= cutVer)
		{
		rt = this.stPvpStatisticData.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}
		else
		{
			rt = this.stPvpStatisticData.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		if( VERSION_stHandbookInfo <= cutVer)
		{
		rt = this.stHandbookInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}
		else
		{
			rt = this.stHandbookInfo.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		if( VERSION_iWarBlessingNum <= cutVer)
		{
		// Same count-and-array pairing as the season awards, with bound 5 and version 176. Below
		// 176 the count becomes 0 and the existing list is not touched.
		rt = srcBuf.readInt32(ref this.iWarBlessingNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.iWarBlessingNum = 0;
		}

		if( VERSION_astWarBlessingList <= cutVer)
		{

		if( 0 > this.iWarBlessingNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (5 < this.iWarBlessingNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		this.astWarBlessingList = new WarBlessingInfo[(int)this.iWarBlessingNum];

		for( int i=0; i<this.iWarBlessingNum; ++i)
		{
			this.astWarBlessingList[i] = new WarBlessingInfo();
		}

		for (int i = 0; i < this.iWarBlessingNum; ++i)
		{
			rt = this.astWarBlessingList[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		}
		else
		{

		if( 0 > this.iWarBlessingNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (5 < this.iWarBlessingNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		for (int i = 0; i < this.iWarBlessingNum; ++i)
		{
			rt = this.astWarBlessingList[i].construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }
		}
		}

		// Decoded after the war blessing fields even though its version is lower, because the wire
		// order follows statement order, not version order.
		if( VERSION_stEnterDataMisc <= cutVer)
		{
		rt = this.stEnterDataMisc.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}
		else
		{
			rt = this.stEnterDataMisc.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		if( VERSION_ullFlag2 <= cutVer)
		{
		rt = srcBuf.readUInt64(ref this.ullFlag2);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.ullFlag2 = 0;
		}

		if( VERSION_stSkipChlg <= cutVer)
		{
		rt = this.stSkipChlg.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}
		else
		{
			rt = this.stSkipChlg.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		if( VERSION_stChatEnterData <= cutVer)
		{
		rt = this.stChatEnterData.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}
		else
		{
			rt = this.stChatEnterData.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		if( VERSION_iCarryItemSysCount <= cutVer)
		{
		rt = srcBuf.readInt32(ref this.iCarryItemSysCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.iCarryItemSysCount = 0;
		}

		if( VERSION_astCarryItem <= cutVer)
		{

		if( 0 > this.iCarryItemSysCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (5 < this.iCarryItemSysCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		this.astCarryItem = new CarryItem[(int)this.iCarryItemSysCount];

		for( int i=0; i<this.iCarryItemSysCount; ++i)
		{
			this.astCarryItem[i] = new CarryItem();
		}

		for (int i = 0; i < this.iCarryItemSysCount; ++i)
		{
			rt = this.astCarryItem[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		}
		else
		{

		if( 0 > this.iCarryItemSysCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (5 < this.iCarryItemSysCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		for (int i = 0; i < this.iCarryItemSysCount; ++i)
		{
			rt = this.astCarryItem[i].construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }
		}
		}

		if( VERSION_stHandbookNeedShow <= cutVer)
		{
		rt = this.stHandbookNeedShow.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}
		else
		{
			rt = this.stHandbookNeedShow.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		if( VERSION_iNetworkDelayBAN <= cutVer)
		{
		rt = srcBuf.readInt32(ref this.iNetworkDelayBAN);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.iNetworkDelayBAN = 0;
		}

		if( VERSION_ullGuildID <= cutVer)
		{
		rt = srcBuf.readUInt64(ref this.ullGuildID);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.ullGuildID = 0;
		}

		if( VERSION_dwNotCarryItemsIsChoose <= cutVer)
		{
		rt = srcBuf.readUInt32(ref this.dwNotCarryItemsIsChoose);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.dwNotCarryItemsIsChoose = 0;
		}

		if( VERSION_iGameSvrId <= cutVer)
		{
		rt = srcBuf.readInt32(ref this.iGameSvrId);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.iGameSvrId = 0;
		}

		if( VERSION_iHandShakeMagicNumber <= cutVer)
		{
		rt = srcBuf.readInt32(ref this.iHandShakeMagicNumber);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.iHandShakeMagicNumber = 0;
		}

		if( VERSION_wSwitchNum <= cutVer)
		{
		rt = srcBuf.readUInt16(ref this.wSwitchNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.wSwitchNum = 0;
		}

		if( VERSION_astSwitchList <= cutVer)
		{

		// There is no negative check for the unsigned wSwitchNum. Values 0 to 50 are accepted; 51
		// up to 65535 are rejected.
		if (50 < this.wSwitchNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		this.astSwitchList = new GlobalFuncSwitchInfo[(int)this.wSwitchNum];

		for( int i=0; i<this.wSwitchNum; ++i)
		{
			this.astSwitchList[i] = new GlobalFuncSwitchInfo();
		}

		for (int i = 0; i < this.wSwitchNum; ++i)
		{
			rt = this.astSwitchList[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		}
		else
		{

		if (50 < this.wSwitchNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		for (int i = 0; i < this.wSwitchNum; ++i)
		{
			rt = this.astSwitchList[i].construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }
		}
		}

		if( VERSION_iResTypeNum <= cutVer)
		{
		rt = srcBuf.readInt32(ref this.iResTypeNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.iResTypeNum = 0;
		}

		if( VERSION_ResList <= cutVer)
		{

		if( 0 > this.iResTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (7 < this.iResTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// ResList is reallocated to exactly iResTypeNum ints and filled directly with int32 reads.
		this.ResList = new int[(int)this.iResTypeNum];

		for (int i = 0; i < this.iResTypeNum; ++i)
		{
			rt = srcBuf.readInt32(ref this.ResList[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}
		}
		else
		{

		// Below version 432 the count is 0, and this branch only rechecks the range; ResList
		// itself is neither read, resized nor reset.
		if( 0 > this.iResTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (7 < this.iResTypeNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		}

		if( VERSION_iArmerNum <= cutVer)
		{
		rt = srcBuf.readInt32(ref this.iArmerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.iArmerNum = 0;
		}

		if( VERSION_astArmerList <= cutVer)
		{

		if( 0 > this.iArmerNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (100 < this.iArmerNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The armer list is reallocated to the count read (0 to 100); stArmShemeList after it is a
		// single record and keeps its instance.
		this.astArmerList = new ArmerInfo[(int)this.iArmerNum];

		for( int i=0; i<this.iArmerNum; ++i)
		{
			this.astArmerList[i] = new ArmerInfo();
		}

		for (int i = 0; i < this.iArmerNum; ++i)
		{
			rt = this.astArmerList[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		}
		else
		{

		if( 0 > this.iArmerNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (100 < this.iArmerNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		for (int i = 0; i < this.iArmerNum; ++i)
		{
			rt = this.astArmerList[i].construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }
		}
		}

		if( VERSION_stArmShemeList <= cutVer)
		{
		rt = this.stArmShemeList.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}
		else
		{
			rt = this.stArmShemeList.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		if( VERSION_iWeaponSkinNum <= cutVer)
		{
		rt = srcBuf.readInt32(ref this.iWeaponSkinNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.iWeaponSkinNum = 0;
		}

		if( VERSION_astWeaponSkinList <= cutVer)
		{

		if( 0 > this.iWeaponSkinNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (300 < this.iWeaponSkinNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		this.astWeaponSkinList = new WeaponSkinInfo[(int)this.iWeaponSkinNum];

		for( int i=0; i<this.iWeaponSkinNum; ++i)
		{
			this.astWeaponSkinList[i] = new WeaponSkinInfo();
		}

		for (int i = 0; i < this.iWeaponSkinNum; ++i)
		{
			rt = this.astWeaponSkinList[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{
				return rt;
			}
		}
		}
		else
		{

		if( 0 > this.iWeaponSkinNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (300 < this.iWeaponSkinNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		for (int i = 0; i < this.iWeaponSkinNum; ++i)
		{
			rt = this.astWeaponSkinList[i].construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }
		}
		}

		if( VERSION_stGuildLivenessGiftData <= cutVer)
		{
		rt = this.stGuildLivenessGiftData.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}
		else
		{
			rt = this.stGuildLivenessGiftData.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		if( VERSION_stLmEnterData <= cutVer)
		{
		rt = this.stLmEnterData.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{
			return rt;
		}
		}
		else
		{
			rt = this.stLmEnterData.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != rt)
			{ return rt; }

		}

		if( VERSION_dwMCardEndTime <= cutVer)
		{
		rt = srcBuf.readUInt32(ref this.dwMCardEndTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.dwMCardEndTime = 0;
		}

		if( VERSION_dwWCardEndTime <= cutVer)
		{
		rt = srcBuf.readUInt32(ref this.dwWCardEndTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.dwWCardEndTime = 0;
		}

		if( VERSION_chIsPasswdActive <= cutVer)
		{
		rt = srcBuf.readInt8(ref this.chIsPasswdActive);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.chIsPasswdActive = 0;
		}

		if( VERSION_dwPasswdCancelTime <= cutVer)
		{
		rt = srcBuf.readUInt32(ref this.dwPasswdCancelTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.dwPasswdCancelTime = 0;
		}

		if( VERSION_iAlarmFinishTimes <= cutVer)
		{
		rt = srcBuf.readInt32(ref this.iAlarmFinishTimes);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.iAlarmFinishTimes = 0;
		}

		if( VERSION_iAlarmFinishSpeed <= cutVer)
		{
		rt = srcBuf.readInt32(ref this.iAlarmFinishSpeed);
		if (TdrError.ErrorType.TDR_NO_ERROR != rt)
		{ return rt; }
		}
		else
		{
			this.iAlarmFinishSpeed = 0;
		}


		// Success falls through with rt still TDR_NO_ERROR. Bytes beyond the last field are not
		// examined, so the outer unpack's usedSize can be smaller than size.
		return rt;
	}
    /// <summary>
    /// Lowest cutVer accepted by pack and unpack. Anything below it, after 0 has been mapped to
    /// CURRVERSION, returns TDR_ERR_CUTVER_TOO_SMALL.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    /// <summary>
    /// Used when the caller passes 0, and the cap for any larger cutVer. Every VERSION_ constant
    /// below is at most this value, so at 674 every gated field travels.
    /// </summary>
    public static readonly uint CURRVERSION = 674;
    /// <summary>
    /// Each VERSION_ constant is the smallest cutVer at which its field is present. pack and unpack
    /// compare it with cutVer using &lt;=, so a field at 53 appears at cutVer 53 and above.
    /// </summary>
    public static readonly uint VERSION_wPayZone = 53;
    public static readonly uint VERSION_bMCardLeftDay = 40;
    public static readonly uint VERSION_bWCardLeftDay = 40;
    public static readonly uint VERSION_dwMCardAccu = 602;
    public static readonly uint VERSION_dwWCardAccu = 602;
    public static readonly uint VERSION_stPvpBaseData = 6;
    public static readonly uint VERSION_iSeasonAwardInfoCnt = 86;
    public static readonly uint VERSION_astSeasonAwardInfo = 86;
    public static readonly uint VERSION_ullSwitchFlag = 92;
    public static readonly uint VERSION_stItemUseRecord = 123;
    public static readonly uint VERSION_dwRoleCreateTime = 130;
    public static readonly uint VERSION_stPvpStatisticData = 131;
    public static readonly uint VERSION_stHandbookInfo = 144;
    public static readonly uint VERSION_iWarBlessingNum = 176;
    public static readonly uint VERSION_astWarBlessingList = 176;
    /// <summary>
    /// These constants are not sorted by stream position, so the fields present at a given cutVer
    /// are not simply a leading part of the full layout.
    /// </summary>
    public static readonly uint VERSION_stEnterDataMisc = 151;
    public static readonly uint VERSION_ullFlag2 = 163;
    public static readonly uint VERSION_stSkipChlg = 168;
    public static readonly uint VERSION_stChatEnterData = 169;
    public static readonly uint VERSION_iCarryItemSysCount = 194;
    public static readonly uint VERSION_astCarryItem = 194;
    public static readonly uint VERSION_stHandbookNeedShow = 200;
    public static readonly uint VERSION_iNetworkDelayBAN = 201;
    public static readonly uint VERSION_ullGuildID = 251;
    public static readonly uint VERSION_dwNotCarryItemsIsChoose = 381;
    public static readonly uint VERSION_iGameSvrId = 397;
    public static readonly uint VERSION_iHandShakeMagicNumber = 397;
    public static readonly uint VERSION_wSwitchNum = 430;
    public static readonly uint VERSION_astSwitchList = 430;
    public static readonly uint VERSION_iResTypeNum = 432;
    public static readonly uint VERSION_ResList = 432;
    public static readonly uint VERSION_iArmerNum = 442;
    public static readonly uint VERSION_astArmerList = 442;
    public static readonly uint VERSION_stArmShemeList = 449;
    public static readonly uint VERSION_iWeaponSkinNum = 497;
    public static readonly uint VERSION_astWeaponSkinList = 497;
    public static readonly uint VERSION_stGuildLivenessGiftData = 550;
    public static readonly uint VERSION_stLmEnterData = 598;
    public static readonly uint VERSION_dwMCardEndTime = 643;
    public static readonly uint VERSION_dwWCardEndTime = 643;
    public static readonly uint VERSION_chIsPasswdActive = 649;
    public static readonly uint VERSION_dwPasswdCancelTime = 649;
    public static readonly uint VERSION_iAlarmFinishTimes = 658;
    public static readonly uint VERSION_iAlarmFinishSpeed = 658;

    /// <summary>
    /// First field on the wire and never gated, so even a message cut at BASEVERSION starts with
    /// this byte.
    /// </summary>
    public byte bFlag;
    public ushort wPayZone;
    public byte bMCardLeftDay;
    public byte bWCardLeftDay;
    public uint dwMCardAccu;
    public uint dwWCardAccu;
    public uint dwSvrTime;
    public ulong ullGID;
    public int iMoney;
    public int iGold;
    public RoleProfile stRoleProfile;
    /// <summary>
    /// Each int count field precedes its array on the wire and equals that array's Length after
    /// unpack. pack requires the count to be between 0 and its bound and no larger than the array.
    /// </summary>
    public int iWeaponCount;
    public WeaponDetail[] astWeapons;
    public int iLansquenetCount;
    public LansquenetDetail[] astLansquenets;
    public int iVehicleCount;
    public VehicleDetail[] astVehicles;
    public BagItemInfo stBagInfo;
    public int iPlayListCount;
    public PlayListDetail[] astPlayList;
    public int iTeamMemberCount;
    public TeamMemberDetail[] astTeamMember;
    public RoleAchievement stAchievements;
    public LoginAward stLoginAward;
    public CSClientData stClientData;
    public int iLoginDays;
    public RoleLevelScore stLevelScore;
    public int iPointDeadTime;
    public int iMaxPointCount;
    public int iCurrentPoints;
    public int iVigorDeadTime;
    public int iVigor;
    public int iMaxVigorCount;
    public int iVigorBuyTime;
    public VipInfo stVip;
    public int[] DefaultItem;
    public int[] ResNumList;
    public LoginRewardInfo stLoginReward;
    public int iLotteryTypeNum;
    public LotteryTypeInfo[] astLotteryTypeList;
    public int[] VehicleItem;
    public CSActorSendVigorInfo stActorSendVigor;
    public SingleShopCountLimitInfo stSingleShopCountLimit;
    public GoldBuyInfo stGoldBuy;
    public PvpBaseData stPvpBaseData;
    public WarBlessingInfo stWarBlessing;
    public SweepInfo stSweep;
    /// <summary>
    /// Pairs with astSeasonAwardInfo and ranges from 0 to 4; below version 86, unpack forces it to
    /// 0.
    /// </summary>
    public int iSeasonAwardInfoCnt;
    public CSSeasonAwardInfo[] astSeasonAwardInfo;
    public ulong ullSwitchFlag;
    public ItemUseRecord stItemUseRecord;
    public uint dwRoleCreateTime;
    public PvpStatisticData stPvpStatisticData;
    public HandbookInfo stHandbookInfo;
    public int iWarBlessingNum;
    public WarBlessingInfo[] astWarBlessingList;
    public EnterDataMisc stEnterDataMisc;
    public ulong ullFlag2;
    public SkipChlgData stSkipChlg;
    public CSChatEnterData stChatEnterData;
    public int iCarryItemSysCount;
    public CarryItem[] astCarryItem;
    public HandbookNeedShow stHandbookNeedShow;
    public int iNetworkDelayBAN;
    public ulong ullGuildID;
    public uint dwNotCarryItemsIsChoose;
    public int iGameSvrId;
    public int iHandShakeMagicNumber;
    /// <summary>
    /// Unsigned 16-bit count for astSwitchList, written with writeUInt16 and bounded at 50.
    /// </summary>
    public ushort wSwitchNum;
    public GlobalFuncSwitchInfo[] astSwitchList;
    public int iResTypeNum;
    public int[] ResList;
    public int iArmerNum;
    public ArmerInfo[] astArmerList;
    public ArmerEquipSchemeList stArmShemeList;
    public int iWeaponSkinNum;
    public WeaponSkinInfo[] astWeaponSkinList;
    public GuildLivenessGiftData stGuildLivenessGiftData;
    public CSLmEnterData stLmEnterData;
    public uint dwMCardEndTime;
    public uint dwWCardEndTime;
    public sbyte chIsPasswdActive;
    public uint dwPasswdCancelTime;
    public int iAlarmFinishTimes;
    public int iAlarmFinishSpeed;
}
}
