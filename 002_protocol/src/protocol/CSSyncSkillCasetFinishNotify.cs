/*
 * Encodes a message of three fields in fixed order, a ushort character id, a uint skill id and a
 * ushort target id, and decodes it back. The byte[] overloads validate the array and size and wrap
 * it in a TDR buffer. The buffer overloads normalize cutVer and walk the fields, returning the
 * first error they meet.
 */
using System;

namespace protocol
{
[Serializable]
public class CSSyncSkillCasetFinishNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable
, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// These three fields are also the first three of CSSyncSkillCasetNotify, with the same order
	/// and types. This type adds no version-gated fields after them.
	/// </summary>
	public ushort wCharaterId;
	public uint dwSkillID;
	public ushort wTargetID;
		public CSSyncSkillCasetFinishNotify()
		{
		}
		/// <summary>
		/// Both versions are 1, so every cutVer yields the same three-field layout.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		    public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
    {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }
            /// <summary>
            /// Rejects a null or empty array, or a size beyond the array's length. buffer and
            /// usedSize are changed only when packing succeeds.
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

			// unpack reads character id, skill id and target id in exactly this sequence, and
			// nothing in the data marks which field is which.
			ret = destBuf.writeUInt16( wCharaterId ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeUInt32( dwSkillID ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeUInt16( wTargetID ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}


			return ret;
		}
        /// <summary>
        /// Unlike pack, this reports usedSize even after a failed decode.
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

			// On an early failure, the remaining fields keep whatever values the object held
			// before.
			ret = srcBuf.readUInt16( ref wCharaterId ); 
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readUInt32( ref dwSkillID ); 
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
