/*
 * Converts player-profile records to a versioned binary layout and back, field by field in a fixed
 * order, through TdrWriteBuf and TdrReadBuf. FriendNewBaseInfo is the outer record: it writes its
 * own fields and delegates to RoleBaseInfo, MsdkFriendInfo and PowerInfo on the same buffer,
 * passing its cut version down. Each class clamps the cut version to its own supported range.
 * Fields tagged with a VERSION_ constant are written only when the cut version reaches that
 * number, and on read they are zeroed instead. The bytes carry no field tags, so a reader must use
 * the same cut version and field order as the writer or every later field shifts.
 */
using tsf4g_tdr_csharp;
namespace protocol {
/// <summary>
/// Role summary record: a length-prefixed, zero-terminated name, a nested WeaponView, a run of
/// fixed fields, then fields that appear only when the cut version is high enough.
/// </summary>
public class RoleBaseInfo : tsf4g_csharp_interface 
,tsf4g_tdr_csharp.IPackable
,tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// szName starts at LENGTH_szName bytes and stMainHand is created here because pack and unpack
	/// call into both without null checks.
	/// </summary>
	public RoleBaseInfo ()
	{
		szName = new byte[32];
		stMainHand = new WeaponView();
	}
	/// <summary>
	/// BASEVERSION and CURRVERSION bound the accepted cut version: 0 or anything above 658 is
	/// treated as 658, and anything below 1 is rejected.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 658;
	/// <summary>
	/// Each VERSION_ value is the lowest cut version that includes its field. Fields sharing a
	/// number (183, 482, 595, 658) always appear or disappear together.
	/// </summary>
	public static readonly uint VERSION_dwAvatarID = 129;
	public static readonly uint VERSION_bWeaponQuality = 158;
	public static readonly uint VERSION_iMultPveCurWkScore = 183;
	public static readonly uint VERSION_iMultPveLastWkScore = 183;
	public static readonly uint VERSION_iMultPveLongAgoScore = 183;
	public static readonly uint VERSION_iMultPveScoreFreshTime = 183;
	public static readonly uint VERSION_bDisOffFriend = 362;
	public static readonly uint VERSION_dwLastOffInviteTime = 365;
	public static readonly uint VERSION_iFreeMoveLadderLevel = 482;
	public static readonly uint VERSION_iFreeMoveLadderExp = 482;
	public static readonly uint VERSION_chPlatLogin = 506;
	public static readonly uint VERSION_dwInvitationTime = 509;
	public static readonly uint VERSION_iLmId = 595;
	public static readonly uint VERSION_iLmGrade = 595;
	public static readonly uint VERSION_iAlarmFinishTimes = 658;
	public static readonly uint VERSION_iAlarmFinishSpeed = 658;
	/// <summary>
	/// Capacity of the name buffer including its zero terminator, so at most 31 name bytes can be
	/// packed.
	/// </summary>
	public static readonly uint LENGTH_szName = 32;

	public byte[] szName;
	public int iLevel;
	public int iPveMaxLevelId;
	public int iPveTotalScore;
	public WeaponView stMainHand;
	public int iChlgCurWkScore;
	public int iChlgLastWkScore;
	public int iChlgLongAgoScore;
	public int iChlgScoreFreshTime;
	public byte bPlatVip;
	public byte bGameVip;
	public byte bRefuseBoxFlag;
	public int iPVPLadderLevel;
	public int iPVPLadderExp;
	public uint dwAvatarID;
	public byte bWeaponQuality;
	public int iMultPveCurWkScore;
	public int iMultPveLastWkScore;
	public int iMultPveLongAgoScore;
	public int iMultPveScoreFreshTime;
	public byte bDisOffFriend;
	public uint dwLastOffInviteTime;
	public int iFreeMoveLadderLevel;
	public int iFreeMoveLadderExp;
	public sbyte chPlatLogin;
	public uint dwInvitationTime;
	public int iLmId;
	public int iLmGrade;
	public int iAlarmFinishTimes;
	public int iAlarmFinishSpeed;

	/// <summary>
	/// Performs no setup and always reports TDR_NO_ERROR; the fields keep whatever the constructor
	/// or earlier unpacks left in them.
	/// </summary>
	public TdrError.ErrorType construct() {
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
		return _error;
	}

