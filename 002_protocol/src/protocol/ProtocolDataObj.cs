/*
 * Converts several message records between public fields and a byte stream using the tsf4g TDR
 * read and write buffers: weapon attribute data, an anti-cheat report request that holds two
 * weapon records, a notify message with report settings, friend player info with a length-prefixed
 * name, and friend role info that holds two WeaponDetail records. Each type has a byte-array pack
 * and unpack that check the array, wrap it in a TdrWriteBuf or TdrReadBuf, and call the buffer
 * overload. The buffer overload writes or reads the fields in a fixed order and stops at the first
 * error code. A cut version, clamped into each type's BASEVERSION..CURRVERSION range, decides
 * which later fields take part, and nested records receive the parent's cut version to clamp
 * against their own range. No version number goes into the stream, so the reader must use the same
 * cut version and the same field order as the writer.
 */
using System.Security.Cryptography;
using tsf4g_tdr_csharp;

namespace protocol
{
/// <summary>
/// WeaponKeyAttrData
/// </summary>
public class CSWeaponKeyAttrData : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// 构造函数
	/// </summary>
	public CSWeaponKeyAttrData()
	{
	}
	/// <summary>
	/// 基础版本号
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// 当前版本号
	/// </summary>
	public static readonly uint CURRVERSION = 1;

	/// <summary>
	/// 构造
	/// </summary>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		// construct touches no field and only returns TDR_NO_ERROR.
		// CSReportAntiCheatDataReq.unpack calls it on its weapon entries when the list is outside
		// the cut version, so those entries keep whatever values they already held.
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// pack
	/// </summary>
	/// <param name="buffer">out,打包后的缓冲区地址</param>
	/// <param name="size">打包的长度</param>
	/// <param name="usedSize">out,实际打包的长度</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// The array is refused when it is null or empty, or when size claims more bytes than the
		// array holds. A size of 0 with a non-empty array still passes this check and is left to
		// the write buffer.
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		// The caller's array is wrapped with the given size limit. All field writing happens in
		// the buffer overload, so the byte layout is defined in one place.
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

