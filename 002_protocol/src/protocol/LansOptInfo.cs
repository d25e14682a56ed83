/*
 * Serializes up to five LansOptScheme entries, preceded by their Int32 count, to and from the TDR
 * binary format. The buffer-level overloads wrap a byte array in a TdrWriteBuf or TdrReadBuf and
 * delegate to the stream-level overloads, which pass the clamped cutVer on to each entry. Pack
 * writes only the first iPlayLansCount entries, and unpack resizes the array to the count it
 * reads, so the count must always be written before the entries.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
#region LansOptInfo
    public class LansOptInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;

        public int iPlayLansCount;
        public LansOptScheme[] astLansOptDetail;

		public LansOptInfo()
		{
			// Five entries are preallocated so a fresh object can be packed with any count from 0
			// to 5.
			astLansOptDetail = new LansOptScheme[5];
			for (int i = 0; i < 5; ++i)
			{
				astLansOptDetail[i] = new LansOptScheme();
			}
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}


		#region Pack
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			// buffer and usedSize are updated only when packing succeeds.
			if (0 == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// 0 or a value above CURRVERSION selects version 1, the only layout this record has.
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = destBuf.writeInt32(iPlayLansCount);
			if (0 != iRet)
			{
				return iRet;
			}
			// The count is already in the stream when these checks run; a count of 6 fails with
			// TDR_ERR_REFER_SURPASS_COUNT and -1 with TDR_ERR_MINUS_REFER_VALUE.
			if (0 > iPlayLansCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (5 < iPlayLansCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Guards against an array left shorter by an earlier unpack, for example length 2 with
			// the count later set to 4.
			if (astLansOptDetail.Length < (iPlayLansCount))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

            for (int i1 = 0; i1 < iPlayLansCount; ++i1)
			{
				iRet = astLansOptDetail[i1].pack(ref destBuf, cutVer);
				if (0 != iRet)
				{
					return iRet;
				}
			}
			
			return iRet;
		}
		#endregion


		#region Unpack
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// usedSize reflects the reader position even when unpacking failed.
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}
		
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = srcBuf.readInt32(ref iPlayLansCount);
			if (0 != iRet)
			{
				return iRet;
			}
			if (0 > iPlayLansCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (5 < iPlayLansCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

            // The array is rebuilt to exactly the read count, so a count of 3 leaves three fresh
            // entries and drops any others.
            astLansOptDetail = new LansOptScheme[(int)iPlayLansCount];
			for (int i = 0; i < (iPlayLansCount); ++i)
			{
				astLansOptDetail[i] = new LansOptScheme();
			}

            for (int i1 = 0; i1 < iPlayLansCount; ++i1)
			{
				// Reading stops at the first failing entry, and its error code is returned
				// unchanged.
				iRet = astLansOptDetail[i1].unpack(ref srcBuf, cutVer);
				if (0 != iRet)
				{
					return iRet;
				}
			}
			
			return iRet;
		}
		
		#endregion
	}
#endregion
}
