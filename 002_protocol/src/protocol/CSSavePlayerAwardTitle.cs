/*
 * Defines the message classes for award, daily-award and title requests and responses, and turns
 * each one into bytes and back through TdrWriteBuf and TdrReadBuf. Every class has two pack
 * overloads and two unpack overloads. The byte-array overloads check the array, wrap it in a
 * buffer and call the buffer overloads, which settle cutVer and then write or read the fields in
 * declaration order. Scalar fields travel as Int32 values, and TitleInfo values delegate to their
 * own pack and unpack with the same cutVer. For each class, pack and unpack must visit the fields
 * in the same order, or a reader will take one field's bytes as another's.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// Wire layout is iEno followed by iSuccessNum, and nothing else; a reader that expects more
	/// fields would fail or run past this message.
	/// </summary>
	[Serializable]
	public class CSSavePlayerGetAwardRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iEno;
		public int iSuccessNum;
		public CSSavePlayerGetAwardRsp()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Returns TDR_NO_ERROR and changes no field, so any values set earlier are kept.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			return terrno;
		}
		/// <summary>
		/// Packs into a caller-supplied array; size is how many bytes of it may be used, and on
		/// success usedSize receives the count actually written.
		/// </summary>
		public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size, 
			ref int usedSize, 
			uint cutVer)
		{
			// Rejects a null array, an empty array, or a size larger than the array; a size of 0
			// with a non-empty array gets past this check.
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == terr)
			{
				// buffer and usedSize are assigned only when packing succeeded, so on any error
				// the caller's usedSize keeps its old value.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public TdrError.ErrorType pack(
			ref TdrWriteBuf  destBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0 or one above CURRVERSION becomes CURRVERSION; with CURRVERSION 1, both
			// 0 and 5 become 1.
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			// After the clamp, a version below BASEVERSION is refused before any byte is written.
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// iEno must go first because unpack reads it first; each write returns early on the
			// first failure, leaving earlier fields already in the buffer.
			terrno = destBuf.writeInt32(this.iEno);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			terrno = destBuf.writeInt32(this.iSuccessNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			return terrno;
		}
		/// <summary>
		/// Mirror of the byte-array pack: wraps the first size bytes for reading and fills this
		/// object's fields from them.
		/// </summary>
		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
			// usedSize is set whether or not unpack succeeded, so after an error it shows how far
			// reading got before stopping.
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public TdrError.ErrorType unpack(
			ref TdrReadBuf  srcBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reads in the same order pack writes; a failed read returns at once, and fields not
			// yet reached keep their previous values.
			terrno = srcBuf.readInt32(ref this.iEno);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			terrno = srcBuf.readInt32(ref this.iSuccessNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			return terrno;
		}
	}
}
namespace protocol
{
	/// <summary>
	/// Carries only iDay as a single Int32, with the same version clamp and buffer checks as the
	/// other messages.
	/// </summary>
	[Serializable]
	public class CSSavePlayerGetDailyAwardReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iDay;
		public CSSavePlayerGetDailyAwardReq()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			return terrno;
		}
		public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size, 
			ref int usedSize, 
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == terr)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public TdrError.ErrorType pack(
			ref TdrWriteBuf  destBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The only field on the wire; a failed write is returned directly as the result.
			terrno = destBuf.writeInt32(this.iDay);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			return terrno;
		}
		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public TdrError.ErrorType unpack(
			ref TdrReadBuf  srcBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Fills iDay from the next Int32 in the buffer; on failure iDay is left as it was.
			terrno = srcBuf.readInt32(ref this.iDay);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			return terrno;
		}
	}
}
namespace protocol
{
	/// <summary>
	/// Wire layout is iEno then iDay; it has the same shape as CSSavePlayerGetAwardRsp, with iDay
	/// in the second slot.
	/// </summary>
	[Serializable]
	public class CSSavePlayerGetDailyAwardRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iEno;
		public int iDay;
		public CSSavePlayerGetDailyAwardRsp()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			return terrno;
		}
		public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size, 
			ref int usedSize, 
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == terr)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public TdrError.ErrorType pack(
			ref TdrWriteBuf  destBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Written in the same order that unpack below reads, iEno before iDay.
			terrno = destBuf.writeInt32(this.iEno);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			terrno = destBuf.writeInt32(this.iDay);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			return terrno;
		}
		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public TdrError.ErrorType unpack(
			ref TdrReadBuf  srcBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reading iEno first keeps the two fields from swapping, since both are plain Int32
			// values.
			terrno = srcBuf.readInt32(ref this.iEno);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			terrno = srcBuf.readInt32(ref this.iDay);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			return terrno;
		}
	}
}
namespace protocol
{
	/// <summary>
	/// The only field is iReserved, yet it is still written and read, so both sides must send and
	/// expect one Int32.
	/// </summary>
	[Serializable]
	public class CSTitleGetListReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iReserved;
		public CSTitleGetListReq()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			return terrno;
		}
		public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size, 
			ref int usedSize, 
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == terr)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public TdrError.ErrorType pack(
			ref TdrWriteBuf  destBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Written even though nothing else in this class reads it, because unpack on the other
			// side consumes exactly one Int32.
			terrno = destBuf.writeInt32(this.iReserved);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			return terrno;
		}
		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public TdrError.ErrorType unpack(
			ref TdrReadBuf  srcBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			terrno = srcBuf.readInt32(ref this.iReserved);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			return terrno;
		}
	}
}
namespace protocol
{
	/// <summary>
	/// Holds iEno, a count iTitleNum and up to 100 TitleInfo entries; on the wire the count comes
	/// before that many TitleInfo records.
	/// </summary>
	[Serializable]
	public class CSTitleGetListRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iEno;
		public int iTitleNum;
		public TitleInfo[] astTitles;
		/// <summary>
		/// Allocates 100 ready TitleInfo objects so a sender can fill astTitles[0..n-1] and set
		/// iTitleNum to n without allocating.
		/// </summary>
		public CSTitleGetListRsp()
		{
			this.astTitles = new TitleInfo[100];
			for (int i = 0; i < 100;++i )
			{
				this.astTitles[i] = new TitleInfo();
			}
		}
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Unlike the one-field messages, CURRVERSION is 674, so the clamp below passes a wider
		/// range of cutVer values through to TitleInfo.
		/// </summary>
		public static readonly uint CURRVERSION = 674;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			return terrno;
		}
		public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size, 
			ref int usedSize, 
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == terr)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public TdrError.ErrorType pack(
			ref TdrWriteBuf  destBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			// With CURRVERSION 674, cutVer 0 or 700 becomes 674, while cutVer 300 stays 300 and is
			// handed to every TitleInfo.pack call.
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// iEno is written first, then the count, so a reader learns the count before the
			// records that depend on it.
			terrno = destBuf.writeInt32(this.iEno);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			// The count is written before it is range-checked, so if a check below fails, iEno and
			// the count are already in destBuf.
			terrno = destBuf.writeInt32(this.iTitleNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			// A negative count is refused; a count of 0 packs only iEno and the count, with no
			// TitleInfo records.
			if (0 > this.iTitleNum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			// Counts above 100 are refused, matching the array size the constructor allocates and
			// the limit unpack enforces.
			if (100 < this.iTitleNum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// Guards against an array shorter than the count, for example after unpack reduced
			// astTitles to 3 entries and iTitleNum was then raised to 5.
			if (this.astTitles.Length < this.iTitleNum)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			// Only the first iTitleNum entries are packed; any entries beyond that index are
			// ignored.
			for (int i0 = 0; i0< this.iTitleNum; ++i0)
			{
				terrno = this.astTitles[i0].pack( ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
					return terrno;
			}
			return terrno;
		}
		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public TdrError.ErrorType unpack(
			ref TdrReadBuf  srcBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// iEno and the count are read in the same order pack writes them.
			terrno = srcBuf.readInt32(ref this.iEno);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			terrno = srcBuf.readInt32(ref this.iTitleNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			// Negative counts from the wire are refused before any allocation, so the array size
			// below is never negative.
			if (0 > this.iTitleNum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			// The upper limit of 100 keeps a bad count from causing a large allocation; 101 is
			// refused and 100 is allowed.
			if (100 < this.iTitleNum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// Replaces astTitles with an array sized exactly to the count, dropping the
			// constructor's 100 entries; a count of 3 leaves Length 3.
			this.astTitles = new TitleInfo[this.iTitleNum];
			for (int i0 =0; i0 < this.iTitleNum; ++i0)
			{
				this.astTitles[i0] = new TitleInfo();
			}
			// Allocation and reading happen in separate loops, so on a read failure every slot
			// already holds a TitleInfo, and the ones not yet read stay default.
			for (int i0 = 0; i0< this.iTitleNum; ++i0)
			{
				terrno = this.astTitles[i0].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
					return terrno;
			}
			return terrno;
		}
	}
}
namespace protocol
{
	/// <summary>
	/// Carries one Int32, iID, and otherwise follows the same buffer checks and version clamp as
	/// the other messages.
	/// </summary>
	[Serializable]
	public class CSTitleEquipReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iID;
		public CSTitleEquipReq()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			return terrno;
		}
		public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size, 
			ref int usedSize, 
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == terr)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public TdrError.ErrorType pack(
			ref TdrWriteBuf  destBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The single field written; the result of writeInt32 is returned as it is.
			terrno = destBuf.writeInt32(this.iID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			return terrno;
		}
		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public TdrError.ErrorType unpack(
			ref TdrReadBuf  srcBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Fills iID from the next Int32; a failed read leaves iID unchanged.
			terrno = srcBuf.readInt32(ref this.iID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			return terrno;
		}
	}
}
namespace protocol
{
	/// <summary>
	/// Wire layout is iEno then iID, the response counterpart in shape to CSTitleEquipReq with iEno
	/// placed in front.
	/// </summary>
	[Serializable]
	public class CSTitleEquipRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iEno;
		public int iID;
		public CSTitleEquipRsp()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			return terrno;
		}
		public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size, 
			ref int usedSize, 
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == terr)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public TdrError.ErrorType pack(
			ref TdrWriteBuf  destBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// iEno is written before iID, matching the read order in unpack.
			terrno = destBuf.writeInt32(this.iEno);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			terrno = destBuf.writeInt32(this.iID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			return terrno;
		}
		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public TdrError.ErrorType unpack(
			ref TdrReadBuf  srcBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Reads iEno then iID; if the first read fails, iID is not touched.
			terrno = srcBuf.readInt32(ref this.iEno);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			terrno = srcBuf.readInt32(ref this.iID);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			return terrno;
		}
	}
}
namespace protocol
{
	/// <summary>
	/// Wraps exactly one TitleInfo and adds no fields of its own, so its bytes are just that
	/// TitleInfo's encoding.
	/// </summary>
	[Serializable]
	public class CSTitleNotify : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public TitleInfo stTitle;
		/// <summary>
		/// stTitle is created up front because pack and unpack call into it directly and do not
		/// allocate it themselves.
		/// </summary>
		public CSTitleNotify()
		{
			this.stTitle = new TitleInfo();
		}
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// CURRVERSION is 674, as in CSTitleGetListRsp, so the clamped cutVer passed to stTitle can
		/// be any value from 1 to 674.
		/// </summary>
		public static readonly uint CURRVERSION = 674;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			return terrno;
		}
		public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size, 
			ref int usedSize, 
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType terr = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == terr)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}
		public TdrError.ErrorType pack(
			ref TdrWriteBuf  destBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// All field writing is left to TitleInfo.pack; this class only settles cutVer and
			// forwards the result.
			terrno = this.stTitle.pack( ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			return terrno;
		}
		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
		{
			if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType terr = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return terr;
		}
		public TdrError.ErrorType unpack(
			ref TdrReadBuf  srcBuf,
			uint cutVer)
		{
			TdrError.ErrorType terrno = TdrError.ErrorType.TDR_NO_ERROR;
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Fills the existing stTitle in place instead of replacing it, so references taken to
			// stTitle before unpack see the new values.
			terrno = this.stTitle.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != terrno)
				return terrno;
			return terrno;
		}
	}
}
