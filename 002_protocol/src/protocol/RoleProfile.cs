/*
 * Serialises one role's profile to and from a byte buffer in a fixed field order, and restores it
 * from one. The `pack` and `unpack` overloads that take a raw array only check the arguments and
 * wrap the array in a `TdrWriteBuf` or `TdrReadBuf`. The core overloads then walk every field in
 * the same order. Fields tagged with a version number are written or read only when the cut
 * version `cutVer` is at least that number. Text fields travel as a 4-byte length, then the text,
 * then a terminating zero byte. Both sides must use the same `cutVer`, or the reader drifts out of
 * step with the bytes.
 */
using tsf4g_tdr_csharp;
namespace protocol
{
// RoleProfile Endian 0: Little Endian type; 1: Big Endian type
public class RoleProfile : tsf4g_csharp_interface, IPackable, IUnpackable 
{
	/// <summary>
	/// All fields are public and set directly. The byte arrays hold zero-terminated text, and the
	/// scalars and nested structures travel in exactly the order they are declared here, which is
	/// also the order `pack` and `unpack` use.
	/// </summary>
	public	byte[] 	 	szOpenID; 
		//版本 1 size = 64 
	public	byte[] 	 	szName; 
		//版本 1 size = 32 
	public	int	 	iLevel; 
		/* 等级*/	//版本 1 
	public	int	 	iPveMaxLevelId; 
		//版本 1 
	public	int	 	iPveTotalScore; 
		/* PVE积分*/	//版本 1 
	public	WeaponView	stMainHand; 
		//版本 1 
	public	int	 	iChlgCurWkScore; 
		/* 挑战本本周分数*/	//版本 1 
	public	int	 	iChlgLastWkScore; 
		/* 挑战本上周分数*/	//版本 1 
	public	int	 	iChlgLongAgoScore; 
		/* 挑战本更久远分数*/	//版本 1 
	public	int	 	iChlgScoreFreshTime; 
		/* 挑战本最后一次分数维护的时间*/	//版本 1 
	public	byte	 	bPlatVip; 
		/* 平台VIP等级*/	//版本 1 
	public	byte	 	bGameVip; 
		/* 游戏VIP等级*/	//版本 1 
	public	byte	 	bRefuseBoxFlag; 
		/* 是否拒收宝箱*/	//版本 1 
	public	int	 	iPVPLadderLevel; 
		//版本 1 
	public	int	 	iPVPLadderExp; 
		//版本 1 
	public	int	 	iPVPSeasonValue; 
		/* 当前赛季值 版本 100 */
	public	uint	 	dwCombatPower; 
		/* 战力(匹配队长根据战力匹配 队员不能自己换武器 战力不显示) */	//版本 1 
	public	uint	 	dwAvatarID; 
		/* 系统头像ID 版本 129 */
	public	byte	 	bWeaponQuality; 
		/* 主手武器改装品质 版本 158 */
	public	int	 	iMultPveCurWkScore; 
		/* 多人opr本本周分数 版本 183 */
	public	int	 	iMultPveLastWkScore; 
		/* 多人opr本上周分数 版本 183 */
	public	int	 	iMultPveLongAgoScore; 
		/* 多人opr本更久远分数 版本 183 */
	public	int	 	iMultPveScoreFreshTime; 
		/* 多人opr本最后一次分数维护的时间 版本 183 */
	public	byte	 	bHideGameVipEnable; 
		/* 隐藏VIP游戏身份开关	1:隐藏 0:不隐藏 版本 354 */
	public	byte	 	bDisOffFriend; 
		/* 屏蔽异服好友	0:不屏蔽 1:屏蔽 版本 363 */
	public	int	 	iFreeMoveLadderLevel; 
		/* 无拘模式，赛季段位 版本 482 */
	public	int	 	iFreeMoveLadderExp; 
		/* 无拘模式段位，段位积分 版本 482 */
	public	uint	 	dwPlatLoginDate; 
		/* 平台时间:若为空，取当前主机时间 版本 506 */
	public	int	 	iLmId; 
		/* 地图编辑器Id 版本 594 */
	public	int	 	iLmGrade; 
		/* 地图编辑器等级 版本 594 */
	public	TitleInfo	stTitleInfo; 
		/* 称号 版本 617 */
	public	int	 	iFreeMoveLevelSettlTime; 
		/* 无拘模式赛季段位牌发放时间 版本 648 */
	public	int	 	iAlarmCurFinishTimes; 
		/* 中控本本周已达成次数 版本 672 */
	public	int	 	iAlarmLastFinishTimes; 
		/* 中控本上周已达成次数 版本 672 */
	public	uint	 	dwAlarmTimesLastUpdateTime; 
		/* 中控本达成次数最后更新时间 版本 672 */
	public	int	 	iAlarmCurFinishSpeed; 
		/* 中控本本周最快完成时间(秒) */
	public	int	 	iAlarmLastFinishSpeed; 
		/* 中控本上周最快完成时间(秒) */
	public	uint	 	dwAlarmSpeedLastUpdateTime; 
		/* 中控本最快完成时间最后更新时间 */
	public	byte[] 	 	szHeadImgUrl; 
		// size = 256 
	public	byte[] 	 	szPlatName; 
		// size = 32 
	public	int	 	iSex; 

