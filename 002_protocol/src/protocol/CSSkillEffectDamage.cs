/*
 * Packs and unpacks one damage entry as three fields in fixed order: an int amount, an int type
 * and a ushort target id. CSSkillEffectAreaDamage writes and reads these entries one after another
 * in a single shared buffer. The encoding therefore carries no length or version marker of its
 * own, and the reader must use the same field order and cutVer as the writer.
 */
using System;

namespace protocol
{
[Serializable]
public class CSSkillEffectDamage : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable
, tsf4g_tdr_csharp.IUnpackable
{
	public int iDamage;
	public int iDamageType;
	public ushort wTargetID;
		public CSSkillEffectDamage()
		{
		}
		/// <summary>
		/// With both versions at 1, the cutVer checks below only turn 0 or larger values into 1,
		/// and the layout never changes.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		    public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
    {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }
            /// <summary>
            /// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or when size
            /// exceeds the array, before any encoding happens.
            /// </summary>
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

			// Writes stop at the first error, and fields written before it stay in the buffer.
			ret = destBuf.writeInt32( iDamage ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt32( iDamageType ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// The target id goes last, as a ushort, so unpack must read it last as well.
			ret = destBuf.writeUInt16( wTargetID ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			return ret;
		}
        /// <summary>
        /// Wraps the first size bytes in a read buffer and sets usedSize whatever the result, so a
        /// caller can tell how much input was consumed.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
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

			// A failed read returns at once, so the fields after it keep whatever values the
			// object held before this call.
			ret = srcBuf.readInt32( ref iDamage ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iDamageType ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readUInt16( ref wTargetID ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			return ret;
		}
}
}