	/// <summary>
	/// Array entry point: rejects a null or empty buffer and a size larger than the array, then
	/// packs into a write buffer limited to size bytes.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if (buffer == null || buffer.GetLength(0) == 0||  (size > buffer.GetLength(0))) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType _error = pack(ref destBuf, cutVer);
		if (_error == TdrError.ErrorType.TDR_NO_ERROR) {
			// The caller's buffer reference is replaced with the write buffer's start, and
			// usedSize is updated only on success; after a failure usedSize keeps its old value.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return _error;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
		// Clamping example: cutVer 0 or 9999 becomes 658, and cutVer 500 stays 500. After
		// clamping, only 0 could fail the BASEVERSION check, and 0 has already been turned into
		// 658, so that return is never reached here.
		if(cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Four bytes are reserved for the name's length prefix; the length is known only after the
		// name is written, so it is filled in afterwards at this saved offset.
		int _pos_of_uiEntryLen = 0;
		int _PackLen = 0;
		_pos_of_uiEntryLen = destBuf.getUsedSize();
		_error = destBuf.reserve(4);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}

		int _pos_of_szName_len = destBuf.getUsedSize();
		int _count_of_szName = 0;
		_count_of_szName = TdrTypeUtil.cstrlen(szName);
		// A name whose cstrlen count is 32 or more is refused before anything past the reserved
		// prefix is written.
		if(_count_of_szName >= LENGTH_szName) {
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		_error = destBuf.writeCString(szName, _count_of_szName);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}

		// The zero terminator is written explicitly and counted in the prefix.
		_error = destBuf.writeUInt8(0);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		// Example: name "Bob" gives a cstrlen count of 3 and writes 3 bytes plus the terminator,
		// so PackLen is 4 and the value 4 is written into the reserved slot.
		_PackLen = destBuf.getUsedSize()  - _pos_of_szName_len;
		_error = destBuf.writeUInt32((uint)_PackLen, _pos_of_uiEntryLen);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		_error = destBuf.writeInt32(iLevel);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = destBuf.writeInt32(iPveMaxLevelId);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = destBuf.writeInt32(iPveTotalScore);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		// The nested weapon record is written inline with the same clamped cut version, so its own
		// version rules apply inside this record.
		_error = stMainHand.pack(ref destBuf, cutVer);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = destBuf.writeInt32(iChlgCurWkScore);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = destBuf.writeInt32(iChlgLastWkScore);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = destBuf.writeInt32(iChlgLongAgoScore);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = destBuf.writeInt32(iChlgScoreFreshTime);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = destBuf.writeUInt8(bPlatVip);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = destBuf.writeUInt8(bGameVip);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = destBuf.writeUInt8(bRefuseBoxFlag);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = destBuf.writeInt32(iPVPLadderLevel);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = destBuf.writeInt32(iPVPLadderExp);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		// Versioned tail. With cutVer 500, the fields from dwAvatarID (129) through
		// iFreeMoveLadderExp (482) are written, and chPlatLogin (506) and everything after it are
		// left out.
		if (VERSION_dwAvatarID <= cutVer) {
		_error = destBuf.writeUInt32(dwAvatarID);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		if (VERSION_bWeaponQuality <= cutVer) {
		_error = destBuf.writeUInt8(bWeaponQuality);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		if (VERSION_iMultPveCurWkScore <= cutVer) {
		_error = destBuf.writeInt32(iMultPveCurWkScore);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		if (VERSION_iMultPveLastWkScore <= cutVer) {
		_error = destBuf.writeInt32(iMultPveLastWkScore);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		if (VERSION_iMultPveLongAgoScore <= cutVer) {
		_error = destBuf.writeInt32(iMultPveLongAgoScore);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		if (VERSION_iMultPveScoreFreshTime <= cutVer) {
		_error = destBuf.writeInt32(iMultPveScoreFreshTime);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		if (VERSION_bDisOffFriend <= cutVer) {
		_error = destBuf.writeUInt8(bDisOffFriend);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		if (VERSION_dwLastOffInviteTime <= cutVer) {
		_error = destBuf.writeUInt32(dwLastOffInviteTime);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		if (VERSION_iFreeMoveLadderLevel <= cutVer) {
		_error = destBuf.writeInt32(iFreeMoveLadderLevel);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		if (VERSION_iFreeMoveLadderExp <= cutVer) {
		_error = destBuf.writeInt32(iFreeMoveLadderExp);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		// This is the only signed 8-bit field, so it uses writeInt8 rather than writeUInt8.
		if (VERSION_chPlatLogin <= cutVer) {
		_error = destBuf.writeInt8(chPlatLogin);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		if (VERSION_dwInvitationTime <= cutVer) {
		_error = destBuf.writeUInt32(dwInvitationTime);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		if (VERSION_iLmId <= cutVer) {
		_error = destBuf.writeInt32(iLmId);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		if (VERSION_iLmGrade <= cutVer) {
		_error = destBuf.writeInt32(iLmGrade);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		if (VERSION_iAlarmFinishTimes <= cutVer) {
		_error = destBuf.writeInt32(iAlarmFinishTimes);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
		// The newest field, at version 658, is written only when the cut version is the full
		// current version.
		if (VERSION_iAlarmFinishSpeed <= cutVer) {
		_error = destBuf.writeInt32(iAlarmFinishSpeed);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
	
		// Any write failure has already returned early, so reaching here means TDR_NO_ERROR; the
		// write buffer may still hold a partial record from a failed attempt.
		return _error;
	}

	/// <summary>
	/// Array entry point for reading. usedSize is set even when unpacking fails, so it shows how
	/// far the read got before stopping.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if (buffer == null || buffer.GetLength(0) == 0||  (size > buffer.GetLength(0))) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType _error = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return _error;
	}

	/// <summary>
	/// Reads fields in exactly the order pack wrote them. A different cut version from the writer's
	/// misaligns every field after the first versioned one.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

	
		uint _pos_of_szName_len = 0;
		int _count_of_szName = 0;
		// Despite its name, this variable receives the name's length prefix (bytes including the
		// terminator), not a buffer position.
		_error = srcBuf.readUInt32(ref _pos_of_szName_len);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR)
			return _error;
		// The prefix must not claim more bytes than remain in the read buffer.
		if(_pos_of_szName_len > srcBuf.getLeftSize()) {
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// The name array only grows, up to LENGTH_szName. A prefix of 33 or more is rejected, and
		// a prefix smaller than the current array reuses it.
		if(_pos_of_szName_len > szName.GetLength(0)) {
			if (_pos_of_szName_len <= LENGTH_szName) {
				szName = new byte[_pos_of_szName_len];
			}
			else {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		// A zero prefix is rejected because a valid name always includes at least its terminator.
		if(1 > _pos_of_szName_len) {
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		_error = srcBuf.readCString(ref szName, (int)_pos_of_szName_len);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		// The last byte covered by the prefix must be the terminator.
		if(szName[_pos_of_szName_len - 1] != 0) {
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// Rejects an embedded zero. Example: prefix 4 with bytes 'B',0,'b',0 has a cstrlen count
		// of 1, so 1+1 = 2 does not equal 4 and the record fails, while 'B','o','b',0 gives 3+1 =
		// 4 and passes.
		_count_of_szName = TdrTypeUtil.cstrlen(szName) + 1;
		if( _pos_of_szName_len != _count_of_szName) {
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		
		_error = srcBuf.readInt32(ref iLevel);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = srcBuf.readInt32(ref iPveMaxLevelId);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = srcBuf.readInt32(ref iPveTotalScore);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		// The weapon record is read inline with the same cut version pack used.
		_error = stMainHand.unpack(ref srcBuf, cutVer);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = srcBuf.readInt32(ref iChlgCurWkScore);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = srcBuf.readInt32(ref iChlgLastWkScore);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = srcBuf.readInt32(ref iChlgLongAgoScore);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = srcBuf.readInt32(ref iChlgScoreFreshTime);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = srcBuf.readUInt8(ref bPlatVip);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = srcBuf.readUInt8(ref bGameVip);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = srcBuf.readUInt8(ref bRefuseBoxFlag);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = srcBuf.readInt32(ref iPVPLadderLevel);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = srcBuf.readInt32(ref iPVPLadderExp);
		if(_error != 
TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}

		
		// A field newer than the cut version is absent from the bytes and is reset to 0, so a
		// stale value from an earlier unpack does not survive. Example: with cutVer 500,
		// chPlatLogin through iAlarmFinishSpeed all become 0.
		if (VERSION_dwAvatarID <= cutVer) {
		_error = srcBuf.readUInt32(ref dwAvatarID);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		dwAvatarID = 0;
		}
		
		if (VERSION_bWeaponQuality <= cutVer) {
		_error = srcBuf.readUInt8(ref bWeaponQuality);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		bWeaponQuality = 0;
		}
		
		if (VERSION_iMultPveCurWkScore <= cutVer) {
		_error = srcBuf.readInt32(ref iMultPveCurWkScore);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		iMultPveCurWkScore = 0;
		}
		
		if (VERSION_iMultPveLastWkScore <= cutVer) {
		_error = srcBuf.readInt32(ref iMultPveLastWkScore);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		iMultPveLastWkScore = 0;
		}
		
		if (VERSION_iMultPveLongAgoScore <= cutVer) {
		_error = srcBuf.readInt32(ref iMultPveLongAgoScore);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		iMultPveLongAgoScore = 0;
		}
		
		if (VERSION_iMultPveScoreFreshTime <= cutVer) {
		_error = srcBuf.readInt32(ref iMultPveScoreFreshTime);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		iMultPveScoreFreshTime = 0;
		}
		
		if (VERSION_bDisOffFriend <= cutVer) {
		_error = srcBuf.readUInt8(ref bDisOffFriend);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		bDisOffFriend = 0;
		}
		
		if (VERSION_dwLastOffInviteTime <= cutVer) {
		_error = srcBuf.readUInt32(ref dwLastOffInviteTime);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		dwLastOffInviteTime = 0;
		}
		
		if (VERSION_iFreeMoveLadderLevel <= cutVer) {
		_error = srcBuf.readInt32(ref iFreeMoveLadderLevel);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		iFreeMoveLadderLevel = 0;
		}
		
		if (VERSION_iFreeMoveLadderExp <= cutVer) {
		_error = srcBuf.readInt32(ref iFreeMoveLadderExp);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		iFreeMoveLadderExp = 0;
		}
		
		if (VERSION_chPlatLogin <= cutVer) {
		_error = srcBuf.readInt8(ref chPlatLogin);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		chPlatLogin = 0;
		}
		
		if (VERSION_dwInvitationTime <= cutVer) {
		_error = srcBuf.readUInt32(ref dwInvitationTime);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		dwInvitationTime = 0;
		}
		
		if (VERSION_iLmId <= cutVer) {
		_error = srcBuf.readInt32(ref iLmId);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		iLmId = 0;
		}
		
		if (VERSION_iLmGrade <= cutVer) {
		_error = srcBuf.readInt32(ref iLmGrade);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		iLmGrade = 0;
		}
		
		if (VERSION_iAlarmFinishTimes <= cutVer) {
		_error = srcBuf.readInt32(ref iAlarmFinishTimes);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		iAlarmFinishTimes = 0;
		}
		
		if (VERSION_iAlarmFinishSpeed <= cutVer) {
		_error = srcBuf.readInt32(ref iAlarmFinishSpeed);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		iAlarmFinishSpeed = 0;
		}
		
	
		// On success every field has been assigned. If a read fails midway, the fields read before
		// the failure keep their new values and the rest keep their old ones.
		return _error;
	}

}

/// <summary>
/// Fixed record of four 32-bit values with no versioned fields, so its layout is the same for every
/// accepted cut version.
/// </summary>
public class PowerInfo : tsf4g_csharp_interface 
,tsf4g_tdr_csharp.IPackable
,tsf4g_tdr_csharp.IUnpackable
{
	public PowerInfo ()
	{
	}
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// With CURRVERSION at 1, any cut version above 1 is clamped to 1. When FriendNewBaseInfo
	/// passes 658, this record still reads and writes all four fields.
	/// </summary>
	public static readonly uint CURRVERSION = 1;

	public int iPrice;
	public uint dwUpTime;
	public int iCD;
	public uint dwCombatPower;

	public TdrError.ErrorType construct() {
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
		return _error;
	}

	/// <summary>
	/// Same buffer checks as the other array entry points; buffer and usedSize are updated only
	/// when packing succeeds.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if (buffer == null || buffer.GetLength(0) == 0||  (size > buffer.GetLength(0))) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType _error = pack(ref destBuf, cutVer);
		if (_error == TdrError.ErrorType.TDR_NO_ERROR) {
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return _error;
	}

	/// <summary>
	/// Writes the four fields in declaration order and stops at the first failing write.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		_error = destBuf.writeInt32(iPrice);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = destBuf.writeUInt32(dwUpTime);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = destBuf.writeInt32(iCD);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = destBuf.writeUInt32(dwCombatPower);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
	
		return _error;
	}

	/// <summary>
	/// usedSize is reported even on failure, showing how far reading progressed.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if (buffer == null || buffer.GetLength(0) == 0||  (size > buffer.GetLength(0))) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType _error = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return _error;
	}

	/// <summary>
	/// Reads the four fields in the same order pack writes them. A failure partway leaves the
	/// earlier fields already overwritten.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

	
		_error = srcBuf.readInt32(ref iPrice);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = srcBuf.readUInt32(ref dwUpTime);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = srcBuf.readInt32(ref iCD);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = srcBuf.readUInt32(ref dwCombatPower);
		if(_error != 
TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		return _error;
	}

}

/// <summary>
/// Outer friend entry: an unsigned 64-bit id, then three nested records packed back to back, then a
/// title id that appears from cut version 611 onward.
/// </summary>
public class FriendNewBaseInfo : tsf4g_csharp_interface 
,tsf4g_tdr_csharp.IPackable
,tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// All three nested records are created up front because pack and unpack call them without null
	/// checks.
	/// </summary>
	public FriendNewBaseInfo ()
	{
		stRoleBaseInfo = new RoleBaseInfo();
		stMsdkFriendInfo = new MsdkFriendInfo();
		stPowerInfo = new PowerInfo();
	}
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Shares RoleBaseInfo's current version, so a 0 cut version passed down becomes 658 at both
	/// levels.
	/// </summary>
	public static readonly uint CURRVERSION = 658;
	public static readonly uint VERSION_iTitleId = 611;

	public ulong ullGID;
	public RoleBaseInfo stRoleBaseInfo;
	public MsdkFriendInfo stMsdkFriendInfo;
	public PowerInfo stPowerInfo;
	public int iTitleId;

	public TdrError.ErrorType construct() {
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
		return _error;
	}

	/// <summary>
	/// Validates the array, wraps it in a write buffer limited to size bytes, and updates buffer
	/// and usedSize only when packing succeeds.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if (buffer == null || buffer.GetLength(0) == 0||  (size > buffer.GetLength(0))) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType _error = pack(ref destBuf, cutVer);
		if (_error == TdrError.ErrorType.TDR_NO_ERROR) {
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return _error;
	}

	/// <summary>
	/// Composes the entry in a fixed order: the id, the role record, the friend-info record, the
	/// power record, then the title id.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		_error = destBuf.writeUInt64(ullGID);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		// The already-clamped cut version is passed down, and each nested record clamps it again
		// to its own range.
		_error = stRoleBaseInfo.pack(ref destBuf, cutVer);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = stMsdkFriendInfo.pack(ref destBuf, cutVer);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		// PowerInfo clamps the passed cut version down to 1 and always writes all four of its
		// fields.
		_error = stPowerInfo.pack(ref destBuf, cutVer);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		// Example: with cutVer 600, the role record includes its fields up to iLmGrade (595), but
		// iTitleId (611) is left out.
		if (VERSION_iTitleId <= cutVer) {
		_error = destBuf.writeInt32(iTitleId);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		
	
		return _error;
	}

	/// <summary>
	/// usedSize is set from the read buffer even on failure, showing how many bytes were consumed
	/// before the error.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if (buffer == null || buffer.GetLength(0) == 0||  (size > buffer.GetLength(0))) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType _error = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return _error;
	}

	/// <summary>
	/// Unpacks in the same order pack uses; a failure in a nested record stops here with that
	/// record's error.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if(BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

	
		_error = srcBuf.readUInt64(ref ullGID);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		// The nested records read from the shared buffer in sequence, so each one starts where the
		// previous one stopped.
		_error = stRoleBaseInfo.unpack(ref srcBuf, cutVer);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = stMsdkFriendInfo.unpack(ref srcBuf, cutVer);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		_error = stPowerInfo.unpack(ref srcBuf, cutVer);
		if(_error != TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		
		// When the cut version is below 611, the title id is absent from the bytes and is reset to
		// 0.
		if (VERSION_iTitleId <= cutVer) {
		_error = srcBuf.readInt32(ref iTitleId);
		if(_error != 
TdrError.ErrorType.TDR_NO_ERROR) {
			return _error;
		}
		}
		else {
		iTitleId = 0;
		}
		
		return _error;
	}

}
}