	/// <summary>
	/// Allocates each text buffer at its full capacity and creates both nested structures, so
	/// `pack` and `unpack` can index and call them without null checks. Every scalar field starts
	/// at zero.
	/// </summary>
	public RoleProfile()
	{
		szOpenID = new byte[LENGTH_szOpenID];
		szName = new byte[LENGTH_szName];
		stMainHand = new WeaponView();
		stTitleInfo = new TitleInfo();
		szHeadImgUrl = new byte[LENGTH_szHeadImgUrl];
		szPlatName = new byte[LENGTH_szPlatName];
	}

	/// <summary>
	/// `BASEVERSION` and `CURRVERSION` bound `cutVer`. A `cutVer` of 0 or above 674 is treated as
	/// 674, and one below 1 is rejected.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 674;
	/// <summary>
	/// A field with a `VERSION_` constant is packed and unpacked only when `cutVer` is at least
	/// that value. For example, with `cutVer` 150, `iPVPSeasonValue` (100) and `dwAvatarID` (129)
	/// travel, but `bWeaponQuality` (158) does not.
	/// </summary>
	public static readonly uint VERSION_iPVPSeasonValue = 100;
	public static readonly uint VERSION_dwAvatarID = 129;
	public static readonly uint VERSION_bWeaponQuality = 158;
	public static readonly uint VERSION_iMultPveCurWkScore = 183;
	public static readonly uint VERSION_iMultPveLastWkScore = 183;
	public static readonly uint VERSION_iMultPveLongAgoScore = 183;
	public static readonly uint VERSION_iMultPveScoreFreshTime = 183;
	public static readonly uint VERSION_bHideGameVipEnable = 354;
	public static readonly uint VERSION_bDisOffFriend = 363;
	public static readonly uint VERSION_iFreeMoveLadderLevel = 482;
	public static readonly uint VERSION_iFreeMoveLadderExp = 482;
	public static readonly uint VERSION_dwPlatLoginDate = 506;
	public static readonly uint VERSION_iLmId = 594;
	public static readonly uint VERSION_iLmGrade = 594;
	public static readonly uint VERSION_stTitleInfo = 617;
	public static readonly uint VERSION_iFreeMoveLevelSettlTime = 648;
	public static readonly uint VERSION_iAlarmCurFinishTimes = 672;
	public static readonly uint VERSION_iAlarmLastFinishTimes = 672;
	public static readonly uint VERSION_dwAlarmTimesLastUpdateTime = 672;
	public static readonly uint VERSION_iAlarmCurFinishSpeed = 672;
	public static readonly uint VERSION_iAlarmLastFinishSpeed = 672;
	public static readonly uint VERSION_dwAlarmSpeedLastUpdateTime = 672;
	/// <summary>
	/// These three are gated at 538 even though they sit after fields gated at 672. Gating is
	/// checked per field while the order stays fixed. With `cutVer` 600, the head image text,
	/// platform name and `iSex` are included, but every 672 field before them is left out.
	/// </summary>
	public static readonly uint VERSION_szHeadImgUrl = 538;
	public static readonly uint VERSION_szPlatName = 538;
	public static readonly uint VERSION_iSex = 538;

