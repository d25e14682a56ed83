/*
 * Defines the wire messages for skill effects, movement and state sync, each written to and read
 * from a byte buffer through the TdrWriteBuf and TdrReadBuf helpers. Every class with a byte-array
 * pack or unpack wraps the array in a buffer object and hands it to the stream overload, which
 * handles fields in declaration order and returns at the first error. Each stream overload first
 * clamps the requested cut version into the range from BASEVERSION to CURRVERSION, so a caller can
 * ask for an older layout. CSSyncSkillEffectNotify embeds the CSSkillEffect union, whose active
 * member is picked by the chOperation value. Pack and unpack therefore depend on that value
 * matching on both ends. CSSkillEffectAddHp carries a count-prefixed list of SkillEffectAddHp
 * entries capped at 100.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
//sizeof(SkillEffectAddHp) = 6 
	//SkillEffectAddHp
	public class SkillEffectAddHp :tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public SkillEffectAddHp ()
		{
		}

		/// <summary>
		/// These two bounds set the cut versions pack and unpack accept. Both are 1 here, so every
		/// accepted request is handled as version 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		//本身结构信息 BASEVERSION = 1  CURRVERSION = 1 CLASSNAME = SkillEffectAddHp  CLASSNAME_LEN = 16 
		//成员变量定义  ushort wTargetID  numEleofUint16
		public ushort wTargetID;
		//成员变量定义  int iAddHp  numEleofInt32
		public int iAddHp;
		/// <summary>
		/// Returns success without touching any field, so values the caller has already set are
		/// kept.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			//设置成员变量为初始值
			return iRet;
		}

		/// <summary>
		/// The size must not exceed the array length. On success, buffer is reassigned from the
		/// writer's begin pointer and usedSize gets the bytes written. On failure both ref
		/// arguments are left as they were.
		/// </summary>
		public TdrError.ErrorType pack ( ref byte[] buffer,  int size, ref int usedSize, uint cutVer )
		{
			//检查参数合法性
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			//实例化一个用于此Message的TdrWriteBuf对象
			TdrWriteBuf dest = new TdrWriteBuf(ref buffer, size);

			//将刚实例化的TdrWriteBuf对象通过pack打包到byte数组中去
			TdrError.ErrorType iRet = pack(ref dest, cutVer);
			if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				//获得已使用缓冲区数
				buffer = dest.getBeginPtr();
				usedSize = dest.getUsedSize();
			}

			return iRet;
		}

		/// <summary>
		/// Writes wTargetID as 2 bytes and then iAddHp as 4, for 6 bytes per entry. Any error from
		/// the writer is returned at once and no later field is written.
		/// </summary>
		public TdrError.ErrorType pack ( ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0 means "current", and anything newer than this class knows is lowered
			// to it. For example, 0 becomes 1 and 5 becomes 1.
			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			// Rejects a request older than the oldest layout this class can produce.
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeUInt16(wTargetID);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


			iRet = destBuf.writeInt32(iAddHp);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

						
			return iRet;
		}

		/// <summary>
		/// Unlike pack, usedSize is assigned even when unpacking fails, so it reports how far the
		/// reader got before the error.
		/// </summary>
		public TdrError.ErrorType unpack ( ref byte[] buffer,  int size, ref int usedSize, uint cutVer )
		{
			//检查参数合法性
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			//实例化一个用于此Message的TdrReadBuf对象
			TdrReadBuf src = new TdrReadBuf(ref buffer, size);

			//将刚实例化的TdrReadBuf对象通过unpack从byte数组解包到对应定义的Message类对象
			TdrError.ErrorType iRet = unpack(ref src, cutVer);

			//获得已使用缓冲区数
			usedSize = src.getUsedSize();

			return iRet;
		}


		/// <summary>
		/// Reads fields in the same order pack writes them. If a read fails, fields read before it
		/// hold the new values and later fields keep their old ones.
		/// </summary>
		public TdrError.ErrorType unpack ( ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readUInt16(ref wTargetID);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iAddHp);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
						
			return iRet;
		}


	}

//CSSkillEffectAddHp
	public class CSSkillEffectAddHp :tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Preallocates all 100 entries so the caller can fill astTargetList[0..iTargetCount) and
		/// pack without null checks. A later unpack replaces this array with one sized to the
		/// received count.
		/// </summary>
		public CSSkillEffectAddHp ()
		{
astTargetList = new SkillEffectAddHp[100];
for(int i = 0; i < 100; i++)
{
astTargetList[i] = new SkillEffectAddHp();
}
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		//本身结构信息 BASEVERSION = 1  CURRVERSION = 1 CLASSNAME = CSSkillEffectAddHp  CLASSNAME_LEN = 18 
		//成员变量定义  int iTargetCount  numEleofInt32
		public int iTargetCount;
		/// <summary>
		/// Only the first iTargetCount entries are serialized; any entries past that are ignored by
		/// pack.
		/// </summary>
		public SkillEffectAddHp[] astTargetList;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			//设置成员变量为初始值
			return iRet;
		}

		public TdrError.ErrorType pack ( ref byte[] buffer,  int size, ref int usedSize, uint cutVer )
		{
			//检查参数合法性
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			//实例化一个用于此Message的TdrWriteBuf对象
			TdrWriteBuf dest = new TdrWriteBuf(ref buffer, size);

			//将刚实例化的TdrWriteBuf对象通过pack打包到byte数组中去
			TdrError.ErrorType iRet = pack(ref dest, cutVer);
			if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				//获得已使用缓冲区数
				buffer = dest.getBeginPtr();
				usedSize = dest.getUsedSize();
			}

			return iRet;
		}

		/// <summary>
		/// Layout on the wire is a 4-byte count followed by that many 6-byte entries. For example,
		/// a count of 2 packs to 4 + 2 * 6 = 16 bytes.
		/// </summary>
		public TdrError.ErrorType pack ( ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The count is written before it is range-checked.
			iRet = destBuf.writeInt32(iTargetCount);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// The count must be between 0 and 100. A negative value and a value above 100 return
			// different error codes.
			if(0 > iTargetCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE; 
			}
			if(100 < iTargetCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT; 
			}

			// After an unpack the array length equals the received count. Raising iTargetCount
			// afterwards without reallocating lands here: unpacking 3 entries and then setting the
			// count to 5 gives TDR_ERR_VAR_ARRAY_CONFLICT.
			if (astTargetList.Length < iTargetCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Each entry is packed with the same cutVer already clamped for this class.
			for(int i0 = 0;i0 < iTargetCount; i0++)
			{
				iRet = astTargetList[i0].pack(ref destBuf, cutVer);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

						
			return iRet;
		}

		public TdrError.ErrorType unpack ( ref byte[] buffer,  int size, ref int usedSize, uint cutVer )
		{
			//检查参数合法性
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			//实例化一个用于此Message的TdrReadBuf对象
			TdrReadBuf src = new TdrReadBuf(ref buffer, size);

			//将刚实例化的TdrReadBuf对象通过unpack从byte数组解包到对应定义的Message类对象
			TdrError.ErrorType iRet = unpack(ref src, cutVer);

			//获得已使用缓冲区数
			usedSize = src.getUsedSize();

			return iRet;
		}


		public TdrError.ErrorType unpack ( ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The count is validated before any allocation, so a malformed message can make unpack
			// allocate at most 100 entries.
			iRet = srcBuf.readInt32(ref iTargetCount);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			if(0 > iTargetCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if(100 < iTargetCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Replaces the array instead of reusing it, so entries from a previous message do not
			// survive. A count of 0 yields an empty array and reads no entry bytes.
			astTargetList = new SkillEffectAddHp[iTargetCount];
			for(int i01 = 0;i01 < iTargetCount; i01++)
			{
				astTargetList[i01] = new SkillEffectAddHp();
			}
			for(int i0 = 0;i0 < iTargetCount; i0++)
			{
				iRet = astTargetList[i0].unpack(ref srcBuf, cutVer);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			
						
			return iRet;
		}


	}

//CSSkillEffect
	public class CSSkillEffect
	{
		/// <summary>
		/// All four union members start null; select creates them on demand.
		/// </summary>
		public CSSkillEffect ()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		//本身结构信息 BASEVERSION = 1  CURRVERSION = 1 CLASSNAME = CSSkillEffect  CLASSNAME_LEN = 13 
		//成员变量定义  CSSkillEffectDamage stSkillEffectDamage  
		public CSSkillEffectDamage stSkillEffectDamage;
		//成员变量定义  CSSkillEffectAreaDamage stSkillEffectAreaDamage  
		public CSSkillEffectAreaDamage stSkillEffectAreaDamage;
		//成员变量定义  CSSkillEffectSkillBreak stSkillEffectSkillBreak  
		public CSSkillEffectSkillBreak stSkillEffectSkillBreak;
		//成员变量定义  CSSkillEffectAddHp stSkillEffectAddHp  
		public CSSkillEffectAddHp stSkillEffectAddHp;
		/// <summary>
		/// Maps selector 0 through 3 to one member, creating it on first use, and returns null for
		/// any other value. Members created by earlier calls stay in place, so switching selectors
		/// does not clear the previous member.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			long selectorValue = (selector);
			// Negative selectors also fail this range check, so a negative chOperation maps to no
			// member.
			if (selectorValue >= 0 && selectorValue <= 3)
			{
				switch(selectorValue)
				{
					case 0:
						if (null == stSkillEffectDamage)
						{
							stSkillEffectDamage = new CSSkillEffectDamage();
						}
						return stSkillEffectDamage;
					case 1:
						if (null == stSkillEffectAreaDamage)
						{
							stSkillEffectAreaDamage = new CSSkillEffectAreaDamage();
						}
						return stSkillEffectAreaDamage;
					case 2:
						if (null == stSkillEffectSkillBreak)
						{
							stSkillEffectSkillBreak = new CSSkillEffectSkillBreak();
						}
						return stSkillEffectSkillBreak;
					case 3:
						if (null == stSkillEffectAddHp)
						{
							stSkillEffectAddHp = new CSSkillEffectAddHp();
						}
						return stSkillEffectAddHp;
				}
			}
			// Callers treat null as "no member selected" and then do nothing, returning success.
			return null;		
		}

		/// <summary>
		/// Creates the selected member if needed and forwards to its own construct. An unknown
		/// selector returns success without any change.
		/// </summary>
		public TdrError.ErrorType construct(long selector)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			//设置成员变量为初始值
			tsf4g_csharp_interface whichUnion = select(selector);
			if (null != whichUnion)
			{
				return whichUnion.construct();
			}
			return iRet;
		}

		/// <summary>
		/// Same wrapper pattern as the other classes, but with the selector passed through to the
		/// stream overload.
		/// </summary>
		public TdrError.ErrorType pack ( long selector, ref byte[] buffer,  int size, ref int usedSize, uint cutVer )
		{
			//检查参数合法性
			if(buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			//实例化一个用于此Message的TdrWriteBuf对象
			TdrWriteBuf dest = new TdrWriteBuf(ref buffer, size);

			//将刚实例化的TdrWriteBuf对象通过pack打包到byte数组中去
			TdrError.ErrorType iRet = pack(selector, ref dest, cutVer);
			if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				//获得已使用缓冲区数
				buffer = dest.getBeginPtr();
				usedSize = dest.getUsedSize();
			}

			return iRet;
		}

		/// <summary>
		/// Applies the version clamp here, then lets the selected member write itself with that
		/// cutVer. An unknown selector writes zero bytes and still returns success, so the union
		/// simply takes no space on the wire.
		/// </summary>
		public TdrError.ErrorType pack ( long selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface whichUnion = select(selector);
			if (null != whichUnion)
			{
				return whichUnion.pack(ref destBuf, cutVer);
			}
			return iRet;
		}

		/// <summary>
		/// As in the other unpack wrappers, usedSize is set whether or not decoding succeeded.
		/// </summary>
		public TdrError.ErrorType unpack ( long selector, ref byte[] buffer,  int size, ref int usedSize, uint cutVer )
		{
			//检查参数合法性
			if(buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			//实例化一个用于此Message的TdrReadBuf对象
			TdrReadBuf src = new TdrReadBuf(ref buffer, size);

			//将刚实例化的TdrReadBuf对象通过unpack从byte数组解包到对应定义的Message类对象
			TdrError.ErrorType iRet = unpack(selector,  ref src, cutVer);

			//获得已使用缓冲区数
			usedSize = src.getUsedSize();

			return iRet;
		}


		/// <summary>
		/// Decodes into the member picked by the selector, creating it if it was null. An unknown
		/// selector consumes no bytes, so the reader position is unchanged.
		/// </summary>
		public TdrError.ErrorType unpack ( long selector, ref TdrReadBuf srcBuf, uint cutVer)
		{
			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface whichUnion = select(selector);
			if (null != whichUnion)
			{
				return whichUnion.unpack(ref srcBuf, cutVer);
			}
			return iRet;
		}




	}

	//CSSyncSkillEffectNotify
	public class CSSyncSkillEffectNotify :tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// The union holder is created up front because pack and unpack call into stSkillEffect
		/// without a null check.
		/// </summary>
		public CSSyncSkillEffectNotify ()
		{
stSkillEffect = new CSSkillEffect();
		}

		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// CURRVERSION is 207, so a cutVer of 0 produces the newest layout, including bEffectSN.
		/// </summary>
		public static readonly uint CURRVERSION = 207;
		/// <summary>
		/// The first cut version whose layout contains bEffectSN. Pack and unpack both compare the
		/// clamped cutVer against it.
		/// </summary>
		public static readonly uint VERSION_bEffectSN = 207; 
		public enum ChOperation
		{
			STAGE_CHANGE_NOTIFY = 1,
		}
		public enum EffectNotifytFlag
		{
			EFFECT_NOTIFY_HIT = 1,
			EFFECT_NOTIFY_START = 2,
			EFFECT_NOTIFY_STOP = 3,
		}
		//本身结构信息 BASEVERSION = 1  CURRVERSION = 207 CLASSNAME = CSSyncSkillEffectNotify  CLASSNAME_LEN = 23 
		//成员变量定义  ushort wCharaterId  numEleofUint16
		public ushort wCharaterId;
		//成员变量定义  uint dwSkillID  numEleofUint32
		public uint dwSkillID;
		//成员变量定义  sbyte chOperation  numEleofInt8
		public sbyte chOperation;
		//成员变量定义  ushort wStageStep  numEleofUint16
		public ushort wStageStep;
		//成员变量定义  uint dwSerialNumber  numEleofUint32
		public uint dwSerialNumber;
		//成员变量定义  byte bEffectSN  numEleofUint8 availableVersion 207 
		public byte bEffectSN;
		//成员变量定义  byte bFlag  numEleofUint8
		public byte bFlag;
		//成员变量定义  CSSkillEffect stSkillEffect  
		public CSSkillEffect stSkillEffect;
		/// <summary>
		/// Does not construct the union; that needs a selector and goes through
		/// CSSkillEffect.construct.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			//设置成员变量为初始值
			return iRet;
		}

		/// <summary>
		/// Buffer validation and result handling match the other message classes.
		/// </summary>
		public TdrError.ErrorType pack ( ref byte[] buffer,  int size, ref int usedSize, uint cutVer )
		{
			//检查参数合法性
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			//实例化一个用于此Message的TdrWriteBuf对象
			TdrWriteBuf dest = new TdrWriteBuf(ref buffer, size);

			//将刚实例化的TdrWriteBuf对象通过pack打包到byte数组中去
			TdrError.ErrorType iRet = pack(ref dest, cutVer);
			if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				//获得已使用缓冲区数
				buffer = dest.getBeginPtr();
				usedSize = dest.getUsedSize();
			}

			return iRet;
		}

		/// <summary>
		/// Wire order is wCharaterId (2 bytes), dwSkillID (4), chOperation (1), wStageStep (2),
		/// dwSerialNumber (4), the optional bEffectSN (1), bFlag (1), and then the union. The fixed
		/// part is 15 bytes at version 207 and 14 below it.
		/// </summary>
		public TdrError.ErrorType pack ( ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeUInt16(wCharaterId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


			iRet = destBuf.writeUInt32(dwSkillID);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


			iRet = destBuf.writeInt8(chOperation);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


			iRet = destBuf.writeUInt16(wStageStep);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


			iRet = destBuf.writeUInt32(dwSerialNumber);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// Version gate example: a cutVer of 0 is clamped to 207, so the byte is written. A
			// cutVer of 100 stays 100, so the byte is skipped and the message is one byte shorter.
			if(VERSION_bEffectSN <= cutVer)
			{
				iRet = destBuf.writeUInt8(bEffectSN);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = destBuf.writeUInt8(bFlag);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// chOperation is widened to long and used as the union selector. For example, 3 packs
			// stSkillEffectAddHp, while -1 or 4 packs nothing for the union.
			long whichUnion = chOperation;
			iRet = stSkillEffect.pack(whichUnion, ref destBuf, cutVer);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


						
			return iRet;
		}

		/// <summary>
		/// Reads with the same cutVer the sender used; a mismatch would shift every field after the
		/// version-gated byte.
		/// </summary>
		public TdrError.ErrorType unpack ( ref byte[] buffer,  int size, ref int usedSize, uint cutVer )
		{
			//检查参数合法性
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			//实例化一个用于此Message的TdrReadBuf对象
			TdrReadBuf src = new TdrReadBuf(ref buffer, size);

			//将刚实例化的TdrReadBuf对象通过unpack从byte数组解包到对应定义的Message类对象
			TdrError.ErrorType iRet = unpack(ref src, cutVer);

			//获得已使用缓冲区数
			usedSize = src.getUsedSize();

			return iRet;
		}


		/// <summary>
		/// Mirrors pack field for field, including the version-gated byte, so both sides must agree
		/// on cutVer.
		/// </summary>
		public TdrError.ErrorType unpack ( ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readUInt16(ref wCharaterId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readUInt32(ref dwSkillID);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt8(ref chOperation);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readUInt16(ref wStageStep);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readUInt32(ref dwSerialNumber);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// The same comparison as in pack decides whether the byte is present on the wire.
			if(VERSION_bEffectSN <= cutVer)
			{
				iRet = srcBuf.readUInt8(ref bEffectSN);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
				// Older layouts carry no bEffectSN, so it is zeroed rather than keeping a value
				// from a previous message.
				bEffectSN = 0;
			}
			iRet = srcBuf.readUInt8(ref bFlag);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// The selector comes from the chOperation just read, which is why chOperation must
			// precede the union in the layout.
			long whichUnion = chOperation;
			iRet = stSkillEffect.unpack(whichUnion,  ref srcBuf, cutVer);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
						
			return iRet;
		}


	}

//sizeof(CSSyncMoveNotify) = 16 
	//CSSyncMoveNotify
	public class CSSyncMoveNotify :tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// The default constructor leaves all coordinates and state at zero.
		/// </summary>
		public CSSyncMoveNotify ()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		//本身结构信息 BASEVERSION = 1  CURRVERSION = 1 CLASSNAME = CSSyncMoveNotify  CLASSNAME_LEN = 16 
		//成员变量定义  ushort wCharaterId  numEleofUint16
		public ushort wCharaterId;
		//成员变量定义  uint dwPosX  numEleofUint32
		public uint dwPosX;
		//成员变量定义  uint dwPosY  numEleofUint32
		public uint dwPosY;
		//成员变量定义  uint dwPosZ  numEleofUint32
		public uint dwPosZ;
		//成员变量定义  ushort wMoveState  numEleofUint16
		public ushort wMoveState;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			//设置成员变量为初始值
			return iRet;
		}

		public TdrError.ErrorType pack ( ref byte[] buffer,  int size, ref int usedSize, uint cutVer )
		{
			//检查参数合法性
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			//实例化一个用于此Message的TdrWriteBuf对象
			TdrWriteBuf dest = new TdrWriteBuf(ref buffer, size);

			//将刚实例化的TdrWriteBuf对象通过pack打包到byte数组中去
			TdrError.ErrorType iRet = pack(ref dest, cutVer);
			if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				//获得已使用缓冲区数
				buffer = dest.getBeginPtr();
				usedSize = dest.getUsedSize();
			}

			return iRet;
		}

		/// <summary>
		/// Writes the five fields in declaration order: 2 + 4 + 4 + 4 + 2 bytes. Positions are sent
		/// as unsigned 32-bit values, so no negative coordinates can be sent in this format.
		/// </summary>
		public TdrError.ErrorType pack ( ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeUInt16(wCharaterId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


			iRet = destBuf.writeUInt32(dwPosX);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


			iRet = destBuf.writeUInt32(dwPosY);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


			iRet = destBuf.writeUInt32(dwPosZ);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


			iRet = destBuf.writeUInt16(wMoveState);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


						
			return iRet;
		}

		/// <summary>
		/// Same wrapper behavior as elsewhere: buffer validation, a TdrReadBuf over the first size
		/// bytes, and usedSize set even on failure.
		/// </summary>
		public TdrError.ErrorType unpack ( ref byte[] buffer,  int size, ref int usedSize, uint cutVer )
		{
			//检查参数合法性
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			//实例化一个用于此Message的TdrReadBuf对象
			TdrReadBuf src = new TdrReadBuf(ref buffer, size);

			//将刚实例化的TdrReadBuf对象通过unpack从byte数组解包到对应定义的Message类对象
			TdrError.ErrorType iRet = unpack(ref src, cutVer);

			//获得已使用缓冲区数
			usedSize = src.getUsedSize();

			return iRet;
		}


		/// <summary>
		/// Reads the same five fields in the same order as pack. On a short buffer, the fields
		/// before the failing read are already overwritten.
		/// </summary>
		public TdrError.ErrorType unpack ( ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readUInt16(ref wCharaterId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readUInt32(ref dwPosX);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readUInt32(ref dwPosY);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readUInt32(ref dwPosZ);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readUInt16(ref wMoveState);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
						
			return iRet;
		}


	}

//sizeof(CSSyncStateNotify) = 4 
	//CSSyncStateNotify
	public class CSSyncStateNotify :tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Both fields start at zero until set or unpacked.
		/// </summary>
		public CSSyncStateNotify ()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		//本身结构信息 BASEVERSION = 1  CURRVERSION = 1 CLASSNAME = CSSyncStateNotify  CLASSNAME_LEN = 17 
		//成员变量定义  ushort wCharaterId  numEleofUint16
		public ushort wCharaterId;
		//成员变量定义  ushort wState  numEleofUint16
		public ushort wState;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			//设置成员变量为初始值
			return iRet;
		}

		public TdrError.ErrorType pack ( ref byte[] buffer,  int size, ref int usedSize, uint cutVer )
		{
			//检查参数合法性
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			//实例化一个用于此Message的TdrWriteBuf对象
			TdrWriteBuf dest = new TdrWriteBuf(ref buffer, size);

			//将刚实例化的TdrWriteBuf对象通过pack打包到byte数组中去
			TdrError.ErrorType iRet = pack(ref dest, cutVer);
			if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				//获得已使用缓冲区数
				buffer = dest.getBeginPtr();
				usedSize = dest.getUsedSize();
			}

			return iRet;
		}

		/// <summary>
		/// Writes wCharaterId and then wState, 2 bytes each, for the 4-byte layout.
		/// </summary>
		public TdrError.ErrorType pack ( ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeUInt16(wCharaterId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


			iRet = destBuf.writeUInt16(wState);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}


						
			return iRet;
		}

		/// <summary>
		/// Follows the common unpack wrapper; the result code and usedSize come from the stream
		/// overload and the reader.
		/// </summary>
		public TdrError.ErrorType unpack ( ref byte[] buffer,  int size, ref int usedSize, uint cutVer )
		{
			//检查参数合法性
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			//实例化一个用于此Message的TdrReadBuf对象
			TdrReadBuf src = new TdrReadBuf(ref buffer, size);

			//将刚实例化的TdrReadBuf对象通过unpack从byte数组解包到对应定义的Message类对象
			TdrError.ErrorType iRet = unpack(ref src, cutVer);

			//获得已使用缓冲区数
			usedSize = src.getUsedSize();

			return iRet;
		}


		/// <summary>
		/// Reads the two 16-bit fields in pack order. If the second read fails, wCharaterId has
		/// already been updated.
		/// </summary>
		public TdrError.ErrorType unpack ( ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readUInt16(ref wCharaterId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readUInt16(ref wState);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
						
			return iRet;
		}


	}

}
