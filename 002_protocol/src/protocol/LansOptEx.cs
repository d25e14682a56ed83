/*
 * Defines five fixed-layout TDR records that each serialize themselves field by field into a
 * TdrWriteBuf and back from a TdrReadBuf. LansBriefEx, LansOptKOFBrief and LmtTimeFreeLans hold
 * only Int32 fields. LansOptInfoEx writes an Int32 count followed by that many LansBriefEx
 * entries, while PVPLansOptKOF always writes five LansOptKOFBrief entries and then, for cutVer 637
 * or higher, one more Int32. Every class has the same pair of buffer-level overloads that wrap a
 * byte array and delegate to the stream-level overloads, and each container passes its clamped
 * cutVer down to its entries.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
#region LansBriefEx
    public class LansBriefEx : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
		/// <summary>
		/// BASEVERSION and CURRVERSION are both 1, so every accepted cutVer is clamped to 1 and the
		/// layout has no version-dependent fields.
		/// </summary>
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;

        public int iLansID;
        public int iWeaponID;

		
		//  construct for cs
		public LansBriefEx()
		{
		}

		//// construct
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		#region Pack
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, Int32 size, ref Int32 usedSize, UInt32 cutVer)
		{
			// Rejects a null or empty array, or a size that would run past its end, before any
			// writer exists.
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			// The caller's buffer and usedSize are updated only on success; a failed pack leaves
			// usedSize as passed in.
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
			// 0 or any value above CURRVERSION means the current layout.
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

            // Two Int32 values in declaration order; unpack reads them back in the same order, so
            // swapping either side would exchange the two IDs.
            iRet = destBuf.writeInt32(iLansID);
			if (0 != iRet)
			{
				return iRet;
			}

            iRet = destBuf.writeInt32(iWeaponID);
			if (0 != iRet)
			{
				return iRet;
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
			// usedSize is assigned whether or not unpack succeeded.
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
		
			iRet = srcBuf.readInt32(ref iLansID);
			if (0 != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref iWeaponID);
			if (0 != iRet)
			{
				return iRet;
			}
			return iRet;
		}
		#endregion
	}
#endregion

#region LansOptInfoEx
    public class LansOptInfoEx : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;

        /// <summary>
        /// The count is a signed Int32 on the wire, which is why both pack and unpack test it for
        /// negative values as well as for the limit of 5.
        /// </summary>
        public int iPlayLansCount;/*该玩家已经开启的天赋个数*/
		public LansBriefEx[] astLansOptDetailEx;

		
		//  construct for cs
		public LansOptInfoEx()
		{
			// Five entries are preallocated so a fresh object can be packed with any count from 0
			// to 5.
			astLansOptDetailEx = new LansBriefEx[5];
			for (int i = 0; i < 5; ++i)
			{
				astLansOptDetailEx[i] = new LansBriefEx();
			}
		}

		//// construct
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
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

            // The count is written before it is range-checked; the buffer-level pack then reports
            // the failure without updating usedSize.
            iRet = destBuf.writeInt32(iPlayLansCount);
			if (0 != iRet)
			{
				return iRet;
			}
			// A negative count and a count above 5 give different error codes; for a count of 2
			// the stream holds the count followed by two LansBriefEx records.
			if (0 > iPlayLansCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (5 < iPlayLansCount)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// After an unpack the array may be shorter than 5, so a count raised later beyond its
			// length fails here rather than indexing past the end.
			if (astLansOptDetailEx.Length < (iPlayLansCount))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

            // Each entry receives the clamped cutVer of this record rather than the caller's
            // original value.
            for (int i1 = 0; i1 < iPlayLansCount; ++i1)
			{
				iRet = astLansOptDetailEx[i1].pack(ref destBuf, cutVer);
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

            // The array is replaced with exactly iPlayLansCount fresh entries; reading a count of
            // 0 leaves an empty array, and any earlier entries are discarded.
            astLansOptDetailEx = new LansBriefEx[(int)iPlayLansCount];
			for (int i = 0; i < (iPlayLansCount); ++i)
			{
				astLansOptDetailEx[i] = new LansBriefEx();
			}

            for (int i1 = 0; i1 < iPlayLansCount; ++i1)
			{
				// Stops at the first entry that fails, leaving the earlier entries filled and the
				// rest at their default values.
				iRet = astLansOptDetailEx[i1].unpack(ref srcBuf, cutVer);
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

#region LansOptKOF
/// <summary>
/// Same wire shape as LansBriefEx, two Int32 values, but a separate type used as the fixed-size
/// element of PVPLansOptKOF.
/// </summary>
public class LansOptKOFBrief : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;

    public int iLansID;
	public int iLansWeaponID;

	
	//  construct for cs
	public LansOptKOFBrief()
	{
	}

	//// construct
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
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

        // iLansID is written first and iLansWeaponID second, matching the read order in unpack.
        iRet = destBuf.writeInt32(iLansID);
		if (0 != iRet)
		{
			return iRet;
		}

        iRet = destBuf.writeInt32(iLansWeaponID);
		if (0 != iRet)
		{
			return iRet;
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
	
		iRet = srcBuf.readInt32(ref iLansID);
		if (0 != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iLansWeaponID);
		if (0 != iRet)
		{
			return iRet;
		}
		return iRet;
	}
	#endregion
}

public class PVPLansOptKOF : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public static readonly UInt32 BASEVERSION = 1;
    /// <summary>
    /// CURRVERSION equals VERSION_iSubWeaponID, so the newest layout includes iSubWeaponID and any
    /// cutVer from 1 to 636 leaves it out.
    /// </summary>
    public static readonly UInt32 CURRVERSION = 637;
    public static readonly UInt32 VERSION_iSubWeaponID = 637;

    /// <summary>
    /// The list has no count on the wire; pack and unpack always process exactly five entries, so
    /// the array must hold at least five.
    /// </summary>
    public LansOptKOFBrief[] astLansOptKOFList;
	public int iSubWeaponID;

	
	//  construct for cs
	public PVPLansOptKOF()
	{
		// Unlike the counted lists, this array is filled once here and is reused by unpack rather
		// than reallocated.
		astLansOptKOFList = new LansOptKOFBrief[5];
		for (int i = 0; i < 5; ++i)
		{
			astLansOptKOFList[i] = new LansOptKOFBrief();
		}
	}

	//// construct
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
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

        // All five entries are written, including ones the caller never set, which go out with
        // their default values of 0.
        for (int i1 = 0; i1 < 5; ++i1)
		{
			iRet = astLansOptKOFList[i1].pack(ref destBuf, cutVer);
			if (0 != iRet)
			{
				return iRet;
			}
		}

		// A field added in version 637: with cutVer 0 or 637 the output is five entries plus this
		// Int32, while with cutVer 600 only the five entries are written.
		if (VERSION_iSubWeaponID <= cutVer)
		{
            iRet = destBuf.writeInt32(iSubWeaponID);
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
	
        // Unpack reads into the existing five objects in place, so a failure part way through
        // leaves a mix of new and previous values.
        for (int i1 = 0; i1 < 5; ++i1)
		{
			iRet = astLansOptKOFList[i1].unpack(ref srcBuf, cutVer);
			if (0 != iRet)
			{
				return iRet;
			}
		}

		// The reader must use the same cutVer as the writer, or this optional Int32 is read from
		// bytes that are not there or is left in the stream.
		if (VERSION_iSubWeaponID <= cutVer)
		{
			iRet = srcBuf.readInt32(ref iSubWeaponID);
			if (0 != iRet)
			{
				return iRet;
			}
		}
		else
		{
			// Older layouts carry no sub-weapon value, so it is reset to 0 instead of keeping what
			// an earlier unpack stored.
			iSubWeaponID = 0;
		}
		return iRet;
	}
	#endregion
}
#endregion


	#region LmtTimeFreeLans
public class LmtTimeFreeLans : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;

    /// <summary>
    /// Four Int32 fields with no counts or version-dependent parts, so the record always has the
    /// same size.
    /// </summary>
    public int iLansID;
	public int iResID;
	public int iRevID;
	public int iLeftTime;

	
	//  construct for cs
	public LmtTimeFreeLans()
	{
	}

	//// construct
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
		// With CURRVERSION 1 every cutVer passes the base check and is clamped to 1.
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

        iRet = destBuf.writeInt32(iLansID);
		if (0 != iRet)
		{
			return iRet;
		}

        iRet = destBuf.writeInt32(iResID);
		if (0 != iRet)
		{
			return iRet;
		}

        iRet = destBuf.writeInt32(iRevID);
		if (0 != iRet)
		{
			return iRet;
		}

        // iLeftTime is written last; unpack reads the four fields in the same order.
        iRet = destBuf.writeInt32(iLeftTime);
		if (0 != iRet)
		{
			return iRet;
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
		// usedSize is filled even on failure, so callers must check the returned code before
		// trusting it.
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
	
		iRet = srcBuf.readInt32(ref iLansID);
		if (0 != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iResID);
		if (0 != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iRevID);
		if (0 != iRet)
		{
			return iRet;
		}

		// A short buffer fails on whichever read runs out first, leaving the earlier fields
		// already overwritten.
		iRet = srcBuf.readInt32(ref iLeftTime);
		if (0 != iRet)
		{
			return iRet;
		}
		return iRet;
	}
	#endregion
}
#endregion
}