	/// <summary>
	/// These are buffer capacities that count the terminating zero. Packed text must therefore be
	/// at least one byte shorter, for example at most 63 bytes for `szOpenID`.
	/// </summary>
	public static readonly uint LENGTH_szOpenID = 64;
	public static readonly uint LENGTH_szName = 32;
	public static readonly uint LENGTH_szHeadImgUrl = 256;
	public static readonly uint LENGTH_szPlatName = 32;

	/// <summary>
	/// Changes no field and only reports success. Nested structures get the same call from `unpack`
	/// in place of reading them.
	/// </summary>
	public TdrError.ErrorType construct() 
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR; 
		return iRet; 
	}

	/// <summary>
	/// Packs into a caller-supplied array of `size` usable bytes. The `usedSize` and `buffer`
	/// outputs are updated only when packing succeeds.
	/// </summary>
	public TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// Rejects a null or empty array, or a `size` larger than the array, before any writing
		// starts.
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf hostBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = pack(ref hostBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			// The array is reassigned to the write buffer's start array, and `usedSize` is set to
			// the number of bytes written.
			buffer = hostBuf.getBeginPtr();
			usedSize = hostBuf.getUsedSize();
		}
		return iRet;
	}

	/// <summary>
	/// Appends the profile to `destBuf` at its current position. The first failing write returns
	/// its error at once, and whatever was already appended stays in `destBuf`.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// 0 means "current version", and anything above `CURRVERSION` is lowered to it. For
		// example, 0 or 1000 both become 674.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		// Rejects a `cutVer` below `BASEVERSION`.
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;;
		}

		//pack head
		int origBuf = destBuf.getUsedSize();
		// Reserves a 4-byte slot for the text length. The real length is only known after the text
		// is written, and it is written back into this slot at offset `origBuf`.
		iRet = destBuf.reserve(sizeof(uint));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		//pack data
		int beginBuf = destBuf.getUsedSize();
		// `cstrlen` counts the bytes before the first zero. A count of 64 or more is rejected
		// because the terminator would not fit.
		int	byLen = TdrTypeUtil.cstrlen(szOpenID);
		if (byLen >= LENGTH_szOpenID)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		// The text bytes are written first, then an explicit zero byte follows, so the receiver
		// always finds a terminator.
		iRet = destBuf.writeCString(szOpenID, byLen);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		//写入结尾'\0'	
		iRet = destBuf.writeUInt8(0);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The stored length includes the terminator. For example, "abc" gives 3 text bytes plus 1
		// zero, so 4 goes into the slot, and the field takes 8 bytes in all.
		int cstrUsed = destBuf.getUsedSize() - beginBuf;
		iRet = destBuf.writeUInt32((uint)cstrUsed, origBuf);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// `szName` uses the same reserve, write and backfill layout. Its capacity of 32 allows at
		// most 31 text bytes.
		origBuf = destBuf.getUsedSize();
		iRet = destBuf.reserve(sizeof(uint));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		//pack data
		beginBuf = destBuf.getUsedSize();
		byLen = TdrTypeUtil.cstrlen(szName);
		if (byLen >= LENGTH_szName)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(szName, byLen);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		//写入结尾'\0'	
		iRet = destBuf.writeUInt8(0);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		cstrUsed = destBuf.getUsedSize() - beginBuf;
		iRet = destBuf.writeUInt32((uint)cstrUsed, origBuf);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		//pack iLevel
		iRet = destBuf.writeInt32(iLevel); 

		// This check repeats after every write. Each numeric field is a fixed-width write, 4 bytes
		// for each `int` or `uint` and 1 for each `byte`.
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		//pack iPveMaxLevelId
		iRet = destBuf.writeInt32(iPveMaxLevelId); 

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		//pack iPveTotalScore
		iRet = destBuf.writeInt32(iPveTotalScore); 

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		//pack stMainHand
		iRet = stMainHand.pack(ref destBuf, cutVer); 

		// The nested weapon structure is written inline at this position and receives the same
		// `cutVer` as the outer structure.
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		//pack iChlgCurWkScore
		iRet = destBuf.writeInt32(iChlgCurWkScore); 

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		//pack iChlgLastWkScore
		iRet = destBuf.writeInt32(iChlgLastWkScore); 

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		//pack iChlgLongAgoScore
		iRet = destBuf.writeInt32(iChlgLongAgoScore); 

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		//pack iChlgScoreFreshTime
		iRet = destBuf.writeInt32(iChlgScoreFreshTime); 

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		//pack bPlatVip
		iRet = destBuf.writeUInt8(bPlatVip); 

		// The three single-byte flags and levels are written back to back with no padding.
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		//pack bGameVip
		iRet = destBuf.writeUInt8(bGameVip); 

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		//pack bRefuseBoxFlag
		iRet = destBuf.writeUInt8(bRefuseBoxFlag); 

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		//pack iPVPLadderLevel
		iRet = destBuf.writeInt32(iPVPLadderLevel); 

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		//pack iPVPLadderExp
		iRet = destBuf.writeInt32(iPVPLadderExp); 

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// This is the first version-gated field. With `cutVer` 99 it is skipped and the next 4
		// bytes are `dwCombatPower`. With `cutVer` 100 or more it is written before
		// `dwCombatPower`.
		if (VERSION_iPVPSeasonValue <= cutVer) 
		{
			//pack iPVPSeasonValue
			iRet = destBuf.writeInt32(iPVPSeasonValue); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		//pack dwCombatPower
		iRet = destBuf.writeUInt32(dwCombatPower); 

		// `dwCombatPower` has no gate, so it is always written, whatever `cutVer` is.
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (VERSION_dwAvatarID <= cutVer) 
		{
			//pack dwAvatarID
			iRet = destBuf.writeUInt32(dwAvatarID); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_bWeaponQuality <= cutVer) 
		{
			//pack bWeaponQuality
			iRet = destBuf.writeUInt8(bWeaponQuality); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// The four fields gated at 183 are checked one by one but always appear or vanish
		// together, which adds or removes 16 bytes.
		if (VERSION_iMultPveCurWkScore <= cutVer) 
		{
			//pack iMultPveCurWkScore
			iRet = destBuf.writeInt32(iMultPveCurWkScore); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_iMultPveLastWkScore <= cutVer) 
		{
			//pack iMultPveLastWkScore
			iRet = destBuf.writeInt32(iMultPveLastWkScore); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_iMultPveLongAgoScore <= cutVer) 
		{
			//pack iMultPveLongAgoScore
			iRet = destBuf.writeInt32(iMultPveLongAgoScore); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_iMultPveScoreFreshTime <= cutVer) 
		{
			//pack iMultPveScoreFreshTime
			iRet = destBuf.writeInt32(iMultPveScoreFreshTime); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_bHideGameVipEnable <= cutVer) 
		{
			//pack bHideGameVipEnable
			iRet = destBuf.writeUInt8(bHideGameVipEnable); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_bDisOffFriend <= cutVer) 
		{
			//pack bDisOffFriend
			iRet = destBuf.writeUInt8(bDisOffFriend); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_iFreeMoveLadderLevel <= cutVer) 
		{
			//pack iFreeMoveLadderLevel
			iRet = destBuf.writeInt32(iFreeMoveLadderLevel); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_iFreeMoveLadderExp <= cutVer) 
		{
			//pack iFreeMoveLadderExp
			iRet = destBuf.writeInt32(iFreeMoveLadderExp); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_dwPlatLoginDate <= cutVer) 
		{
			//pack dwPlatLoginDate
			iRet = destBuf.writeUInt32(dwPlatLoginDate); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_iLmId <= cutVer) 
		{
			//pack iLmId
			iRet = destBuf.writeInt32(iLmId); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_iLmGrade <= cutVer) 
		{
			//pack iLmGrade
			iRet = destBuf.writeInt32(iLmGrade); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// The title structure is written only from version 617 and receives the same `cutVer`.
		if (VERSION_stTitleInfo <= cutVer) 
		{
			//pack stTitleInfo
			iRet = stTitleInfo.pack(ref destBuf, cutVer); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_iFreeMoveLevelSettlTime <= cutVer) 
		{
			//pack iFreeMoveLevelSettlTime
			iRet = destBuf.writeInt32(iFreeMoveLevelSettlTime); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// The six fields gated at 672 are all below `CURRVERSION` (674), so packing at the current
		// version includes them.
		if (VERSION_iAlarmCurFinishTimes <= cutVer) 
		{
			//pack iAlarmCurFinishTimes
			iRet = destBuf.writeInt32(iAlarmCurFinishTimes); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_iAlarmLastFinishTimes <= cutVer) 
		{
			//pack iAlarmLastFinishTimes
			iRet = destBuf.writeInt32(iAlarmLastFinishTimes); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_dwAlarmTimesLastUpdateTime <= cutVer) 
		{
			//pack dwAlarmTimesLastUpdateTime
			iRet = destBuf.writeUInt32(dwAlarmTimesLastUpdateTime); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_iAlarmCurFinishSpeed <= cutVer) 
		{
			//pack iAlarmCurFinishSpeed
			iRet = destBuf.writeInt32(iAlarmCurFinishSpeed); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_iAlarmLastFinishSpeed <= cutVer) 
		{
			//pack iAlarmLastFinishSpeed
			iRet = destBuf.writeInt32(iAlarmLastFinishSpeed); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_dwAlarmSpeedLastUpdateTime <= cutVer) 
		{
			//pack dwAlarmSpeedLastUpdateTime
			iRet = destBuf.writeUInt32(dwAlarmSpeedLastUpdateTime); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// This head image text block uses the same 4-byte length, text and terminator layout as
		// the leading strings, but only from version 538.
		if (VERSION_szHeadImgUrl <= cutVer) 
		{
			//pack head

			origBuf = destBuf.getUsedSize();
			iRet = destBuf.reserve(sizeof(uint));
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			//pack data
			beginBuf = destBuf.getUsedSize();
			byLen = TdrTypeUtil.cstrlen(szHeadImgUrl);
			// Text of 256 bytes or more is rejected, so at most 255 bytes plus the terminator are
			// sent.
			if (byLen >= LENGTH_szHeadImgUrl)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szHeadImgUrl, byLen);	
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			//写入结尾'\0'	
			iRet = destBuf.writeUInt8(0);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			cstrUsed = destBuf.getUsedSize() - beginBuf;
			iRet = destBuf.writeUInt32((uint)cstrUsed, origBuf);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}

		if (VERSION_szPlatName <= cutVer) 
		{
			//pack head

			origBuf = destBuf.getUsedSize();
			iRet = destBuf.reserve(sizeof(uint));
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			//pack data
			beginBuf = destBuf.getUsedSize();
			byLen = TdrTypeUtil.cstrlen(szPlatName);
			// The platform name allows at most 31 text bytes.
			if (byLen >= LENGTH_szPlatName)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szPlatName, byLen);	
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			//写入结尾'\0'	
			iRet = destBuf.writeUInt8(0);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			cstrUsed = destBuf.getUsedSize() - beginBuf;
			iRet = destBuf.writeUInt32((uint)cstrUsed, origBuf);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}

		// `iSex` is the last field written, gated at 538.
		if (VERSION_iSex <= cutVer) 
		{
			//pack iSex
			iRet = destBuf.writeInt32(iSex); 

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}


		// On reaching here, every write succeeded, so this returns `TDR_NO_ERROR`.
		return iRet; 
	}


	/// <summary>
	/// Reads from the first `size` bytes of the array. Unlike `pack`, this sets `usedSize` whether
	/// or not reading succeeds, so after a failure it shows how far reading got.
	/// </summary>
	public TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		// Parameter checks match those in `pack`.
		TdrReadBuf hostBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = unpack(ref hostBuf, cutVer);
		usedSize = hostBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Fills this object from `srcBuf` in exactly the order `pack` writes, with the same gating. A
	/// `cutVer` different from the one the bytes were packed with shifts every later read. On
	/// failure, the fields read so far keep their new values and the rest keep their old ones.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// The clamp matches the one in `pack`, so reader and writer agree on which fields exist.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		uint cstrLen = 0;
		// Reads the 4-byte length that `pack` backfilled.
		iRet = srcBuf.readUInt32(ref cstrLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Stops before reading if the claimed length runs past the bytes left in the buffer.
		if (cstrLen > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// The array is replaced only when it is shorter than the claimed length, and never beyond
		// `LENGTH_szOpenID`. A claim of 65, for example, is rejected.
		if (cstrLen > szOpenID.GetLength(0))
		{
			if (cstrLen <= LENGTH_szOpenID)
				szOpenID = new byte[cstrLen];
			else
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		// Even empty text carries its terminator, so a length of 0 cannot come from `pack`.
		if (1 > cstrLen)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

		// Copies exactly `cstrLen` bytes, terminator included, into the array.
		iRet = srcBuf.readCString(ref szOpenID, (int)cstrLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The last byte read must be the terminator.
		if (szOpenID[cstrLen - 1] != 0) //校验字符串没有越界
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		// The first zero must also be the last byte read. For example, a length of 4 with bytes
		// "ab", 0, 0 gives 2 + 1 = 3, which does not equal 4, so a conflict is reported.
		int realUsed = TdrTypeUtil.cstrlen(szOpenID) + 1;
		if (cstrLen != realUsed)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		cstrLen = 0;
		iRet = srcBuf.readUInt32(ref cstrLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if (cstrLen > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// `szName` is read with the same length, capacity and terminator checks, limited to 32
		// bytes.
		if (cstrLen > szName.GetLength(0))
		{
			if (cstrLen <= LENGTH_szName)
				szName = new byte[cstrLen];
			else
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		if (1 > cstrLen)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

		iRet = srcBuf.readCString(ref szName, (int)cstrLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if (szName[cstrLen - 1] != 0) //校验字符串没有越界
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		realUsed = TdrTypeUtil.cstrlen(szName) + 1;
		if (cstrLen != realUsed)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// Fixed-width fields are read straight into the object's fields, in the same order `pack`
		// wrote them.
		iRet = srcBuf.readInt32(ref iLevel); 
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iPveMaxLevelId); 
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iPveTotalScore); 
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The nested weapon structure reads itself from the current position with the same
		// `cutVer`.
		iRet = stMainHand.unpack(ref srcBuf, cutVer); 
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iChlgCurWkScore); 
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iChlgLastWkScore); 
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iChlgLongAgoScore); 
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iChlgScoreFreshTime); 
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bPlatVip); 
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bGameVip); 
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bRefuseBoxFlag); 
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iPVPLadderLevel); 
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iPVPLadderExp); 
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// When the field is outside `cutVer` it is not read but set to 0, so a stale value does
		// not survive. The same pattern follows for each gated scalar.
		if (VERSION_iPVPSeasonValue <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iPVPSeasonValue); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iPVPSeasonValue = 0;
		}

		// `dwCombatPower` is always read, whichever way the gate above went.
		iRet = srcBuf.readUInt32(ref dwCombatPower); 
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (VERSION_dwAvatarID <= cutVer) 
		{
			iRet = srcBuf.readUInt32(ref dwAvatarID); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			dwAvatarID = 0;
		}

		if (VERSION_bWeaponQuality <= cutVer) 
		{
			iRet = srcBuf.readUInt8(ref bWeaponQuality); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			bWeaponQuality = 0;
		}

		if (VERSION_iMultPveCurWkScore <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iMultPveCurWkScore); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iMultPveCurWkScore = 0;
		}

		if (VERSION_iMultPveLastWkScore <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iMultPveLastWkScore); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iMultPveLastWkScore = 0;
		}

		if (VERSION_iMultPveLongAgoScore <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iMultPveLongAgoScore); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iMultPveLongAgoScore = 0;
		}

		if (VERSION_iMultPveScoreFreshTime <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iMultPveScoreFreshTime); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iMultPveScoreFreshTime = 0;
		}

		if (VERSION_bHideGameVipEnable <= cutVer) 
		{
			iRet = srcBuf.readUInt8(ref bHideGameVipEnable); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			bHideGameVipEnable = 0;
		}

		if (VERSION_bDisOffFriend <= cutVer) 
		{
			iRet = srcBuf.readUInt8(ref bDisOffFriend); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			bDisOffFriend = 0;
		}

		if (VERSION_iFreeMoveLadderLevel <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iFreeMoveLadderLevel); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iFreeMoveLadderLevel = 0;
		}

		if (VERSION_iFreeMoveLadderExp <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iFreeMoveLadderExp); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iFreeMoveLadderExp = 0;
		}

		if (VERSION_dwPlatLoginDate <= cutVer) 
		{
			iRet = srcBuf.readUInt32(ref dwPlatLoginDate); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			dwPlatLoginDate = 0;
		}

		if (VERSION_iLmId <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iLmId); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iLmId = 0;
		}

		if (VERSION_iLmGrade <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iLmGrade); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iLmGrade = 0;
		}

		// Read with the same `cutVer` when version 617 or later is in use.
		if (VERSION_stTitleInfo <= cutVer) 
		{
			iRet = stTitleInfo.unpack(ref srcBuf, cutVer); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			// For older versions the title structure is not read. Its `construct` is called
			// instead, and that call can still fail and stop unpacking.
			iRet = stTitleInfo.construct(); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}

		if (VERSION_iFreeMoveLevelSettlTime <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iFreeMoveLevelSettlTime); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iFreeMoveLevelSettlTime = 0;
		}

		// With `cutVer` from 672 to 674, all six of these fields are read. Below 672 they are all
		// zeroed.
		if (VERSION_iAlarmCurFinishTimes <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iAlarmCurFinishTimes); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iAlarmCurFinishTimes = 0;
		}

		if (VERSION_iAlarmLastFinishTimes <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iAlarmLastFinishTimes); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iAlarmLastFinishTimes = 0;
		}

		if (VERSION_dwAlarmTimesLastUpdateTime <= cutVer) 
		{
			iRet = srcBuf.readUInt32(ref dwAlarmTimesLastUpdateTime); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			dwAlarmTimesLastUpdateTime = 0;
		}

		if (VERSION_iAlarmCurFinishSpeed <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iAlarmCurFinishSpeed); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iAlarmCurFinishSpeed = 0;
		}

		if (VERSION_iAlarmLastFinishSpeed <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iAlarmLastFinishSpeed); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iAlarmLastFinishSpeed = 0;
		}

		if (VERSION_dwAlarmSpeedLastUpdateTime <= cutVer) 
		{
			iRet = srcBuf.readUInt32(ref dwAlarmSpeedLastUpdateTime); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			dwAlarmSpeedLastUpdateTime = 0;
		}

		// The head image text block is present only from version 538. Its checks match those for
		// the leading strings.
		if (VERSION_szHeadImgUrl <= cutVer)
		{
			cstrLen = 0;
			iRet = srcBuf.readUInt32(ref cstrLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			if (cstrLen > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// The buffer can grow to at most 256 bytes here.
			if (cstrLen > szHeadImgUrl.GetLength(0))
			{
				if (cstrLen <= LENGTH_szHeadImgUrl)
					szHeadImgUrl = new byte[cstrLen];
				else
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if (1 > cstrLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}

			iRet = srcBuf.readCString(ref szHeadImgUrl, (int)cstrLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			if (szHeadImgUrl[cstrLen - 1] != 0) //校验字符串没有越界
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			realUsed = TdrTypeUtil.cstrlen(szHeadImgUrl) + 1;
			if (cstrLen != realUsed)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

		}

		// The platform name is read from version 538, with capacity 32.
		if (VERSION_szPlatName <= cutVer)
		{
			cstrLen = 0;
			iRet = srcBuf.readUInt32(ref cstrLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			if (cstrLen > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (cstrLen > szPlatName.GetLength(0))
			{
				if (cstrLen <= LENGTH_szPlatName)
					szPlatName = new byte[cstrLen];
				else
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if (1 > cstrLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}

			iRet = srcBuf.readCString(ref szPlatName, (int)cstrLen);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			if (szPlatName[cstrLen - 1] != 0) //校验字符串没有越界
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			realUsed = TdrTypeUtil.cstrlen(szPlatName) + 1;
			if (cstrLen != realUsed)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

		}

		// `iSex` is the last field, read from version 538 and otherwise set to 0.
		if (VERSION_iSex <= cutVer) 
		{
			iRet = srcBuf.readInt32(ref iSex); 
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			iSex = 0;
		}

		// On reaching here, every read succeeded, so this returns `TDR_NO_ERROR`.
		return iRet;
	}
}
}
