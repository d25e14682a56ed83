/*
 * Carries a single int stage value and converts it to and from a TDR byte buffer. The byte[] pack
 * and unpack overloads check the array and size, wrap it in a TDR write or read buffer, and pass
 * it to the buffer overloads. Those overloads normalize cutVer and then write or read the one
 * field.
 */
using System;

namespace protocol
{
[Serializable]
public class CSSkillEffectSkillBreak : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable
, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// The only encoded field, so a packed message holds just this one int.
	/// </summary>
	public int iToStage;
		public CSSkillEffectSkillBreak()
		{
		}
		/// <summary>
		/// Both versions are 1, so there is one layout and cutVer only needs normalizing.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		    public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
    {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }
            /// <summary>
            /// On success, buffer is replaced by the writer's start pointer and usedSize by the
            /// bytes written. On failure, both stay as the caller passed them.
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
			// Any cutVer of 0, or one greater than CURRVERSION, is treated as CURRVERSION, here 1.
			if( cutVer == 0 || cutVer > CURRVERSION ) 
			{
				cutVer = CURRVERSION;
			}
			if ( cutVer < BASEVERSION )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = destBuf.writeInt32( iToStage ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			return ret;
		}
        /// <summary>
        /// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or when size is
        /// larger than the array.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            // Set even when the read fails, so the caller can see how much input was consumed.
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

			// The stage is read into the field in place, and a read error is returned unchanged.
			ret = srcBuf.readInt32( ref iToStage ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			return ret;
		}
}
}