		// buffer and usedSize change only on success. After an error, usedSize keeps whatever the
		// caller passed in, even though some fields may already have been written into the array.
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	/// <summary>
	/// pack
	/// </summary>
	/// <param name="destBuf">out,写入的缓冲</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// Example of the clamp: a cutVer of 0, or any value above CURRVERSION (here 1), becomes 1.
		// A parent that passes 296 therefore still gets all six fields from this record.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Six int32 fields are written in this order, which comes to 24 bytes at four bytes each.
		// unpack reads the same six in the same order, so any reordering or insertion here must be
		// mirrored there.
		iRet = destBuf.writeInt32(this.iWeaponInstId);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iWeaponResId);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iWeaponDamage);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iAmmoPerCharge);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iReloadTime);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iFireInterval);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}

	/// <summary>
	/// unpack
	/// </summary>
	/// <param name="buffer">需反序列化的缓冲区地址</param>
	/// <param name="size">需反序列化的缓冲区长度</param>
	/// <param name="usedSize">out,实际反序列化的长度</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// This is the same array check as pack. A failure here returns before usedSize is touched.
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		// usedSize is set even when unpack fails, so it then gives the bytes consumed up to the
		// failing read rather than a full record.
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	/// <summary>
	/// unpack
	/// </summary>
	/// <param name="srcBuf">需反序列化的缓冲区</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// This uses the same clamp as pack. Both sides must settle on the same effective version,
		// because nothing in the stream says which fields are present.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Reads overwrite the fields one at a time. If a read fails part way, the earlier fields
		// already hold new values while the later ones keep their old ones.
		iRet = srcBuf.readInt32(ref this.iWeaponInstId);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iWeaponResId);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iWeaponDamage);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iAmmoPerCharge);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iReloadTime);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iFireInterval);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}
	/// <summary>
	///武器实例Id 
	/// </summary>
	public int iWeaponInstId;				
	/// <summary>
	///武器Id 
	/// </summary>
	public int iWeaponResId;				
	/// <summary>
	///武器伤害 
	/// </summary>
	public int iWeaponDamage;				
	/// <summary>
	///每弹壳潜根数 
	/// </summary>
	public int iAmmoPerCharge;				
	/// <summary>
	///换弹射击间隔 
	/// </summary>
	public int iReloadTime;					
	/// <summary>
	///射击间隔 
	/// </summary>
	public int iFireInterval;				
};
/// <summary>
/// CSReportAntiCheatDataReq
/// </summary>
public class CSReportAntiCheatDataReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// 构造函数
	/// </summary>
	public CSReportAntiCheatDataReq()
	{
		// The weapon list always starts with exactly two non-null entries. pack and unpack index 0
		// and 1 without checks, so a shorter array or a null entry put in this public field would
		// throw there.
		astWeaponDataList = new CSWeaponKeyAttrData[2];
		for (int i=0; i < 2; ++i)
		{
			astWeaponDataList[i] = new CSWeaponKeyAttrData();
		}
	}
	/// <summary>
	/// 基础版本号
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// 当前版本号
	/// </summary>
	public static readonly uint CURRVERSION = 296;
	/// <summary>
	/// 版本号宏定义
	/// </summary>
	public static readonly uint VERSION_iMaxHp = 296;
	/// <summary>
	/// 版本号宏定义
	/// </summary>
	public static readonly uint VERSION_iArmor = 296;
	/// <summary>
	/// 版本号宏定义
	/// </summary>
	public static readonly uint VERSION_iSkillPower = 296;
	/// <summary>
	/// 版本号宏定义
	/// </summary>
	public static readonly uint VERSION_iGameMode = 296;
	/// <summary>
	/// 版本号宏定义
	/// </summary>
	public static readonly uint VERSION_astWeaponDataList = 296;

	/// <summary>
	/// 构造
	/// </summary>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// pack
	/// </summary>
	/// <param name="buffer">out,打包后的缓冲区地址</param>
	/// <param name="size">打包的长度</param>
	/// <param name="usedSize">out,实际打包的长度</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		// The buffer overload does all field writes. Example: at the full cut version a request
		// takes 28 bytes of int32 fields plus two 24-byte weapon records, 76 bytes in all.
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	/// <summary>
	/// pack
	/// </summary>
	/// <param name="destBuf">out,写入的缓冲</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// Example: cutVer 100 stays 100 because 1 ≤ 100 ≤ 296, which leaves out every field gated
		// at 296. A cutVer of 0 or 500 becomes 296 and includes them all.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The first three int32 fields come before any version gate, so they are present at every
		// cut version.
		iRet = destBuf.writeInt32(this.iAvatarResId);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iMainWeaponResId);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iSubWeaponResId);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Each gated field is written only when cutVer has reached its version. At cutVer 295 the
		// request stops after the first three fields at 12 bytes; at 296 it adds four int32 fields
		// and the weapon list.
		if(VERSION_iMaxHp <= cutVer)
		{
			iRet = destBuf.writeInt32(this.iMaxHp);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		if(VERSION_iArmor <= cutVer)
		{
			iRet = destBuf.writeInt32(this.iArmor);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		if(VERSION_iSkillPower <= cutVer)
		{
			iRet = destBuf.writeInt32(this.iSkillPower);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		if(VERSION_iGameMode <= cutVer)
		{
			iRet = destBuf.writeInt32(this.iGameMode);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}



		// The weapons are written in index order 0 then 1. Each one receives this cutVer (at least
		// 296 here) and clamps it to its own CURRVERSION of 1, so each writes all six of its
		// fields.
		if(VERSION_astWeaponDataList <= cutVer)
		{
			for (int i=0; i < 2; ++i)
			{
				iRet = astWeaponDataList[i].pack(ref destBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		}

		return iRet;
	}

	/// <summary>
	/// unpack
	/// </summary>
	/// <param name="buffer">需反序列化的缓冲区地址</param>
	/// <param name="size">需反序列化的缓冲区长度</param>
	/// <param name="usedSize">out,实际反序列化的长度</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		// usedSize is filled even on failure, giving the bytes read before the error.
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	/// <summary>
	/// unpack
	/// </summary>
	/// <param name="srcBuf">需反序列化的缓冲区</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// The clamp must match the one in pack, or the gated fields below would be read at offsets
		// that differ from where they were written.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref this.iAvatarResId);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iMainWeaponResId);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iSubWeaponResId);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// A field above the cut version is not in the stream, so it is reset to 0. Without the
		// reset, a reused object would keep a stale value from an earlier message.
		if(VERSION_iMaxHp <= cutVer)
		{
			iRet = srcBuf.readInt32(ref this.iMaxHp);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			this.iMaxHp = 0;
		}

		if(VERSION_iArmor <= cutVer)
		{
			iRet = srcBuf.readInt32(ref this.iArmor);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			this.iArmor = 0;
		}

		if(VERSION_iSkillPower <= cutVer)
		{
			iRet = srcBuf.readInt32(ref this.iSkillPower);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			this.iSkillPower = 0;
		}

		if(VERSION_iGameMode <= cutVer)
		{
			iRet = srcBuf.readInt32(ref this.iGameMode);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			this.iGameMode = 0;
		}

		// At 296 and above, both weapon records are read from the stream in index order, each
		// applying its own clamp to cutVer.
		if(VERSION_astWeaponDataList <= cutVer)
		{
			for (int i=0; i < 2; ++i)
			{
				iRet = astWeaponDataList[i].unpack(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		}
		else
		{
			// Below 296 the entries go through construct, which only returns success. Unlike the
			// int fields above, the weapon values are not reset to zero.
			for (int i=0; i < 2; ++i)
			{
				iRet = astWeaponDataList[i].construct();
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		}

		return iRet;
	}
	/// <summary>
	///角色ResId 
	/// </summary>
	public int iAvatarResId;				
	/// <summary>
	///主武器ResId 
	/// </summary>
	public int iMainWeaponResId;			
	/// <summary>
	///副武器ResId 
	/// </summary>
	public int iSubWeaponResId;				
	/// <summary>
	///角色生命上限 
	/// </summary>
	public int iMaxHp;						
	/// <summary>
	///护甲 
	/// </summary>
	public int iArmor;						
	/// <summary>
	///必杀 
	/// </summary>
	public int iSkillPower;					
	/// <summary>
	///游戏模式 
	/// </summary>
	public int iGameMode;					
	/// <summary>
	///武器关键信息，主武器在前 
	/// </summary>
	public CSWeaponKeyAttrData[] astWeaponDataList;		
};
/// <summary>
/// CSNotifyReportAntiCheatData
/// </summary>
public class CSNotifyReportAntiCheatData : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// 构造函数
	/// </summary>
	public CSNotifyReportAntiCheatData()
	{
	}
	/// <summary>
	/// 基础版本号
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// 当前版本号
	/// </summary>
	public static readonly uint CURRVERSION = 296;
	/// <summary>
	/// 版本号宏定义
	/// </summary>
	public static readonly uint VERSION_chIsSkipReportInLobby = 296;

	/// <summary>
	/// 构造
	/// </summary>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// pack
	/// </summary>
	/// <param name="buffer">out,打包后的缓冲区地址</param>
	/// <param name="size">打包的长度</param>
	/// <param name="usedSize">out,实际打包的长度</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	/// <summary>
	/// pack
	/// </summary>
	/// <param name="destBuf">out,写入的缓冲</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// Values above 296 and a cutVer of 0 both become 296, which brings in the lobby flag.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The layout is an int32 interval, an int8 instant flag, and then an int8 lobby flag from
		// version 296 on. That makes 6 bytes at full version and 5 bytes below it.
		iRet = destBuf.writeInt32(this.iReportInterval);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt8(this.chIsInstantReport);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The lobby flag is the only gated field here. The reader must pass the same cut version
		// to know whether this byte follows.
		if(VERSION_chIsSkipReportInLobby <= cutVer)
		{
			iRet = destBuf.writeInt8(this.chIsSkipReportInLobby);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		return iRet;
	}

	/// <summary>
	/// unpack
	/// </summary>
	/// <param name="buffer">需反序列化的缓冲区地址</param>
	/// <param name="size">需反序列化的缓冲区长度</param>
	/// <param name="usedSize">out,实际反序列化的长度</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	/// <summary>
	/// unpack
	/// </summary>
	/// <param name="srcBuf">需反序列化的缓冲区</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// This clamp mirrors pack, so both sides agree on whether the trailing byte exists.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref this.iReportInterval);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The flags are read as signed bytes into the sbyte fields, in the same order they were
		// written.
		iRet = srcBuf.readInt8(ref this.chIsInstantReport);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if(VERSION_chIsSkipReportInLobby <= cutVer)
		{
			iRet = srcBuf.readInt8(ref this.chIsSkipReportInLobby);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			// Below version 296 the byte is absent from the stream, so the flag is forced to 0
			// instead of keeping a value from earlier use.
			this.chIsSkipReportInLobby = 0;
		}

		return iRet;
	}
	/// <summary>
	///数据上传周期（秒） 
	/// </summary>
	public int iReportInterval;			
	/// <summary>
	///游戏中时，武器数据是否立即上传 
	/// </summary>
	public sbyte chIsInstantReport;			
	/// <summary>
	///在游戏大厅、休闲大厅不上报
	/// </summary>
	public sbyte chIsSkipReportInLobby;		
};
/// <summary>
/// FriendPlayerInfo
/// </summary>
public class FriendPlayerInfo : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// 构造函数
	/// </summary>
	public FriendPlayerInfo()
	{
		// szName starts at LENGTH_szName (32) bytes. pack writes it as a zero-terminated string,
		// and unpack allocates a new array only when a length prefix exceeds the current array
		// size while still fitting within 32.
		szName = new byte[32];
	}
	/// <summary>
	/// 基础版本号
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// 当前版本号
	/// </summary>
	public static readonly uint CURRVERSION = 65;
	/// <summary>
	/// 版本号宏定义
	/// </summary>
	public static readonly uint VERSION_bPlatVip = 65;
	/// <summary>
	/// 版本号宏定义
	/// </summary>
	public static readonly uint VERSION_bGameVip = 65;
	/// <summary>
	/// 定长数组的宏定义
	/// </summary>
	public static readonly uint LENGTH_szName = 32;

	/// <summary>
	/// 构造
	/// </summary>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// pack
	/// </summary>
	/// <param name="buffer">out,打包后的缓冲区地址</param>
	/// <param name="size">打包的长度</param>
	/// <param name="usedSize">out,实际打包的长度</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	/// <summary>
	/// pack
	/// </summary>
	/// <param name="destBuf">out,写入的缓冲</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// This records where the four-byte length prefix starts before reserving space for it. The
		// prefix can only be filled in after the string bytes are written and their count is
		// known.
		int iUsedSame = (int)destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// iUsedPre marks where the string bytes begin. The stored length is everything written
		// after this point, terminator included.
		int iUsedPre = (int)destBuf.getUsedSize();

		// strLen is the byte count before the terminator, as cstrlen reports it. Values of 32 or
		// more are refused so that the bytes plus the terminator fit the 32-byte field, which
		// allows at most 31 name bytes.
		int strLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szName);
		if (strLen >= 32)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		// Only strLen bytes are copied from szName. The terminator is written separately just
		// below, so the stream always carries a 0 after the name.
		iRet = destBuf.writeCString(this.szName, (int)strLen);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = destBuf.writeUInt8(0);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Example: the name "abc" gives strLen 3, and its three bytes plus the 0 terminator make
		// iLen 4. The name therefore occupies 8 bytes including its prefix.
		int iLen = (int)(destBuf.getUsedSize() - iUsedPre);
		// This fills the reserved slot at offset iUsedSame instead of appending. The length is
		// unsigned, matching the readUInt32 in unpack.
		iRet = destBuf.writeUInt32((uint)iLen, iUsedSame);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The two VIP bytes follow the name from version 65 on. For "abc" the full record at that
		// version is 10 bytes; below 65 it is 8.
		if(VERSION_bPlatVip <= cutVer)
		{
			iRet = destBuf.writeUInt8(this.bPlatVip);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if(VERSION_bGameVip <= cutVer)
		{
			iRet = destBuf.writeUInt8(this.bGameVip);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		return iRet;
	}

	/// <summary>
	/// unpack
	/// </summary>
	/// <param name="buffer">需反序列化的缓冲区地址</param>
	/// <param name="size">需反序列化的缓冲区长度</param>
	/// <param name="usedSize">out,实际反序列化的长度</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	/// <summary>
	/// unpack
	/// </summary>
	/// <param name="srcBuf">需反序列化的缓冲区</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// CURRVERSION is 65 here, so a cutVer of 0 or anything larger reads both VIP bytes.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		uint iUsedLen = 0;
		// This reads the prefix that pack wrote, which counts the name bytes plus the terminator.
		iRet = srcBuf.readUInt32(ref iUsedLen);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// A prefix larger than the bytes left in the buffer is refused before any string byte is
		// read.
		if ((int)iUsedLen > srcBuf.getLeftSize()) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// The array starts at 32 bytes and LENGTH_szName is 32. A new array is therefore made only
		// if the field was replaced by a shorter one, and any prefix above 32 fails.
		if ((int)iUsedLen > this.szName.GetLength(0))
		{
			if ((int)iUsedLen <= LENGTH_szName)
			{
				this.szName = new byte[iUsedLen];
			}
			else
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		// A zero length is refused here. The terminator check below reads szName[iUsedLen - 1],
		// which would be out of range for a length of zero.
		if (1 > iUsedLen)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		// Exactly iUsedLen bytes are read into the front of szName. When the array is longer, the
		// bytes beyond that keep their old content, but they sit after the terminator.
		iRet = srcBuf.readCString(ref this.szName, (int)iUsedLen);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The last byte counted by the prefix must be the terminator that pack wrote. A prefix
		// that does not end on a 0 is treated as a length conflict.
		if (0 != this.szName[iUsedLen - 1]) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int strLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szName) + 1;//include terminating-0.
		// Example: prefix 4 with bytes 'a','b','c',0 passes because 3 + 1 = 4. Bytes 'a',0,'c',0
		// fail because the computed length is only 2, so an embedded zero is refused.
		if (iUsedLen != strLen)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		// The VIP bytes are read only from version 65 on, in the same order pack wrote them.
		if(VERSION_bPlatVip <= cutVer)
		{
			iRet = srcBuf.readUInt8(ref this.bPlatVip);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			// Below version 65 the byte is absent from the stream, so the flag is reset to 0
			// rather than left stale.
			this.bPlatVip = 0;
		}

		if(VERSION_bGameVip <= cutVer)
		{
			iRet = srcBuf.readUInt8(ref this.bGameVip);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			this.bGameVip = 0;
		}

		return iRet;
	}
	/// <summary>
	///名称
	/// </summary>
	public byte[] szName;
	/// <summary>
	///平台vip
	/// </summary>
	public byte bPlatVip;
	/// <summary>
	///游戏内vip
	/// </summary>
	public byte bGameVip;
};
/// <summary>
/// FriendRoleInfo
/// </summary>
public class FriendRoleInfo : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// 构造函数
	/// </summary>
	public FriendRoleInfo()
	{
		// Both WeaponDetail members are created up front, because pack and unpack call into them
		// without checking for null.
		stMainHand = new WeaponDetail();
		stOffHand = new WeaponDetail();
	}
	/// <summary>
	/// 基础版本号
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// 当前版本号
	/// </summary>
	public static readonly uint CURRVERSION = 497;
	/// <summary>
	/// 版本号宏定义
	/// </summary>
	public static readonly uint VERSION_iLevelExp = 155;

	/// <summary>
	/// 构造
	/// </summary>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// pack
	/// </summary>
	/// <param name="buffer">out,打包后的缓冲区地址</param>
	/// <param name="size">打包的长度</param>
	/// <param name="usedSize">out,实际打包的长度</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}

		return iRet;
	}

	/// <summary>
	/// pack
	/// </summary>
	/// <param name="destBuf">out,写入的缓冲</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// CURRVERSION is 497 while iLevelExp is gated at 155. Example: cutVer 154 leaves out
		// iLevelExp, and cutVer 0 or 600 becomes 497 and includes it.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The fixed part is level and resource id as int32, then combat power as uint32. These are
		// present at every cut version.
		iRet = destBuf.writeInt32(this.iLevel);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iResId);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(this.dwCombatPower);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The main hand is written before the off hand, each receiving this cutVer. unpack must
		// read them in the same order.
		iRet = this.stMainHand.pack(ref destBuf, cutVer);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = this.stOffHand.pack(ref destBuf, cutVer);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// iLevelExp comes last, after both nested records, and is written only from version 155
		// on.
		if(VERSION_iLevelExp <= cutVer)
		{
			iRet = destBuf.writeInt32(this.iLevelExp);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		return iRet;
	}

	/// <summary>
	/// unpack
	/// </summary>
	/// <param name="buffer">需反序列化的缓冲区地址</param>
	/// <param name="size">需反序列化的缓冲区长度</param>
	/// <param name="usedSize">out,实际反序列化的长度</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		// usedSize is set even when unpack fails, reporting the bytes consumed before the error.
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	/// <summary>
	/// unpack
	/// </summary>
	/// <param name="srcBuf">需反序列化的缓冲区</param>
	/// <param name="cutVer">版本号截断</param>
	/// <returns>错误码</returns>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// This clamp must match the one in pack, so that the presence of iLevelExp is decided the
		// same way on both sides.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref this.iLevel);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iResId);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref this.dwCombatPower);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The nested records consume their bytes in the same order pack wrote them: main hand
		// first, then off hand.
		iRet = this.stMainHand.unpack(ref srcBuf, cutVer);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = this.stOffHand.unpack(ref srcBuf, cutVer);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if(VERSION_iLevelExp <= cutVer)
		{
			iRet = srcBuf.readInt32(ref this.iLevelExp);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			// Below version 155 the experience value is not in the stream, so it is reset to 0.
			this.iLevelExp = 0;
		}

		return iRet;
	}
	/// <summary>
	///角色等级
	/// </summary>
	public int iLevel;
	/// <summary>
	///角色ResId
	/// </summary>
	public int iResId;
	/// <summary>
	///角色战力
	/// </summary>
	public uint dwCombatPower;
	/// <summary>
	///主手武器
	/// </summary>
	public WeaponDetail stMainHand;
	/// <summary>
	///副手武器
	/// </summary>
	public WeaponDetail stOffHand;
	/// <summary>
	///经验
	/// </summary>
	public int iLevelExp;
};
}
