/*
 * Defines fixed-layout request parameter records and converts each one to and from a binary form
 * using the TDR write and read buffers. Every class offers two pack and two unpack overloads. The
 * byte-array overload checks the array and wraps it in a buffer object. It then calls the buffer
 * overload, which settles the cut version and writes or reads the fields in declaration order,
 * stopping at the first error code. Pack and unpack must keep the same field order and widths, or
 * the bytes one side writes are misread by the other. PaySelfData is the one record that carries a
 * variable part: a null-terminated string whose byte count is written just before it.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    /// <summary>
    /// Its wire form is exactly the nested request's encoding; it adds no fields of its own.
    /// </summary>
    public class StrengthenRoleParam : tsf4g_csharp_interface , IPackable, IUnpackable
    {
        /// <summary>
        /// The nested request is allocated here because pack and unpack call into it directly; if
        /// the field is set to null, both throw instead of returning an error code.
        /// </summary>
        public StrengthenRoleParam()
        {
        stStrengthenRoleReq = new CSStrengthenRoleReq();

        }
        /// <summary>
        /// Both version constants are 1, so after the clamp in pack and unpack every accepted
        /// cutVer ends up as 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
		public CSStrengthenRoleReq stStrengthenRoleReq;

        /// <summary>
        /// Does no work and always reports success, so the fields keep whatever values they already
        /// hold.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;   
        }

        /// <summary>
        /// Returns an invalid-buffer error for a null or empty array, or when size exceeds the
        /// array length; for example, a 16-byte array with size 32 is rejected before anything is
        /// written.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

		    // buffer and usedSize are assigned only when this succeeds, so after a failure
		    // usedSize still holds the caller's original value.
		    TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		    if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		    {
			    buffer = destBuf.getBeginPtr();
			    usedSize = destBuf.getUsedSize();
		    }

		return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 means "current", and any value above CURRVERSION is lowered to it; for
            // example, 0 becomes 1 and 5 becomes 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The nested request gets the already clamped version, so it encodes at the same
            // version as this wrapper.
            iRet = stStrengthenRoleReq.pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			

            return iRet;

        }

        /// <summary>
        /// Applies the same checks on the array as pack.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		    TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		    // Unlike pack, this sets usedSize even when unpacking fails, so the caller can see how
		    // far the read got.
		    usedSize = srcBuf.getUsedSize();

            return iRet;

        }


        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Fills the existing nested object in place rather than creating a new one.
            iRet = stStrengthenRoleReq.unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			
            return iRet;

        }
    }

    /// <summary>
    /// Its wire form is the nested request's encoding followed directly by one Int32 level value.
    /// </summary>
    public class StrengthenEquipmentParam : tsf4g_csharp_interface , IPackable, IUnpackable
    {
        public StrengthenEquipmentParam()
        {
        stStrengthenEquipmentReq = new CSStrengthenEquipmentReq();

        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
		public CSStrengthenEquipmentReq stStrengthenEquipmentReq;
		/// <summary>
		/// Written after the nested request and read back in the same position; swapping the two
		/// steps in only one direction would misalign every later byte.
		/// </summary>
		public Int32 iEquipmentLevel;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;   
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

		    // A failure after the nested request is written can leave a partial record in the
		    // buffer, and usedSize is not reported in that case.
		    TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		    if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		    {
			    buffer = destBuf.getBeginPtr();
			    usedSize = destBuf.getUsedSize();
		    }

		return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = stStrengthenEquipmentReq.pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			// Only reached if the nested request packed without error, so the level is never
			// written after a failed nested write.
			iRet = destBuf.writeInt32(iEquipmentLevel);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			

            return iRet;

        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		    TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		    usedSize = srcBuf.getUsedSize();

            return iRet;

        }


        /// <summary>
        /// Reads the nested request first and then the level, mirroring the order used by pack.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = stStrengthenEquipmentReq.unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			iRet = srcBuf.readInt32(ref iEquipmentLevel);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			
            return iRet;

        }
    }

    /// <summary>
    /// Like the role wrapper, this carries only one nested request, and its bytes are exactly that
    /// request's encoding.
    /// </summary>
    public class StrengthenLansquenetParam : tsf4g_csharp_interface , IPackable, IUnpackable
    {
        public StrengthenLansquenetParam()
        {
        // Allocated up front for the same reason as in the other wrappers: pack and unpack use the
        // field without a null check.
        stStrengthenLansquenetReq = new CSStrengthenLansquenetReq();

        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
		public CSStrengthenLansquenetReq stStrengthenLansquenetReq;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;   
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

		    TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		    if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		    {
			    buffer = destBuf.getBeginPtr();
			    usedSize = destBuf.getUsedSize();
		    }

		return iRet;
        }

        /// <summary>
        /// Follows the same version clamping and early return on error as the other records.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = stStrengthenLansquenetReq.pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			

            return iRet;

        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		    TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		    usedSize = srcBuf.getUsedSize();

            return iRet;

        }


        /// <summary>
        /// Any error from the nested unpack is passed straight back to the caller.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = stStrengthenLansquenetReq.unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			
            return iRet;

        }
    }

    /// <summary>
    /// Wraps one nested upgrade request; its wire form adds nothing beyond that request's bytes.
    /// </summary>
    public class LansquenetUpGradeParam : tsf4g_csharp_interface , IPackable, IUnpackable
    {
        public LansquenetUpGradeParam()
        {
        // The nested request must exist before pack or unpack is called on this object.
        stUpgradeGradeReq = new CSUpgradeGradeReq();

        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
		public CSUpgradeGradeReq stUpgradeGradeReq;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;   
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

		    TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		    if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		    {
			    buffer = destBuf.getBeginPtr();
			    usedSize = destBuf.getUsedSize();
		    }

		return iRet;
        }

        /// <summary>
        /// The clamped cutVer is passed down, so the nested request never sees 0 or a value above
        /// 1.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = stUpgradeGradeReq.pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			

            return iRet;

        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		    TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		    usedSize = srcBuf.getUsedSize();

            return iRet;

        }


        /// <summary>
        /// Decodes into the existing nested object.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = stUpgradeGradeReq.unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			
            return iRet;

        }
    }

    /// <summary>
    /// A flat record of scalar fields with no nested types, so its encoded size is fixed.
    /// </summary>
    public class BuyItemParam : tsf4g_csharp_interface , IPackable, IUnpackable
    {
        /// <summary>
        /// No allocation is needed because every field is a value type that starts at zero.
        /// </summary>
        public BuyItemParam()
        {
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
		public Int32 iCommodityID;
		public Int32 iShopType;
		public Int32 iStoreType;
		public Int32 iType;
		/// <summary>
		/// The only one-byte field in the record; it is written with writeUInt8 and sits between
		/// two Int32 values with nothing added around it.
		/// </summary>
		public byte bBuyType;
		public Int32 iBuyNum;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;   
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

		    TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		    if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		    {
			    buffer = destBuf.getBeginPtr();
			    usedSize = destBuf.getUsedSize();
		    }

		return iRet;
        }

        /// <summary>
        /// Writes four Int32 values, one byte and one more Int32, in that order; with 4 bytes per
        /// Int32 that is 4×4 + 1 + 4 = 21 bytes per record.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Each write is checked right away, and the first failure, such as running out of
            // space in the buffer, ends the method with that error.
            iRet = destBuf.writeInt32(iCommodityID);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			iRet = destBuf.writeInt32(iShopType);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			iRet = destBuf.writeInt32(iStoreType);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			iRet = destBuf.writeInt32(iType);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			// bBuyType is a byte, so it goes through the UInt8 writer rather than the Int32 one;
			// changing its type would change the record size and shift iBuyNum.
			iRet = destBuf.writeUInt8(bBuyType);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			iRet = destBuf.writeInt32(iBuyNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			

            return iRet;

        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		    TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		    usedSize = srcBuf.getUsedSize();

            return iRet;

        }


        /// <summary>
        /// Reads the fields back in the same order and widths as pack; a truncated input stops at
        /// the first field that fails to read.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iCommodityID);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			iRet = srcBuf.readInt32(ref iShopType);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			iRet = srcBuf.readInt32(ref iStoreType);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			iRet = srcBuf.readInt32(ref iType);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			// Matches the one-byte write in pack, so iBuyNum is read from the byte right after it.
			iRet = srcBuf.readUInt8(ref bBuyType);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			iRet = srcBuf.readInt32(ref iBuyNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			
            return iRet;

        }
    }

    /// <summary>
    /// Two Int32 fields, giving a fixed 8-byte body.
    /// </summary>
    public class ChestOnParam : tsf4g_csharp_interface , IPackable, IUnpackable
    {
        public ChestOnParam()
        {
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
		public Int32 iChestId;
		public Int32 iGemCost;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;   
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

		    TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		    if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		    {
			    buffer = destBuf.getBeginPtr();
			    usedSize = destBuf.getUsedSize();
		    }

		return iRet;
        }

        /// <summary>
        /// iChestId is written before iGemCost, and unpack must keep that order.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32(iChestId);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			iRet = destBuf.writeInt32(iGemCost);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			

            return iRet;

        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		    TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		    usedSize = srcBuf.getUsedSize();

            return iRet;

        }


        /// <summary>
        /// If the input ends after iChestId, the second read fails and that error is returned while
        /// iChestId already holds the decoded value.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iChestId);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			iRet = srcBuf.readInt32(ref iGemCost);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			
            return iRet;

        }
    }

    /// <summary>
    /// Carries a pay type plus a string of at most 63 characters stored as null-terminated bytes,
    /// and writes a 4-byte count in front of the string.
    /// </summary>
    public class PaySelfData : tsf4g_csharp_interface , IPackable, IUnpackable
    {
        public PaySelfData()
        {
		    // Starts with a 64-byte zeroed array, which cstrlen reads as an empty string until it
		    // is filled.
		    szData = new byte[LENGTH_szData];
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
		public Int32 iPayType;
		/// <summary>
		/// The 64 bytes include room for the terminator, so pack accepts strings of at most 63
		/// bytes.
		/// </summary>
		public static readonly uint LENGTH_szData = 64;
		public byte[] szData;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;   
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

		    TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		    if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		    {
			    buffer = destBuf.getBeginPtr();
			    usedSize = destBuf.getUsedSize();
		    }

		return iRet;
        }

        /// <summary>
        /// After the pay type, the string's length is not known yet, so a 4-byte slot is reserved
        /// and filled in once the string has been written.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32(iPayType);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

                // iCurPos marks where the length slot starts and iEntryPos marks where the string
                // bytes start; both are needed later to back-fill the count.
                int iCurPos = destBuf.getUsedSize();
                iRet = destBuf.reserve(sizeof(UInt32));
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
                int iEntryPos = destBuf.getUsedSize();

			// cstrlen counts bytes up to the first zero; a count of 64 or more is rejected because
			// the terminator would no longer fit.
			int iszDataStrLen = TdrTypeUtil.cstrlen(szData);
			if (iszDataStrLen >= LENGTH_szData)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			
			// Only the counted bytes are written here; the terminator is added by the next step,
			// so a string stored without a trailing zero in szData is still terminated on the
			// wire.
			iRet = destBuf.writeCString(szData, iszDataStrLen);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

			iRet = destBuf.writeUInt8((byte)0);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

		    // The count covers the string plus its terminator; for example, "abc" gives 3 + 1 = 4,
		    // stored at iCurPos, and the whole record is 4 + 4 + 4 = 12 bytes.
		    int iLength = destBuf.getUsedSize() - iEntryPos;
		    // Writes at the saved position rather than at the end, so the buffer's used size stays
		    // past the string.
		    iRet = destBuf.writeUInt32((UInt32)iLength, iCurPos);
		    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		    {
			    return iRet;
		    }

            return iRet;

        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		    TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		    usedSize = srcBuf.getUsedSize();

            return iRet;

        }


        /// <summary>
        /// Reads the pay type and then the length-prefixed string, and checks that the stored count
        /// agrees with where the terminator falls.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iPayType);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

// This count comes from the input and is checked against the remaining bytes, the array size and a
// lower bound before any string bytes are read.
UInt32 szDataLength = 0;
			iRet = srcBuf.readUInt32(ref szDataLength);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// A count larger than what is left in the buffer is reported as a short buffer before
			// anything is copied.
			if(szDataLength > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			else if(szDataLength> szData.GetLength(0))
			{
				if(szDataLength<= LENGTH_szData)
				{
					szData = new byte[szDataLength];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			else if(1 > szDataLength)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			// Reads exactly szDataLength bytes into szData.
			iRet = srcBuf.readCString(ref szData, (int)szDataLength);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// The final byte read must be the terminator; for example, a count of 3 with bytes
			// "abc" fails here.
			if (szData[szDataLength - 1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
			}
			// Any zero byte before the last one makes cstrlen shorter; for example, bytes "a\0b\0"
			// with a count of 4 give 1 + 1 = 2, which does not equal 4, so the record is rejected.
			int ciNullTerm = TdrTypeUtil.cstrlen(szData) + 1;
			if(szDataLength != ciNullTerm)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

            return iRet;

        }
    }
}
