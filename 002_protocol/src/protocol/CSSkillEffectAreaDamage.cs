/*
 * Encodes a list of up to 100 damage entries as an int count followed by each entry's own
 * encoding, and decodes it back. pack writes iTargetCount, checks it against 0..100 and against
 * the array's length, then has each CSSkillEffectDamage pack itself into the same write buffer.
 * unpack reads the count, applies the same range check, rebuilds the array at exactly that length
 * and has each new entry read itself from the shared read buffer. The byte[] overloads only
 * validate the array and size and wrap it in a TDR buffer.
 */
using System;

namespace protocol
{
[Serializable]
public class CSSkillEffectAreaDamage : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable
, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// Only the first iTargetCount entries are sent or received, and the rest of astTargetList is
	/// ignored by pack.
	/// </summary>
	public int iTargetCount;
	public CSSkillEffectDamage [] astTargetList;
		public CSSkillEffectAreaDamage()
		{
			// Allocates all 100 entries up front so callers can fill slots directly. After an
			// unpack, the array holds only iTargetCount entries.
			astTargetList = new CSSkillEffectDamage[100];
			for( int i = 0; i < 100; ++i )
			{
				astTargetList[i] = new CSSkillEffectDamage();
			}
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		    public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
    {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }
            public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
        {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || cutVer > CURRVERSION ) 
			{
				cutVer = CURRVERSION;
			}
			if ( cutVer < BASEVERSION )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The count is written before it is range-checked, then the entries follow with no
			// separator between them.
			ret = destBuf.writeInt32( iTargetCount ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// For example, 120 fails with TDR_ERR_REFER_SURPASS_COUNT, while 50 against a 40-entry
			// array left by a previous unpack fails with TDR_ERR_VAR_ARRAY_CONFLICT.
			if( iTargetCount < 0 )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if(  iTargetCount > 100 )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if(iTargetCount > astTargetList.Length ) 
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			for (int i=0;i<iTargetCount;++i)
			{
				ret = astTargetList[i].pack( ref destBuf,cutVer );
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}



			return ret;
		}
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            // usedSize is updated even on a failed unpack, and counts the bytes read before the
            // error.
            usedSize = srcBuf.getUsedSize();

            return ret;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if( cutVer == 0 || cutVer > CURRVERSION ) 
			{
				cutVer = CURRVERSION;
			}
			if ( cutVer < BASEVERSION )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32( ref iTargetCount ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if( iTargetCount < 0 )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if(  iTargetCount > 100 )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Every slot is created before any is decoded. If decoding stops at one entry, the
			// later entries are empty objects, not null.
			astTargetList = new CSSkillEffectDamage[iTargetCount];
			for (int i=0; i < iTargetCount;++i)	
			{
				astTargetList[i] = new CSSkillEffectDamage();
			}
			for (int i=0;i<iTargetCount;++i)
			{
				ret = astTargetList[i].unpack( ref srcBuf,cutVer );
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}


			return ret;
		}
}
}
