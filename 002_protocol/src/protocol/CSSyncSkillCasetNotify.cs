/*
 * Encodes a message whose layout depends on cutVer. A ushort character id, a uint skill id and a
 * ushort target id are always present. A uint serial number is added from version 191, and a
 * CSVector3f position from version 217. pack and unpack apply the same version tests and no
 * version number travels with the data, so the reader must pass the cutVer the writer used. On
 * unpack, fields too new for cutVer get fallback values instead of being read.
 */
using System;

namespace protocol
{
[Serializable]
public class CSSyncSkillCasetNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable
, tsf4g_tdr_csharp.IUnpackable
{
	public ushort wCharaterId;
	public uint dwSkillID;
	public ushort wTargetID;
	public uint dwSerialNumber;
	/// <summary>
	/// Created in the constructor so pack and unpack can call into it without a null check.
	/// </summary>
	public CSVector3f stTargetPosition;
		public CSSyncSkillCasetNotify()
		{
			stTargetPosition = new CSVector3f();
		}
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// CURRVERSION equals the newest field's version, so a cutVer of 0 or above 217 selects the
		/// full layout.
		/// </summary>
		public static readonly uint CURRVERSION = 217;
		public static readonly uint VERSION_dwSerialNumber = 191;
		public static readonly uint VERSION_stTargetPosition = 217;
		    public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
    {
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return ret;
    }
            /// <summary>
            /// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or when size
            /// exceeds the array. Otherwise it hands buffer and usedSize back only on success.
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
			// For example, cutVer 200 writes the serial number but not the position, cutVer 150
			// writes only the first three fields, and 0 or 217 writes all five.
			if (VERSION_dwSerialNumber <= cutVer)
			{
				ret = destBuf.writeUInt32( dwSerialNumber ); 
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			if (VERSION_stTargetPosition <= cutVer)
			{
				// The position is packed into the same buffer with the same cutVer, directly after
				// the serial number.
				ret = stTargetPosition.pack( ref destBuf,cutVer );
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}



			return ret;
		}
        /// <summary>
        /// usedSize is set even when decoding fails, so it shows where reading stopped.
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
			// Must mirror pack's test exactly. If the writer used 217 and the reader 200, the
			// position bytes would be left unread.
			if (VERSION_dwSerialNumber <= cutVer)
			{
				ret = srcBuf.readUInt32( ref dwSerialNumber ); 
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			else
			{
				// Not present at this cutVer, so the field is reset to 0 instead of keeping a
				// value from an earlier message.
				dwSerialNumber = 0U; 
			}
			if (VERSION_stTargetPosition <= cutVer)
			{
				ret = stTargetPosition.unpack( ref srcBuf,cutVer );
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			else
			{
				// Below version 217 the position is not read. Its construct() result is returned
				// like a read error would be.
				ret = stTargetPosition.construct();
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}


			return ret;
		}
}
}
