/*
 * Packs and unpacks a message holding a skill id, a skill phase and a variable-length list of at
 * most three CSNewSkillEffectSetData entries, whose length is given by nEffectCount. The count
 * goes on the wire before the entries, and only the first nEffectCount array slots are written or
 * read. No field is version-gated; cutVer is only clamped and passed to each entry. Unpacking
 * replaces the array with one sized to the received count, which limits what a later pack of the
 * same object may use as its count.
 */
using System;

namespace protocol
{
	public class CSMatchSyncNewSkillEffectSetNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public System.Int32 iSkillID;
		public System.Int16 nSkillPhase;
		public System.Int16 nEffectCount;
		public CSNewSkillEffectSetData[] astEffectList;
		
		/// <summary>
		/// Starts with three allocated entries, the most the count checks allow, so a fresh object
		/// can be packed with any count from 0 to 3.
		/// </summary>
		public CSMatchSyncNewSkillEffectSetNotify() 
		{
			astEffectList = new CSNewSkillEffectSetData[3];
			for (int i = 0; i < 3; ++i)
			{
				astEffectList[i] = new CSNewSkillEffectSetData();
			}
		}
		
		public static readonly System.UInt32 BASEVERSION = 1;
		/// <summary>
		/// With no VERSION_ constants, CURRVERSION here only sets the upper clamp for cutVer.
		/// </summary>
		public static readonly System.UInt32 CURRVERSION = 634;
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		
		/// <summary>
		/// Packs into a write buffer limited to size bytes. buffer and usedSize are updated only
		/// when packing succeeds.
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
			// Count rules: a negative count fails with MINUS_REFER_VALUE, one above 3 with
			// REFER_SURPASS_COUNT, and one above the array's current length with
			// VAR_ARRAY_CONFLICT. Example: after unpacking a count of 1 the array has length 1, so
			// setting nEffectCount to 2 and packing fails until the array is replaced.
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
			
			// Only entries 0 to nEffectCount-1 are packed and any extra slots are ignored. A count
			// of 0 writes just the 8-byte header (4+2+2).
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
			// usedSize is assigned whether or not unpacking succeeded.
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
			// The array is reallocated to exactly the received count, and every slot is filled
			// before anything is unpacked into it. A count of 0 leaves an empty array.
			astEffectList = new CSNewSkillEffectSetData[(int)nEffectCount];
			for (int idx=0; idx<(int)nEffectCount; ++idx)
			{
				astEffectList[idx] = new CSNewSkillEffectSetData();
			}
			for (int i0 = 0; i0 < nEffectCount; ++i0)
			{
				// Entries are read in order, and the first one that fails stops unpacking, so
				// later slots keep their freshly constructed state.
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
