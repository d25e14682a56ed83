/*
 * Converts friend-list replies, blacklist updates, friend recommendations and challenge-reward
 * results to and from byte buffers through the tsf4g TDR read and write buffers. Each class
 * follows one pattern. A byte-array pack or unpack entry checks the caller's array, wraps it in a
 * TdrWriteBuf or TdrReadBuf, and hands it to the buffer overload. That overload clamps the
 * requested cut version, then writes or reads the fields in declaration order and returns the
 * first non-success error code. Variable arrays travel as a 32-bit count followed by that many
 * elements, and the count is range-checked against a fixed capacity. Container classes pass their
 * clamped version down to each element, and fields tagged with a VERSION_ constant are on the wire
 * only when the cut version reaches that value.
 */
using System;
namespace protocol
{
	/// <summary>
	/// Friend list reply: a flag byte, a count of up to 200 FriendNewBaseInfo entries, and an
	/// invite countdown that exists only in layouts from version 365 on.
	/// </summary>
	public class CSGetFriendInfoListRsp : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable,  tsf4g_tdr_csharp.IUnpackable
	{
		//元数据信息
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Highest layout this type knows; a cut version of 0 or above it is treated as this value,
		/// and that clamped value is what each FriendNewBaseInfo element receives.
		/// </summary>
		public static readonly uint CURRVERSION = 658;

		//成员变量
		public byte bIsInnerFriend;
		/// <summary>
		/// Number of meaningful entries in astFriendBaseInfo; this count, not the array length,
		/// decides how many entries are packed, and it must stay in 0..200.
		/// </summary>
		public int iRoleNum;
		public FriendNewBaseInfo[] astFriendBaseInfo;

		//版本信息
		//获取邀请倒计时
		public int iOffInviteCD;
		/// <summary>
		/// Minimum cut version at which iOffInviteCD is on the wire: cutVer 300 omits it, while
		/// cutVer 0, clamped to 658, includes it.
		/// </summary>
		public static readonly uint VERSION_iOffInviteCD = 365;

		//构造函数
		public CSGetFriendInfoListRsp()
		{
			// Preallocates the full 200-slot capacity so a caller can fill entries and set
			// iRoleNum before packing without sizing the array; unpack later replaces it with an
			// array of exactly iRoleNum items.
			astFriendBaseInfo = new FriendNewBaseInfo[200];
			for (int i=0; i<200; ++i)
			{
				astFriendBaseInfo[i] = new FriendNewBaseInfo();
			}
		}

		/// <summary>
		/// Leaves every field as it is and only reports success; it does not reset the counts or
		/// the arrays.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		//打包
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Rejects a null or empty array and a size larger than the array, so the size handed
			// to TdrWriteBuf never exceeds the array length.
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
				
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack( ref destBuf, cutVer );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret )
			{
				// The caller's buffer and usedSize are assigned only on success; on any error
				// neither is touched.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}

		//打包
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// A cut version of 0 means the current layout, and a request newer than this type is
			// lowered to it, e.g. 900 becomes 658.
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = destBuf.writeUInt8( bIsInnerFriend );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
				
			ret = destBuf.writeInt32( iRoleNum );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}

			// The count is already written when these checks run, so a rejected count fails after
			// its bytes went into the write buffer; the byte-array wrapper then reports the error
			// without setting usedSize.
			if ( 0 > iRoleNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
		
			if ( 200 < iRoleNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Catches an array shorter than the count, for instance one left by an earlier unpack
			// of a smaller list: reusing such an object with a larger iRoleNum fails here instead
			// of indexing past the array.
			if ( astFriendBaseInfo.Length < iRoleNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i=0; i<iRoleNum; ++i)
			{
				// Elements get the already clamped cutVer, so a request for version 0 reaches them
				// as 658.
				ret = astFriendBaseInfo[i].pack( ref destBuf, cutVer );
				if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
				{
					return ret;
				}
			}

			// The write order must mirror unpack, which reads this field last under the same
			// version test; adding a field in between would shift it for both sides.
			if ( VERSION_iOffInviteCD <= cutVer )
			{
				ret = destBuf.writeInt32( iOffInviteCD );
				if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
				{
					return ret;
				}
			}

			return ret;
		}


		//解包
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack( ref srcBuf, cutVer );
			// usedSize is set even when unpacking fails, so it reports the reader position at the
			// point of the error.
			usedSize = srcBuf.getUsedSize();

			return ret;
		}


		//解包
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// Both sides must use the same cut version, because the set of fields read depends on
			// it exactly as the set written does.
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
				
			ret = srcBuf.readUInt8( ref bIsInnerFriend );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
				
