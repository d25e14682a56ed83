/*
 * Deserializes weapon resource records from a byte stream: each class holds one record's fields
 * and fills them from a TdrReadBuf in declaration order. Every class has two load overloads. The
 * byte-array overload checks the buffer, wraps it, delegates to the TdrReadBuf overload and
 * reports how many bytes were consumed. The TdrReadBuf overload clamps the requested version and
 * reads field by field, returning the first error it meets. Composite records pass the same buffer
 * and the clamped version to their nested members' load, so one read cursor advances through the
 * whole nested layout; their constructors allocate those members up front because load fills them
 * in place.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct{
/// <summary>
/// Record whose wire layout is an int id, two floats, six floats, six BuffModification entries and
/// then three BuffModification entries, read back to back with no length prefixes.
/// </summary>
public class ResPVEWeaponAttr : tsf4g_csharp_interface{
	/// <summary>
	/// Both versions are 1, so after clamping in load every accepted cutVer is 1; raising
	/// CURRVERSION alone would let callers ask for newer layouts than the read code handles.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public int iWeaponResId;
	public float fPVEWeaponBaseDamageFactor;
	public float fPVEBossDamageFactor;
	/// <summary>
	/// Holds exactly six values; the read loop in load hardcodes the same count, so the allocation
	/// and the loop bound must change together or reading overruns the array or leaves entries
	/// unread.
	/// </summary>
	public float[] PVEPartFactor;
	public BuffModification[] astPVEUnitTypeFactor;
	public BuffModification[] astWeaponAttrFactor;
		
	/// <summary>
	/// Allocates every array slot because load calls load on each BuffModification element and
	/// reads floats by ref into the array; a null element or array would throw instead of returning
	/// an error code.
	/// </summary>
	public ResPVEWeaponAttr(){
		PVEPartFactor = new float[(int)6];
		astPVEUnitTypeFactor = new BuffModification[(int)6];
		for (int i = 0; i < 6 ; i++) 
		{
			astPVEUnitTypeFactor[i] = new BuffModification();
			}
		astWeaponAttrFactor = new BuffModification[(int)3];
		for (int i = 0; i < 3 ; i++) 
		{
			astWeaponAttrFactor[i] = new BuffModification();
			}
		}
	/// <summary>
	/// Performs no work and always reports success; field values come only from the constructor's
	/// allocations and from load.
	/// </summary>
	public TdrError.ErrorType construct() {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Entry point for a raw byte array: size is how many leading bytes of buffer may be read, and
	/// usedSize receives how far the reader advanced.
	/// </summary>
	public TdrError.ErrorType load(ref byte[] buffer, int size,ref int usedSize,uint cutVer) {
		// Rejects a null or zero-length array and a size larger than the array, e.g. a 100-byte
		// array with size 120; a size smaller than the array is accepted so a caller can parse a
		// prefix.
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) { 
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
		// Runs even when iRet is an error, so on failure usedSize tells the caller how many bytes
		// were consumed before reading stopped.
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Reads from the caller's buffer cursor, so after a successful return the cursor sits just
	/// past this record, ready for whatever follows in the stream.
	/// </summary>
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf,uint cutVer){
		// Called on the shared buffer at the start of every load, including each nested load, so
		// every record in the chain sets the same mode before it reads.
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0 means use the current version, and anything newer is lowered to it: 0
		// becomes 1, 5 becomes 1, and 1 stays 1.
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		// Rejects a requested version below the oldest layout this class can parse.
		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
			
	// Every read below returns on the first failure, so fields read before the error keep their
	// new values while later ones keep whatever they held before; a failed load can leave a mix of
	// old and new data.
	iRet = srcBuf.readInt32(ref iWeaponResId);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fPVEWeaponBaseDamageFactor);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fPVEBossDamageFactor);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
					
	// Fills PVEPartFactor[0] to [5] directly through ref, one float per element, in index order.
	for(int iscounter0 = 0;iscounter0 < 6; ++iscounter0)
	{
		iRet = srcBuf.readFloat(ref  PVEPartFactor[iscounter0]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	} 
	// Each element parses its own fields from the same cursor with the clamped cutVer, so the six
	// entries must lie back to back in the stream.
	for(int iscounter0 = 0;iscounter0 < 6; ++iscounter0)
	{
		iRet = astPVEUnitTypeFactor[iscounter0].load(ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
	}
	// The three attribute entries follow straight after the six unit-type entries; swapping these
	// two loops would change the byte layout and misread both groups.
	for(int iscounter0 = 0;iscounter0 < 3; ++iscounter0)
	{
		iRet = astWeaponAttrFactor[iscounter0].load(ref srcBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
	}
	// Reaching here means every field was read, so iRet holds the no-error value from the last
	// nested load.
	return iRet;
	}				
}

/// <summary>
/// Record of one int followed by two fixed-length strings; it has no nested members, so the
/// constructor leaves both strings null until load assigns them.
/// </summary>
public class WeaponFlyEffect : tsf4g_csharp_interface{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public int iDetlaShow;
	/// <summary>
	/// The read code passes the literal 128 rather than this constant; if the stored length
	/// changes, both places must be updated together or the reader drifts out of step with the
	/// stream.
	/// </summary>
	public static readonly uint LENGTH_szBulletFlyTemplatePath1 = 128;
	public string szBulletFlyTemplatePath1;
	public static readonly uint LENGTH_szBulletFlyTemplatePath2 = 128;
	public string szBulletFlyTemplatePath2;
		
	public WeaponFlyEffect(){
		}
	public TdrError.ErrorType construct() {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Same contract as the other byte-array overloads: validate, wrap the first size bytes, parse,
	/// then report consumed bytes whether or not parsing succeeded.
	/// </summary>
	public TdrError.ErrorType load(ref byte[] buffer, int size,ref int usedSize,uint cutVer) {
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) { 
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Also called from ResWeaponEffect.load with that record's cursor and already-clamped version;
	/// clamping again here leaves a value of 1 unchanged.
	/// </summary>
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf,uint cutVer){
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
			
	// The int comes first in the layout, before either string.
	iRet = srcBuf.readInt32(ref iDetlaShow);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	// readFKString is given a fixed length of 128 for this field, and the second path below uses
	// the same length, so the two strings take equal, fixed spans of the stream.
	int b11 = (int)128;
	iRet = srcBuf.readFKString(ref szBulletFlyTemplatePath1,b11);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
	return iRet;
	}
		
	int b12 = (int)128;
	iRet = srcBuf.readFKString(ref szBulletFlyTemplatePath2,b12);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
	return iRet;
	}
		
	return iRet;
	}				
}

/// <summary>
/// Record holding path strings around one nested WeaponFlyEffect; on the wire that nested record's
/// int and two strings sit between szShotEmitTemplatePath and szBulletTemplatePath.
/// </summary>
public class ResWeaponEffect : tsf4g_csharp_interface{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public static readonly uint LENGTH_szShotEmitTemplatePath = 128;
	public string szShotEmitTemplatePath;
	/// <summary>
	/// Created in the constructor because load calls its load method directly rather than assigning
	/// a new instance.
	/// </summary>
	public WeaponFlyEffect stBulletFlyTemplatePath;
	public static readonly uint LENGTH_szBulletTemplatePath = 128;
	public string szBulletTemplatePath;
	public static readonly uint LENGTH_szAmmoTemplatePath = 128;
	public string szAmmoTemplatePath;
	public static readonly uint LENGTH_szLaserTemplatePath = 128;
	public string szLaserTemplatePath;
	public static readonly uint LENGTH_szLaserFlashTemplatePath = 128;
	public string szLaserFlashTemplatePath;
	public static readonly uint LENGTH_szSniperScopePath = 128;
	public string szSniperScopePath;
		
	public ResWeaponEffect(){
		stBulletFlyTemplatePath = new WeaponFlyEffect();
		}
	public TdrError.ErrorType construct() {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Wraps a raw array for a standalone parse of this record; usedSize then also counts the bytes
	/// the nested WeaponFlyEffect consumed.
	/// </summary>
	public TdrError.ErrorType load(ref byte[] buffer, int size,ref int usedSize,uint cutVer) {
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) { 
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Reads one string, the nested record, then five more strings, each with the fixed length 128,
	/// returning at the first failure.
	/// </summary>
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf,uint cutVer){
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
			
	// The local names b13, b11, b12, b4, b10 and b5 only hold the length 128 for each read; their
	// numbering has no effect on the order of the reads.
	int b13 = (int)128;
	iRet = srcBuf.readFKString(ref szShotEmitTemplatePath,b13);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
	return iRet;
	}
		
	// The nested record reads through the same cursor, so the next string read starts right after
	// its last string.
	iRet = stBulletFlyTemplatePath.load(ref srcBuf,cutVer);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
		
	int b11 = (int)128;
	iRet = srcBuf.readFKString(ref szBulletTemplatePath,b11);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
	return iRet;
	}
		
	int b12 = (int)128;
	iRet = srcBuf.readFKString(ref szAmmoTemplatePath,b12);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
	return iRet;
	}
		
	// The laser, laser-flash and sniper-scope paths follow in that order; reordering these reads
	// changes which stream bytes land in which field.
	int b4 = (int)128;
	iRet = srcBuf.readFKString(ref szLaserTemplatePath,b4);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
	return iRet;
	}
		
	int b10 = (int)128;
	iRet = srcBuf.readFKString(ref szLaserFlashTemplatePath,b10);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
	return iRet;
	}
		
	int b5 = (int)128;
	iRet = srcBuf.readFKString(ref szSniperScopePath,b5);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
	return iRet;
	}
		
	// On success every string field has been assigned by readFKString and the nested record is
	// fully read.
	return iRet;
	}				
}

/// <summary>
/// Flat record of scalar weapon attributes read in declaration order: mostly floats, with int reads
/// for iWeaponBulletNumPerShot and iWeaponClip and one 16-bit read for nWeaponShotRateValueType.
/// </summary>
public class ResWeaponBaseAttr : tsf4g_csharp_interface{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public int iWeaponBulletNumPerShot;
	public float fWeaponHurt;
	public float fWeaponHurtGrow;
	public float fWidgetHurtGrow;
	public float fWeaponCrit;
	public float fWeaponCritGrow;
	public float fWeaponReloadTime;
	public float fWeaponReloadTimeGrow;
	public float fWeaponPrecise;
	public float fWeaponPreciseGrow;
	public int iWeaponClip;
	public float fWeaponClipGrow;
	public float fWeaponShotRate;
	public float fWeaponShotRateGrow;
	public float fWeaponShotRateAddtion;
	/// <summary>
	/// Read with readInt16, so it takes a different width in the stream than its float neighbours;
	/// changing its type here without changing the reader would shift every later field.
	/// </summary>
	public short nWeaponShotRateValueType;
	public float fWeaponMaxShotRate;
	public float fWeaponFireRange;
	public float fWeaponFireRangeGrow;
	public float fWeaponPVPFireRange;
	public float fWeaponPVPFireRangeGrow;
	public float fWeaponPenetrate;
	public float fWeaponPenetrateGrow;
	public float fWeaponKickBack;
	public float fWeaponKickBackGrow;
	public float fWeaponAttackArmor;
	public float fWeaponAttenuate;
	public float fWeaponAttenuateGrow;
	public float fWeaponMaxHurtRange;
	public float fWeaponMinHurtRange;
		
	public ResWeaponBaseAttr(){
		}
	public TdrError.ErrorType construct() {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Same validation and delegation as the other byte-array overloads; no nested members, so
	/// usedSize covers only this record's scalars.
	/// </summary>
	public TdrError.ErrorType load(ref byte[] buffer, int size,ref int usedSize,uint cutVer) {
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) { 
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Holds no nested objects, so the clamped cutVer is only checked here and never passed on.
	/// </summary>
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf,uint cutVer){
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
			
	// The first field is an int, read before any float.
	iRet = srcBuf.readInt32(ref iWeaponBulletNumPerShot);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponHurt);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponHurtGrow);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWidgetHurtGrow);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponCrit);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponCritGrow);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponReloadTime);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponReloadTimeGrow);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponPrecise);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponPreciseGrow);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	// iWeaponClip breaks the run of floats with a 32-bit int read; its following growth value is
	// read as a float.
	iRet = srcBuf.readInt32(ref iWeaponClip);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponClipGrow);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponShotRate);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponShotRateGrow);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponShotRateAddtion);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	// The only 16-bit read in these records; the reads after it continue from wherever it leaves
	// the cursor.
	iRet = srcBuf.readInt16(ref nWeaponShotRateValueType);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponMaxShotRate);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponFireRange);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponFireRangeGrow);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponPVPFireRange);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponPVPFireRangeGrow);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponPenetrate);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponPenetrateGrow);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponKickBack);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponKickBackGrow);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponAttackArmor);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponAttenuate);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponAttenuateGrow);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWeaponMaxHurtRange);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	// Last field of the layout; any added field must go after it both here and in the producer of
	// the stream, or older data would misalign.
	iRet = srcBuf.readFloat(ref fWeaponMinHurtRange);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	return iRet;
	}				
}

/// <summary>
/// Twelve floats read in declaration order as six pairs, each plain name followed by its y-suffixed
/// partner.
/// </summary>
public class WeaponHurt : tsf4g_csharp_interface{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public float fHeadhurt;
	public float fHeadhurty;
	public float fChesthurt;
	public float fChesthurty;
	public float fChrunkhurt;
	public float fChrunkhurty;
	public float fLimbshurt;
	public float fLimbshurty;
	public float fWidgethurt;
	public float fWidgethurty;
	public float fHardhurt;
	public float fHardhurty;
		
	public WeaponHurt(){
		}
	public TdrError.ErrorType construct() {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Standalone parse path: the array must be non-null and non-empty, and size must not exceed
	/// its length.
	/// </summary>
	public TdrError.ErrorType load(ref byte[] buffer, int size,ref int usedSize,uint cutVer) {
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) { 
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Reads the six float pairs in the order head, chest, chrunk, limbs, widget, hard; a failure
	/// midway leaves the earlier pairs updated and the later ones untouched.
	/// </summary>
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf,uint cutVer){
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
			
	iRet = srcBuf.readFloat(ref fHeadhurt);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fHeadhurty);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fChesthurt);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fChesthurty);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fChrunkhurt);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fChrunkhurty);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fLimbshurt);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fLimbshurty);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWidgethurt);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWidgethurty);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fHardhurt);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fHardhurty);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	return iRet;
	}				
}

/// <summary>
/// Nine floats in three groups of start, end and attenuate factor, for the C, M and F prefixes in
/// that order; ResCSDamageFactor reads this record first in its own layout.
/// </summary>
public class RangeNewHurtFactor : tsf4g_csharp_interface{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public float fCRangeStart;
	public float fCRangeEnd;
	public float fCRangeAttenuateFactor;
	public float fMRangeStart;
	public float fMRangeEnd;
	public float fMRangeAttenuateFactor;
	public float fFRangeStart;
	public float fFRangeEnd;
	public float fFRangeAttenuateFactor;
		
	public RangeNewHurtFactor(){
		}
	public TdrError.ErrorType construct() {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Validates and wraps a raw array for a standalone parse; when nested, ResCSDamageFactor calls
	/// the TdrReadBuf overload directly and this one is not involved.
	/// </summary>
	public TdrError.ErrorType load(ref byte[] buffer, int size,ref int usedSize,uint cutVer) {
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) { 
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Reads all nine floats back to back with no separators, returning at the first read error.
	/// </summary>
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf,uint cutVer){
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
			
	// The C group is read first, then M, then F.
	iRet = srcBuf.readFloat(ref fCRangeStart);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fCRangeEnd);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fCRangeAttenuateFactor);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fMRangeStart);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fMRangeEnd);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fMRangeAttenuateFactor);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fFRangeStart);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fFRangeEnd);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fFRangeAttenuateFactor);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	return iRet;
	}				
}

/// <summary>
/// Record that starts with a nested RangeNewHurtFactor and then reads fifteen floats: one attenuate
/// factor, max and min hurt range, and six scale and crit-scale pairs.
/// </summary>
public class ResCSDamageFactor : tsf4g_csharp_interface{
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Allocated in the constructor so load can fill it in place; its nine floats come first in
	/// this record's stream.
	/// </summary>
	public RangeNewHurtFactor stRangeNewHurtFactor;
	public float fRangeAttenuateFactor;
	public float fMaxHurtRange;
	public float fMinHurtRange;
	public float fHeadScale;
	public float fHeadScaleCrit;
	public float fChesScale;
	public float fChestScaleCrit;
	public float fChrunkScale;
	public float fChrunkScaleCrit;
	public float fLimbScale;
	public float fLimbScaleCrit;
	public float fWidgetScale;
	public float fWidgetScaleCrit;
	public float fHardScale;
	public float fHardScaleCrit;
		
	public ResCSDamageFactor(){
		stRangeNewHurtFactor = new RangeNewHurtFactor();
		}
	public TdrError.ErrorType construct() {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Validates and wraps a raw array for a standalone parse; usedSize includes the nested
	/// RangeNewHurtFactor's bytes.
	/// </summary>
	public TdrError.ErrorType load(ref byte[] buffer, int size,ref int usedSize,uint cutVer) {
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) { 
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Passes the clamped cutVer on to the nested record, then reads the flat floats.
	/// </summary>
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf,uint cutVer){
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
			
	// If the nested read fails, none of this record's own floats have been read yet, so they keep
	// their earlier values.
	iRet = stRangeNewHurtFactor.load(ref srcBuf,cutVer);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
		
	iRet = srcBuf.readFloat(ref fRangeAttenuateFactor);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fMaxHurtRange);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fMinHurtRange);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	// The scale pairs follow the body-part order also used in WeaponHurt: head, chest, chrunk,
	// limb, widget and hard, each scale read before its crit value.
	iRet = srcBuf.readFloat(ref fHeadScale);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fHeadScaleCrit);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fChesScale);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fChestScaleCrit);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fChrunkScale);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fChrunkScaleCrit);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fLimbScale);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fLimbScaleCrit);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWidgetScale);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fWidgetScaleCrit);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fHardScale);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	iRet = srcBuf.readFloat(ref fHardScaleCrit);
	if (TdrError.ErrorType.TDR_NO_ERROR != iRet )
	{
	return iRet;
	}
				
	// Success means the nested record and all fifteen floats were read in sequence.
	return iRet;
	}				
}


}
