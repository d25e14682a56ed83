/*
 * Packs and unpacks a request with a skill id, a skill phase, an effect count and up to three
 * CSNewSkillEffectSetData entries; the wire layout is the same as
 * CSMatchSyncNewSkillEffectSetNotify. The byte-array overloads validate the array, wrap it in a
 * TDR buffer and call the buffer overloads. Those write or read the header, check the count, then
 * handle exactly nEffectCount entries. cutVer is clamped to CURRVERSION and forwarded unchanged to
 * each entry, because this message has no version-gated fields of its own.
 */
using System;

namespace protocol
{
	public class CSMatchSyncNewSkillEffectSetReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public System.Int32 iSkillID;
		public System.Int16 nSkillPhase;
		public System.Int16 nEffectCount;
		public CSNewSkillEffectSetData[] astEffectList;
		
		/// <summary>
		/// Three entries are preallocated to match the upper bound enforced on nEffectCount, so
		/// pack works on a new object without setup.
		/// </summary>
		public CSMatchSyncNewSkillEffectSetReq() 
		{
			astEffectList = new CSNewSkillEffectSetData[3];
			for (int i = 0; i < 3; ++i)
			{
				astEffectList[i] = new CSNewSkillEffectSetData();
			}
		}
		
		public static readonly System.UInt32 BASEVERSION = 1;
		public static readonly System.UInt32 CURRVERSION = 634;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		
		/// <summary>
		/// Returns INVALID_BUFFER_PARAMETER for a null or empty array, or for a size beyond its
		/// length. Otherwise buffer and usedSize are replaced only after a successful pack.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref System.Byte[] buffer, System.Int32 size, ref System.Int32 usedSize, System.UInt32 cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, System.UInt32 cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			   
			// Example: a cutVer of 0, or one of 700, becomes 634, and 634 is what each entry's
			// pack receives.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			ret = destBuf.writeInt32((System.Int32)iSkillID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt16((System.Int16)nSkillPhase);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = destBuf.writeInt16((System.Int16)nEffectCount);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			// The count is checked against 0, against the fixed maximum 3, and against the array's
			// actual length, in that order. Each check has its own error code.
			if (0 > nEffectCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (3 < nEffectCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (astEffectList.Length < nEffectCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			
			// Just the first nEffectCount slots are written. With a count of 2 and three slots,
			// entry 2 stays off the wire.
			for (int i0 = 0; i0 < nEffectCount; ++i0)
			{
				ret = astEffectList[i0].pack(ref destBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			return ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref System.Byte[] buffer, System.Int32 size, ref System.Int32 usedSize, System.UInt32 cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
			// usedSize is set even after a failed unpack.
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, System.UInt32 cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			   
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			ret = srcBuf.readInt32(ref iSkillID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt16(ref nSkillPhase);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			ret = srcBuf.readInt16(ref nEffectCount);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			if (0 > nEffectCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (3 < nEffectCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The list is replaced by a new array whose length equals the received count, with
			// each slot constructed before it is unpacked. Code that held the old array keeps a
			// different object.
			astEffectList = new CSNewSkillEffectSetData[(int)nEffectCount];
			for (int idx=0; idx<(int)nEffectCount; ++idx)
			{
				astEffectList[idx] = new CSNewSkillEffectSetData();
			}
			for (int i0 = 0; i0 < nEffectCount; ++i0)
			{
				// Each entry reads its own fields with the same clamped cutVer, and the first
				// error is returned at once.
				ret = astEffectList[i0].unpack(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			return ret;
		}
	}
}