			ret = srcBuf.readInt32( ref iRoleNum );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}

			if ( 0 > iRoleNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
		
			// The count is bounded to 200 before the allocation below, so a bad count read from
			// input cannot cause a large array.
			if ( 200 < iRoleNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
				
			// Rebuilds the array with exactly iRoleNum fresh entries, dropping the 200-slot array
			// and anything it held before.
			astFriendBaseInfo = new FriendNewBaseInfo[iRoleNum];
				for (int j=0; j<iRoleNum; ++j)
				{
					astFriendBaseInfo[j] = new FriendNewBaseInfo();
	
				}
	
			for (int i=0; i<iRoleNum; ++i)
			{
				// On an element error the method returns at once and leaves this object partly
				// updated: bIsInnerFriend, iRoleNum and the earlier entries already hold new
				// values.
				ret = astFriendBaseInfo[i].unpack( ref srcBuf, cutVer );
				if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
				{
					return ret;
				}
			}

			if ( VERSION_iOffInviteCD <= cutVer )
			{
				ret = srcBuf.readInt32( ref iOffInviteCD );
				if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
				{
					return ret;
				}
			}
			else
			{
				// Older layouts carry no countdown, so it is reset to 0 instead of keeping a value
				// from an earlier unpack into this object.
				iOffInviteCD = 0;
			}


			return ret;
		}

	}
	/// <summary>
	/// Blacklist entry: a 64-bit role id, then a name sent as a length-prefixed, zero-terminated
	/// byte string of at most 32 bytes including the terminator.
	/// </summary>
	public class CSBlackListItem : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable,  tsf4g_tdr_csharp.IUnpackable
	{
		//元数据信息
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Name capacity in bytes, terminator included; unpack grows szName up to this size and
		/// rejects anything longer.
		/// </summary>
		public static readonly uint LENGTH_szName = 32;

		//成员变量
		//玩家RoleID
		public ulong ullRoleId;
		//玩家昵称
		public byte[] szName;


		//构造函数
		public CSBlackListItem()
		{
			// Name buffer; pack sends the bytes up to the length cstrlen reports, followed by one
			// zero byte.
			szName = new byte[32];
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		//打包
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
				
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack( ref destBuf, cutVer );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret )
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}

		//打包
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = destBuf.writeUInt64( ullRoleId );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}

			// A 4-byte length slot is reserved first and filled afterwards, because the string's
			// encoded size is known only after it is written; iLenszName_pos keeps the slot's
			// position.
			int iLenszName_pos = destBuf.getUsedSize();
			ret = destBuf.reserve(sizeof(UInt32));
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
			int iBegin_szName = destBuf.getUsedSize();
			int str_szName_len = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName);
			// At most 31 name bytes pass, so that with the terminator appended below the encoded
			// string fits the 32-byte LENGTH_szName limit that the reader enforces.
			if (str_szName_len >= 32)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}

			ret = destBuf.writeCString(szName, str_szName_len);

			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
			// The terminator is written separately because the count passed to writeCString
			// excludes it.
			ret = destBuf.writeUInt8(0);
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}

			// Size is measured from just after the reserved slot, so it includes the terminator: a
			// name abc gives 3 + 1 = 4.
			uint uiszName_sz = (uint)(destBuf.getUsedSize()-iBegin_szName);

			// Fills the slot reserved earlier at its remembered position with that size.
			ret = destBuf.writeUInt32(uiszName_sz,iLenszName_pos);
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
	
			return ret;
		}


		//解包
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();

			return ret;
		}


		//解包
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
				
			ret = srcBuf.readUInt64( ref ullRoleId );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
				
			// Length prefix as pack wrote it, terminator included.
			uint uiszName_sz = 0;
			ret = srcBuf.readUInt32(ref uiszName_sz);
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
			// Checked before any allocation: a prefix larger than the remaining input fails as a
			// short read, so an oversized value cannot cause a large array.
			if (uiszName_sz > srcBuf.getLeftSize()) 
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			else if (uiszName_sz > szName.GetLength(0))
			{
				// szName only grows here, never shrinks; with the default 32-byte array this
				// branch runs only if szName was replaced by a shorter array, and it still accepts
				// no more than 32 bytes.
				if (uiszName_sz <= LENGTH_szName)
				{
					szName = new byte[uiszName_sz];
				}
				else
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A zero length is rejected because at least the terminator must be present, and the
			// unsigned index uiszName_sz-1 below would otherwise wrap.
			if (1 > uiszName_sz)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szName, (int)uiszName_sz);
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}

			// The last byte read must be the terminator that pack appends.
			if (szName[uiszName_sz-1] != 0)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			// The name must hold no zero before its end: for prefix 4 and bytes a,b,c,0 cstrlen
			// gives 3 and 3+1 matches, but a,0,c,0 gives 1+1 = 2 and is rejected.
			int utf8_len_szName = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName)+1;
			if (uiszName_sz != utf8_len_szName)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			return ret;
		}

	}
	/// <summary>
	/// Blacklist update: a count and up to 100 CSBlackListItem entries, both on the wire only in
	/// layouts from version 365.
	/// </summary>
	public class CSUpdateBlackList : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable,  tsf4g_tdr_csharp.IUnpackable
	{
		//元数据信息
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// CURRVERSION equals VERSION_iNum, so a cut version of 0 selects the layout that carries
		/// the list.
		/// </summary>
		public static readonly uint CURRVERSION = 365;

		//成员变量
		public int iNum;
		/// <summary>
		/// Preallocated to 100 entries by the constructor; unpack replaces it with exactly iNum
		/// entries.
		/// </summary>
		public CSBlackListItem[] astList;

		//版本信息
		public static readonly uint VERSION_iNum = 365;

		//构造函数
		public CSUpdateBlackList()
		{
			astList = new CSBlackListItem[100];
			for (int i=0; i<100; ++i)
			{
				astList[i] = new CSBlackListItem();
			}
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		//打包
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
				
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack( ref destBuf, cutVer );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret )
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}

		//打包
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Below version 365 neither the count nor the entries are written. The reader then
			// assumes zero entries.
			if ( VERSION_iNum <= cutVer )
			{
				ret = destBuf.writeInt32( iNum );
				if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
				{
					return ret;
				}
			}

			// These range checks run whether or not the count was written, so even a layout below
			// 365 fails on a negative iNum or one above 100.
			if ( 0 > iNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
		
			if ( 100 < iNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if ( astList.Length < iNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Elements receive cutVer of at most 365, which CSBlackListItem lowers to its own
			// CURRVERSION of 1.
			for (int i=0; VERSION_iNum <= cutVer && i<iNum; ++i)
			{
				ret = astList[i].pack( ref destBuf, cutVer );
				if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
				{
					return ret;
				}
			}

			return ret;
		}


		//解包
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();

			return ret;
		}


		//解包
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reader and writer must apply this same version test, otherwise one side would read
			// the count where the other wrote entries.
			if ( VERSION_iNum <= cutVer )
			{
				ret = srcBuf.readInt32( ref iNum );
				if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
				{
					return ret;
				}
			}
			else
			{
				// With no count on the wire iNum is forced to 0, so the array below is rebuilt
				// empty and nothing more is read.
				iNum = 0;
			}

			if ( 0 > iNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
		
			if ( 100 < iNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
				
			// iNum is already bounded to 100, which limits what a received count can allocate;
			// earlier entries are discarded.
			astList = new CSBlackListItem[iNum];
				for (int j=0; j<iNum; ++j)
				{
					astList[j] = new CSBlackListItem();
	
				}
	
			for (int i=0; i<iNum; ++i)
			{
				ret = astList[i].unpack( ref srcBuf, cutVer );
				if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
				{
					return ret;
				}
			}

			return ret;
		}

	}
	/// <summary>
	/// Friend recommendation result: a count and up to 15 FriendNewBaseInfo entries, with no
	/// version-dependent fields of its own.
	/// </summary>
	public class CSFriRecommendResData : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable,  tsf4g_tdr_csharp.IUnpackable
	{
		//元数据信息
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// No field here is versioned, but this value is the ceiling passed to each
		/// FriendNewBaseInfo, so a cut version of 0 reaches them as 658.
		/// </summary>
		public static readonly uint CURRVERSION = 658;

		//成员变量
		public int iNum;
		public FriendNewBaseInfo[] astFriendBaseInfo;


		//构造函数
		public CSFriRecommendResData()
		{
			// Fifteen prebuilt entries let a caller fill the list and set iNum without allocating;
			// unpack replaces the array with one of exactly iNum entries.
			astFriendBaseInfo = new FriendNewBaseInfo[15];
			for (int i=0; i<15; ++i)
			{
				astFriendBaseInfo[i] = new FriendNewBaseInfo();
			}
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		//打包
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
				
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack( ref destBuf, cutVer );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret )
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}

		//打包
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = destBuf.writeInt32( iNum );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}

			if ( 0 > iNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
		
			if ( 15 < iNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Fails instead of indexing past the array when an earlier unpack left fewer entries
			// than iNum now claims.
			if ( astFriendBaseInfo.Length < iNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i=0; i<iNum; ++i)
			{
				ret = astFriendBaseInfo[i].pack( ref destBuf, cutVer );
				if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
				{
					return ret;
				}
			}

			return ret;
		}


		//解包
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();

			return ret;
		}


		//解包
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
				
			ret = srcBuf.readInt32( ref iNum );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}

			if ( 0 > iNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
		
			if ( 15 < iNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
				
			// The count was bounded to 15 above, so this allocation stays within the declared
			// capacity.
			astFriendBaseInfo = new FriendNewBaseInfo[iNum];
				for (int j=0; j<iNum; ++j)
				{
					astFriendBaseInfo[j] = new FriendNewBaseInfo();
	
				}
	
			for (int i=0; i<iNum; ++i)
			{
				ret = astFriendBaseInfo[i].unpack( ref srcBuf, cutVer );
				if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
				{
					return ret;
				}
			}

			return ret;
		}

	}
	/// <summary>
	/// One reward line: three 32-bit integers in the fixed order iItemId, iRevId, iItemNum, with no
	/// count, string or version-dependent field.
	/// </summary>
	public class CSFriendTopAwardItem : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable,  tsf4g_tdr_csharp.IUnpackable
	{
		//元数据信息
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		//成员变量
		public int iItemId;
		public int iRevId;
		public int iItemNum;


		//构造函数
		public CSFriendTopAwardItem()
		{
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		//打包
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
				
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack( ref destBuf, cutVer );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret )
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}

		//打包
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// This order must match unpack, which reads the same three fields in the same
			// sequence; reordering either side swaps the values on the other.
			ret = destBuf.writeInt32( iItemId );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
				
			ret = destBuf.writeInt32( iRevId );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
				
			ret = destBuf.writeInt32( iItemNum );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}

			return ret;
		}


		//解包
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();

			return ret;
		}


		//解包
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
				
			// A short buffer fails at whichever field runs out, and the fields before it keep
			// their newly read values.
			ret = srcBuf.readInt32( ref iItemId );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
				
			ret = srcBuf.readInt32( ref iRevId );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
				
			ret = srcBuf.readInt32( ref iItemNum );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}

			return ret;
		}

	}
	/// <summary>
	/// Challenge ranking reward: a 32-bit place, then a count and up to 5 CSFriendTopAwardItem
	/// entries.
	/// </summary>
	public class CSFriendChlgTopAwardResData : tsf4g_csharp_interface , tsf4g_tdr_csharp.IPackable,  tsf4g_tdr_csharp.IUnpackable
	{
		//元数据信息
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		//成员变量
		public int iPlace;
		/// <summary>
		/// Number of astItemList entries to send; it must lie in 0..5 and be no larger than the
		/// array.
		/// </summary>
		public int iItemNum;
		public CSFriendTopAwardItem[] astItemList;


		//构造函数
		public CSFriendChlgTopAwardResData()
		{
			// Five preallocated items match the maximum count; after unpack the array holds
			// exactly iItemNum items.
			astItemList = new CSFriendTopAwardItem[5];
			for (int i=0; i<5; ++i)
			{
				astItemList[i] = new CSFriendTopAwardItem();
			}
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		//打包
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
				
			tsf4g_tdr_csharp.TdrError.ErrorType ret = pack( ref destBuf, cutVer );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret )
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}

		//打包
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = destBuf.writeInt32( iPlace );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
				
			ret = destBuf.writeInt32( iItemNum );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}

			// For example, iItemNum 3 writes the place, the count 3, then items 0..2, each as
			// three int32 fields; iItemNum 6 fails here after the count was written.
			if ( 0 > iItemNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
		
			if ( 5 < iItemNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if ( astItemList.Length < iItemNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i=0; i<iItemNum; ++i)
			{
				// This type and the item type both have CURRVERSION 1, so every item is packed
				// with cutVer 1.
				ret = astItemList[i].pack( ref destBuf, cutVer );
				if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
				{
					return ret;
				}
			}

			return ret;
		}


		//解包
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();

			return ret;
		}


		//解包
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
				
			ret = srcBuf.readInt32( ref iPlace );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
				
			ret = srcBuf.readInt32( ref iItemNum );
			if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}

			if ( 0 > iItemNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
		
			if ( 5 < iItemNum )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
				
			// Rebuilding the array means entries beyond iItemNum from a previous message do not
			// survive the unpack.
			astItemList = new CSFriendTopAwardItem[iItemNum];
				for (int j=0; j<iItemNum; ++j)
				{
					astItemList[j] = new CSFriendTopAwardItem();
	
				}
	
			for (int i=0; i<iItemNum; ++i)
			{
				// A failure stops at that item; iPlace, iItemNum and the items before it keep
				// their newly read values.
				ret = astItemList[i].unpack( ref srcBuf, cutVer );
				if ( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
				{
					return ret;
				}
			}

			return ret;
		}

	}
}
