/*
 * Defines client-side record types that each decode themselves from a binary buffer through the
 * tsf4g_tdr_csharp reader. Every type has two load overloads. The byte-array overload checks its
 * arguments, wraps them in a TdrReadBuf, calls the buffer overload and reports how many bytes were
 * consumed. The buffer overload clamps the requested version, then reads fields in declaration
 * order and stops at the first error. ResCheatPolicy and ResChlgLevelDesc embed fixed-size arrays
 * of ResCheatRule and ChlgLevel, and load each element through that element's buffer overload on
 * the same shared reader, so nested records are consumed in place.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	/// <summary>
	/// Holds four strings and an integer id; the buffer overload of load fills them from the wire
	/// in the order iId, szContent, szSound, szName, szTexname.
	/// </summary>
	public class StorySpeakCfg:tsf4g_csharp_interface
	{
		public StorySpeakCfg(){ }
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iId;
		/// <summary>
		/// Passed to readFKString as the size argument for szContent; the other LENGTH_ constants
		/// do the same for their strings, so changing one changes what the reader is asked to take
		/// for that field.
		/// </summary>
		public static readonly uint LENGTH_szContent = 1024;
		public string szContent;
		public static readonly uint LENGTH_szSound = 1024;
		public string szSound;
		public static readonly uint LENGTH_szName = 1024;
		public string szName;
		public static readonly uint LENGTH_szTexname = 1024;
		public string szTexname;

		/// <summary>
		/// Returns TDR_NO_ERROR without touching any field, so the string fields stay null until
		/// load assigns them.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		/// <summary>
		/// Entry point for a raw byte array: size bounds how much of buffer the reader is given,
		/// and usedSize receives how far the reader advanced.
		/// </summary>
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Rejects a null or empty array, or a size larger than the array, before any reader
			// exists; usedSize is left unchanged on this path.
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrError.ErrorType iRet;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			iRet = load(ref srcBuf, cutVer);
			// Assigned whether or not the inner load succeeded, so after an error it reports what
			// the reader had consumed up to the failing field.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		/// <summary>
		/// Reads from the reader's current position, so several records can be decoded back to back
		/// from one TdrReadBuf; nested records are loaded through this overload.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{

			// Runs at the start of every load, nested ones included, so the reader's endian
			// setting is in place before the first field is read.
			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0 or above CURRVERSION falls back to CURRVERSION; with CURRVERSION at 1,
			// requests of 0 and 5 both become 1, and a request of 1 stays 1.
			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			// Checked before any byte is read, so this error consumes nothing from the reader.
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reads run in a fixed sequence that must match the record's byte layout; swapping two
			// reads would shift every later field. A failed read returns at once, so fields read
			// before it keep their new values and the rest keep their old ones.
			iRet = srcBuf.readInt32(ref iId);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			int iStringSize = (int)LENGTH_szContent;
			iRet = srcBuf.readFKString(ref szContent, iStringSize);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			int iStringSize1 = (int)LENGTH_szSound;
			iRet = srcBuf.readFKString(ref szSound, iStringSize1);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			int iStringSize2 = (int)LENGTH_szName;
			iRet = srcBuf.readFKString(ref szName, iStringSize2);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			int iStringSize3 = (int)LENGTH_szTexname;
			iRet = srcBuf.readFKString(ref szTexname, iStringSize3);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			// Reaching here means every read returned TDR_NO_ERROR, so iRet still holds that
			// value.
			return iRet;
		}
	}// end class StorySpeakCfg

	/// <summary>
	/// Holds a mail type id, then a title and a body whose reads are sized by their LENGTH_
	/// constants, 128 and 1024. The wire order is iMailType, szMailTitle, szMailContent.
	/// </summary>
	public class MailContentCfg:tsf4g_csharp_interface
	{
		public MailContentCfg(){ }
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iMailType;
		public static readonly uint LENGTH_szMailTitle = 128;
		public string szMailTitle;
		public static readonly uint LENGTH_szMailContent = 1024;
		public string szMailContent;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		/// <summary>
		/// Makes the same argument checks as every record here before delegating; usedSize is
		/// written only once those checks pass.
		/// </summary>
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrError.ErrorType iRet;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{

			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// Same clamp as the other records: 0 or any value above 1 becomes 1 before the
			// BASEVERSION check.
			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt32(ref iMailType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			// The title is read with size 128, not 1024, so the body's bytes start where that
			// shorter title field ends.
			int iStringSize = (int)LENGTH_szMailTitle;
			iRet = srcBuf.readFKString(ref szMailTitle, iStringSize);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			int iStringSize1 = (int)LENGTH_szMailContent;
			iRet = srcBuf.readFKString(ref szMailContent, iStringSize1);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;
		}
	}// end class MailContentCfg

	/// <summary>
	/// Holds two integers, iCondition then iAction, read as two 32-bit values; ResCheatPolicy
	/// embeds six of these.
	/// </summary>
	public class ResCheatRule:tsf4g_csharp_interface
	{
		public ResCheatRule(){ }
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iCondition;
		public int iAction;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrError.ErrorType iRet;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		/// <summary>
		/// When called from ResCheatPolicy, cutVer has already been clamped there, and the clamp
		/// here leaves such a value unchanged.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{

			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// iCondition must come before iAction on the wire, because both are plain 32-bit reads
			// with nothing to tell them apart.
			iRet = srcBuf.readInt32(ref iCondition);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iAction);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;
		}
	}// end class ResCheatRule

	/// <summary>
	/// Holds a policy header followed by exactly six embedded ResCheatRule records; the header
	/// fields are id, type, a description read with size 64, and iRuleCnt.
	/// </summary>
	public class ResCheatPolicy:tsf4g_csharp_interface
	{
		/// <summary>
		/// Creates the array and every element up front, because load calls a method on each
		/// element and a null entry would throw a NullReferenceException.
		/// </summary>
		public ResCheatPolicy()
		{
			uint t;
			astRules = new ResCheatRule[6];
			for (t = 0; t < 6; ++t)
				astRules[t] = new ResCheatRule();
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iPolicyId;
		public int iPolicyType;
		public static readonly uint LENGTH_szPolicyDesc = 64;
		public string szPolicyDesc;
		/// <summary>
		/// Read from the wire but not used by load to limit the rule loop; all six rule records are
		/// consumed whatever its value.
		/// </summary>
		public int iRuleCnt;
		public ResCheatRule[] astRules;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrError.ErrorType iRet;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{

			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			uint i;
			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt32(ref iPolicyId);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iPolicyType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			int iStringSize = (int)LENGTH_szPolicyDesc;
			iRet = srcBuf.readFKString(ref szPolicyDesc, iStringSize);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iRuleCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			// Rebuilds the array when a caller has replaced it with a shorter one, so the six-step
			// loop below stays in bounds; a longer array keeps its extra elements untouched.
			if (astRules.Length < 6) {
				astRules = new ResCheatRule[6];
				for (i = 0; i < 6; ++i)
					astRules[i] = new ResCheatRule();
			}
			// Loads rules 0 to 5 from the same reader in index order, so rule 0's bytes follow
			// iRuleCnt directly. For example, iRuleCnt 2 still reads six rules, that is twelve
			// 32-bit integers. Each rule receives the cutVer clamped above.
			for (i = 0; i < 6; ++i) {
				iRet = astRules[i].load(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet;
			}

			return iRet;
		}
	}// end class ResCheatPolicy

	/// <summary>
	/// Holds identity data: two strings read with size 64, separated by an unsigned 64-bit number,
	/// in the order szOpenID, ullQQ, szWeixin.
	/// </summary>
	public class WhiteListConfig:tsf4g_csharp_interface
	{
		public WhiteListConfig(){ }
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint LENGTH_szOpenID = 64;
		public string szOpenID;
		public ulong ullQQ;
		public static readonly uint LENGTH_szWeixin = 64;
		public string szWeixin;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrError.ErrorType iRet;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{

			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			int iStringSize = (int)LENGTH_szOpenID;
			iRet = srcBuf.readFKString(ref szOpenID, iStringSize);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			// This is the file's only 64-bit read; it starts right after the bytes readFKString
			// took for szOpenID, and szWeixin starts after its eight bytes.
			iRet = srcBuf.readUInt64(ref ullQQ);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			int iStringSize1 = (int)LENGTH_szWeixin;
			iRet = srcBuf.readFKString(ref szWeixin, iStringSize1);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;
		}
	}// end class WhiteListConfig

	/// <summary>
	/// Holds three integers read in the order iBuyPowerCount, iDiamondRequired, iPowerAdd, with no
	/// strings or nested records.
	/// </summary>
	public class ResBuyPowerCfg:tsf4g_csharp_interface
	{
		public ResBuyPowerCfg(){ }
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iBuyPowerCount;
		public int iDiamondRequired;
		public int iPowerAdd;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrError.ErrorType iRet;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{

			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The three reads must stay in declaration order; a failure in any of them returns
			// that reader error unchanged.
			iRet = srcBuf.readInt32(ref iBuyPowerCount);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iDiamondRequired);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iPowerAdd);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;
		}
	}// end class ResBuyPowerCfg

	/// <summary>
	/// Holds three integers in the order iBuyGoldCount, iDiamondRequired, iBaseGold. Its layout
	/// matches ResBuyPowerCfg but it is a separate type, so either can change without affecting the
	/// other.
	/// </summary>
	public class ResBuyGoldCfg:tsf4g_csharp_interface
	{
		public ResBuyGoldCfg(){ }
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iBuyGoldCount;
		public int iDiamondRequired;
		public int iBaseGold;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrError.ErrorType iRet;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{

			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// A read error here stops the load before iDiamondRequired and iBaseGold, which then
			// keep their previous values.
			iRet = srcBuf.readInt32(ref iBuyGoldCount);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iDiamondRequired);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iBaseGold);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;
		}
	}// end class ResBuyGoldCfg

	/// <summary>
	/// Holds two integers, iCritLevel then iChance, read as consecutive 32-bit values.
	/// </summary>
	public class ResBuyGoldCritCfg:tsf4g_csharp_interface
	{
		public ResBuyGoldCritCfg(){ }
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iCritLevel;
		public int iChance;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrError.ErrorType iRet;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{

			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The reader must hold both integers after its current position; if it fails on the
			// second read, iCritLevel is already updated.
			iRet = srcBuf.readInt32(ref iCritLevel);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iChance);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;
		}
	}// end class ResBuyGoldCritCfg

	/// <summary>
	/// Holds eight integers with one string in third position: iLevelID, iNo, szDesc, then iType,
	/// iParam1, iParam2, iScore, iExp and iGold.
	/// </summary>
	public class ResChlgTaskDesc:tsf4g_csharp_interface
	{
		public ResChlgTaskDesc(){ }
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iLevelID;
		public int iNo;
		public static readonly uint LENGTH_szDesc = 200;
		public string szDesc;
		public int iType;
		public int iParam1;
		public int iParam2;
		public int iScore;
		public int iExp;
		public int iGold;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrError.ErrorType iRet;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{

			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt32(ref iLevelID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iNo);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			// szDesc is read with size 200, and the six integers after it start where that string
			// field ends, so changing LENGTH_szDesc moves all six.
			int iStringSize = (int)LENGTH_szDesc;
			iRet = srcBuf.readFKString(ref szDesc, iStringSize);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iParam1);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iParam2);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iScore);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iExp);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iGold);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;
		}
	}// end class ResChlgTaskDesc

	/// <summary>
	/// Holds three integers, iLevelId, iChance and iSpecial; ResChlgLevelDesc embeds seven of
	/// these.
	/// </summary>
	public class ChlgLevel:tsf4g_csharp_interface
	{
		public ChlgLevel(){ }
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iLevelId;
		public int iChance;
		public int iSpecial;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrError.ErrorType iRet;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		/// <summary>
		/// When called from ResChlgLevelDesc, this runs on the parent's reader, so each level's
		/// three integers follow the previous level's directly.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{

			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt32(ref iLevelId);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iChance);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iSpecial);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;
		}
	}// end class ChlgLevel

	/// <summary>
	/// Holds a header, seven embedded ChlgLevel records, then two trailing integers; the wire order
	/// is iNo, szDesc, iCnt, the seven levels, iGold, iLevelBaseGrade.
	/// </summary>
	public class ResChlgLevelDesc:tsf4g_csharp_interface
	{
		/// <summary>
		/// Fills all seven slots so load can call a method on each element without meeting a null
		/// entry.
		/// </summary>
		public ResChlgLevelDesc()
		{
			uint t;
			astLevelList = new ChlgLevel[7];
			for (t = 0; t < 7; ++t)
				astLevelList[t] = new ChlgLevel();
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iNo;
		public static readonly uint LENGTH_szDesc = 200;
		public string szDesc;
		/// <summary>
		/// Read before the level array but not used to bound it; seven levels are always read
		/// whatever iCnt holds.
		/// </summary>
		public int iCnt;
		public ChlgLevel[] astLevelList;
		public int iGold;
		public int iLevelBaseGrade;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrError.ErrorType iRet;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{

			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			uint i;
			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt32(ref iNo);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			int iStringSize = (int)LENGTH_szDesc;
			iRet = srcBuf.readFKString(ref szDesc, iStringSize);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iCnt);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			// Replaces a shorter array with seven fresh elements so the fixed loop below stays in
			// bounds; a longer array is kept as it is.
			if (astLevelList.Length < 7) {
				astLevelList = new ChlgLevel[7];
				for (i = 0; i < 7; ++i)
					astLevelList[i] = new ChlgLevel();
			}
			// Reads levels 0 to 6 in order from the shared reader, with the parent's clamped
			// cutVer passed through. A failure in any level stops the load before iGold is read.
			for (i = 0; i < 7; ++i) {
				iRet = astLevelList[i].load(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					return iRet;
			}
			// iGold and iLevelBaseGrade come after all seven levels, that is after twenty-one
			// 32-bit integers, so they can only be reached once every level has loaded.
			iRet = srcBuf.readInt32(ref iGold);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iLevelBaseGrade);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;
		}
	}// end class ResChlgLevelDesc

	/// <summary>
	/// Holds four integers read in the order iRMB, iBaseNum, iType, iSort, with no strings or
	/// nested records.
	/// </summary>
	public class ResIOSDiamondCfg:tsf4g_csharp_interface
	{
		public ResIOSDiamondCfg(){ }
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iRMB;
		public int iBaseNum;
		public int iType;
		public int iSort;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrError.ErrorType iRet;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{

			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// All four reads are 32-bit, so a successful load advances the reader by four such
			// values in this order.
			iRet = srcBuf.readInt32(ref iRMB);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iBaseNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iSort);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;
		}
	}// end class ResIOSDiamondCfg

	/// <summary>
	/// Has the same four-integer layout as ResIOSDiamondCfg but is a separate type, so changing one
	/// layout leaves the other unchanged.
	/// </summary>
	public class ResAndroidDiamondCfg:tsf4g_csharp_interface
	{
		public ResAndroidDiamondCfg(){ }
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iRMB;
		public int iBaseNum;
		public int iType;
		public int iSort;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

			TdrError.ErrorType iRet;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			iRet = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{

			srcBuf.disableEndian();

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer) {
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reads run in declaration order and stop at the first failure; for example, an error
			// on iType leaves iRMB and iBaseNum updated and iType and iSort unchanged.
			iRet = srcBuf.readInt32(ref iRMB);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iBaseNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;
			iRet = srcBuf.readInt32(ref iSort);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				return iRet;

			return iRet;
		}
	}// end class ResAndroidDiamondCfg
}
