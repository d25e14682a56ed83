/*
 * Holds the type-specific extra data of a payment as a selector-driven union. The caller passes a
 * selector, and only the matching member is constructed, packed or unpacked. select maps selectors
 * to object members and creates them on first use. Selectors with no object member fall through to
 * 32-bit integer arms or to a length-prefixed, NUL-terminated signature string. A selector that
 * matches no arm writes or reads nothing and returns no error.
 */
using System;using System.Collections.Generic;
using tsf4g_tdr_csharp;
namespace protocol{
public class PayTransExtraParam
{
	public BuyItemParam stBuyItem;
	public StrengthenRoleParam stStrengthenRole;
	public StrengthenEquipmentParam stStrengthenEquipment;
	public StrengthenLansquenetParam stStrengthenLansquenet;
	public LansquenetUpGradeParam stLansquenetUpGrade;
	public int iLottery;
	public PaySelfData stPayData;
	public int iDailyShopUpdate;
	public int iLevelId;
	public int iSigingedDay;
	public int iDeleteReason;
	public ChestOnParam stFActivityChest;
	public PayZoneChatBD stPayZoneChatBD;
	public DrawWeaponPay stDrawWeaponPay;
	public MttSignupData stMttSignupData;
	public CreateGuildPayParam stCreateGuild;
	public EquipSchemePayParam stEquipScheme;
	public int iTarget;
	public PayBetSolo stPayBetSolo;
	/// <summary>
	/// Used only for selector 28. Its length is capped at 128 bytes, the terminating zero included.
	/// </summary>
	public byte[] szPayLottoSignature;
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// A cutVer of 0 or above 508 is clamped to 508 and then passed on unchanged to the chosen
	/// member.
	/// </summary>
	public static readonly uint CURRVERSION = 508;
	public static readonly uint LENGTH_szPayLottoSignature = 128;
	/// <summary>
	/// Returns the object member for the selector, creating it if null, so that construct, pack and
	/// unpack can call the member's own methods. Selectors 1, 2, 3, 4, 5, 8, 16, 18, 19, 22, 23, 24
	/// and 27 have members.
	/// </summary>
	public tsf4g_csharp_interface select(long selector)
	{
		long s = selector;
		// Selectors 16 to 27 are offset by 16; for example, 27 gives case 11 and returns
		// stPayBetSolo. 17, 20, 21, 25 and 26 match no case and fall through.
		if(s >= 16 && s <= 27)
		{
			switch((int)(s - 16))
			{
			case 0:
			{ 
				if (null == this.stFActivityChest) {
					this.stFActivityChest = new ChestOnParam();
				}
				return this.stFActivityChest;
			}           
			case 2:
			{ 
				if (null == this.stPayZoneChatBD) {
					this.stPayZoneChatBD = new PayZoneChatBD();
				}
				return this.stPayZoneChatBD;
			}           
			case 3:
			{ 
				if (null == this.stDrawWeaponPay) {
					this.stDrawWeaponPay = new DrawWeaponPay();
				}
				return this.stDrawWeaponPay;
			}           
			case 6:
			{ 
				if (null == this.stMttSignupData) {
					this.stMttSignupData = new MttSignupData();
				}
				return this.stMttSignupData;
			}           
			case 7:
			{ 
				if (null == this.stCreateGuild) {
					this.stCreateGuild = new CreateGuildPayParam();
				}
				return this.stCreateGuild;
			}           
			case 8:
			{ 
				if (null == this.stEquipScheme) {
					this.stEquipScheme = new EquipSchemePayParam();
				}
				return this.stEquipScheme;
			}           
			case 11:
			{ 
				if (null == this.stPayBetSolo) {
					this.stPayBetSolo = new PayBetSolo();
				}
				return this.stPayBetSolo;
			}           
			}
		}
		// Selectors 1 to 8 are offset by 1; for example, 8 gives case 7 and returns stPayData. 6
		// and 7 match no case.
		if(s >= 1 && s <= 8)
		{
			switch((int)(s - 1))
			{
			case 0:
			{ 
				if (null == this.stBuyItem) {
					this.stBuyItem = new BuyItemParam();
				}
				return this.stBuyItem;
			}           
			case 1:
			{ 
				if (null == this.stStrengthenRole) {
					this.stStrengthenRole = new StrengthenRoleParam();
				}
				return this.stStrengthenRole;
			}           
			case 2:
			{ 
				if (null == this.stStrengthenEquipment) {
					this.stStrengthenEquipment = new StrengthenEquipmentParam();
				}
				return this.stStrengthenEquipment;
			}           
			case 3:
			{ 
				if (null == this.stStrengthenLansquenet) {
					this.stStrengthenLansquenet = new StrengthenLansquenetParam();
				}
				return this.stStrengthenLansquenet;
			}           
			case 4:
			{ 
				if (null == this.stLansquenetUpGrade) {
					this.stLansquenetUpGrade = new LansquenetUpGradeParam();
				}
				return this.stLansquenetUpGrade;
			}           
			case 7:
			{ 
				if (null == this.stPayData) {
					this.stPayData = new PaySelfData();
				}
				return this.stPayData;
			}           
			}
		}
		// Any other selector, negative or large ones included, has no object member here.
		return null;
	}
	/// <summary>
	/// An object selector runs the member's own construct. The integer selectors 6, 11, 13, 14 and
	/// 15 and selector 25 reset their field to 0. Selector 28 allocates the 128-byte signature
	/// buffer. Any other selector changes nothing.
	/// </summary>
	public TdrError.ErrorType construct( long selector)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface o = this.select(selector);
		if (o != null) {
			return o.construct();
		}
		else if(selector == 6) {
			iLottery = 0;
		}
		else if(selector == 11) {
			iDailyShopUpdate = 0;
		}
		else if(selector == 13) {
			iLevelId = 0;
		}
		else if(selector == 14) {
			iSigingedDay = 0;
		}
		else if(selector == 15) {
			iDeleteReason = 0;
		}
		else if(selector == 25) {
			iTarget = 0;
		}
		else if(selector == 28 && this.szPayLottoSignature == null) {
			szPayLottoSignature = new byte[128];
		}
		return iRet;
	}
	/// <summary>
	/// Requires a non-empty buffer and a size that fits in it. buffer and usedSize are updated only
	/// on success.
	/// </summary>
	public TdrError.ErrorType pack( long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.pack(selector, ref destBuf, cutVer);
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack( long selector, ref TdrWriteBuf destBuf, uint cutVer)
	{
give_cutVer_default_value:
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
check_version_cut:
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// For an object selector the member writes itself. Its result is returned directly and
		// none of the scalar arms run.
		tsf4g_csharp_interface o = this.select(selector);
		if (o != null)
		{
			return o.pack( ref destBuf, cutVer);
		}
		else if (selector == 6) {
			iRet = destBuf.writeInt32((System.Int32)this.iLottery);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else if (selector == 11) {
			iRet = destBuf.writeInt32((System.Int32)this.iDailyShopUpdate);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else if (selector == 13) {
			iRet = destBuf.writeInt32((System.Int32)this.iLevelId);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else if (selector == 14) {
			iRet = destBuf.writeInt32((System.Int32)this.iSigingedDay);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else if (selector == 15) {
			iRet = destBuf.writeInt32((System.Int32)this.iDeleteReason);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else if (selector == 25) {
			iRet = destBuf.writeInt32((System.Int32)this.iTarget);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else if (selector == 28) {
			// Saves the offset of a 4-byte length slot and reserves it, so the string length can
			// be filled in after the bytes are written.
			int iPackedLen = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			int iNetLen = destBuf.getUsedSize();
			int iStrLen1 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szPayLottoSignature);
			// The string must leave room for its terminator within 128 bytes, so 127 is the
			// longest length accepted.
			if (iStrLen1 >= 128)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(this.szPayLottoSignature, iStrLen1);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeUInt8((System.Byte)0);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// Counts the bytes after the slot, the terminator included; a 3-character signature
			// gives 4. The count is then stored back at the saved offset.
			iNetLen = destBuf.getUsedSize() - iNetLen;
			iRet = destBuf.writeUInt32((System.UInt32)iNetLen, iPackedLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
// A selector with no arm, such as 7, reaches here having written nothing and returns TDR_NO_ERROR.
give_os:
		return iRet;
	}
	public TdrError.ErrorType unpack( long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer.GetLength(0) == 0 || (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref  buffer, size);
		TdrError.ErrorType iRet = this.unpack( selector, ref srcBuf,  cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	/// <summary>
	/// Mirrors pack: the selector alone decides what is read. The caller must therefore supply the
	/// selector that was used when the data was written.
	/// </summary>
	public TdrError.ErrorType unpack( long selector, ref TdrReadBuf srcBuf, uint cutVer)
	{
give_cutVer_default_value:
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
check_version_cut:
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		tsf4g_csharp_interface o = this.select(selector);
		if (o != null)
		{
			return o.unpack( ref srcBuf, cutVer);
		}
		else if (selector == 6) {
			iRet = srcBuf.readInt32(ref this.iLottery);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else if (selector == 11) {
			iRet = srcBuf.readInt32(ref this.iDailyShopUpdate);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else if (selector == 13) {
			iRet = srcBuf.readInt32(ref this.iLevelId);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else if (selector == 14) {
			iRet = srcBuf.readInt32(ref this.iSigingedDay);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else if (selector == 15) {
			iRet = srcBuf.readInt32(ref this.iDeleteReason);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else if (selector == 25) {
			iRet = srcBuf.readInt32(ref this.iTarget);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else if (selector == 28) {
			if (this.szPayLottoSignature == null)
			{
				// Makes sure an array exists before its length is compared with the incoming one.
				this.szPayLottoSignature = new byte[128];
			}
			uint iPackedLen = 0;
			iRet = srcBuf.readUInt32(ref iPackedLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// The declared length may not run past the unread part of the buffer.
			if (iPackedLen > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// A smaller array is replaced by one of exactly the declared size, up to 128 bytes;
			// anything larger is rejected.
			if ((int)iPackedLen > this.szPayLottoSignature.GetLength(0))
			{
				if (iPackedLen <= LENGTH_szPayLottoSignature)
				{
					this.szPayLottoSignature = new byte[iPackedLen];
				}
				else{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A length of 0 cannot hold the required terminator, so it is rejected.
			if (1 > iPackedLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref this.szPayLottoSignature, (int)iPackedLen);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// The last byte read must be the terminator.
			if (this.szPayLottoSignature[iPackedLen - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// The declared length must equal the string length plus one. For example, a length of
			// 4 with bytes a, b, 0, 0 gives 2 + 1 = 3 and is rejected.
			int iStrLen1 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szPayLottoSignature) + 1;
			if (iPackedLen != iStrLen1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
give_os:
		return iRet;
	}
}
}
