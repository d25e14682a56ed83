/*
 * Converts a compose response to and from the TDR wire format. The response carries a return code,
 * the material and new item IDs, use counters, and an optional gift list of up to ten ItemNode
 * entries. The byte-array overloads check the caller's array and wrap it, then hand off to the
 * buffer overloads. Those overloads write or read fields in declaration order and include each
 * field only if cutVer reaches the version that introduced it. Gift entries are packed and
 * unpacked by each ItemNode with the same cutVer. iGiftNum travels before the list and decides how
 * many entries are read back.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    public class CSOtherComposeRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public int iRetCode;  //!< 错误码 成功0 失败-1
        public int iRawResID;  //!< 材料ID
        public int iExchangeResID;  //!< 新道具ID
        public int iUsedTime;  //!< 现在可以兑换的次数
        public int iMaxUseTime;  //!< 最多可兑换次数
        public byte bIsGiftPack;  //!< 新道具是否是礼包
        public int iGiftNum;  //!< 礼包中物品数量
        /// <summary>
        /// Only the first iGiftNum entries are sent. unpack replaces the array with one holding
        /// exactly that many.
        /// </summary>
        public ItemNode [] astGiftList;  //!< 礼包中所有物品

        public CSOtherComposeRsp()
        {
            // All ten slots are filled with ItemNode instances so pack can call pack on any entry
            // up to iGiftNum without meeting a null.
            astGiftList = new protocol.ItemNode[10];
            for (int i = 0; i < 10; i++)
            {
                astGiftList[i] = new ItemNode();
            }
        }

        public static readonly UInt32 BASEVERSION = (UInt32)(1);
        public static readonly UInt32 CURRVERSION = (UInt32)(550);
        /// <summary>
        /// The two counters appear from version 519, and the gift fields from 550. At cutVer 519
        /// the layout ends after iMaxUseTime. At 1 through 518 it holds only iRetCode, iRawResID
        /// and iExchangeResID.
        /// </summary>
        public static readonly UInt32 VERSION_iUsedTime = (UInt32)(519);
        public static readonly UInt32 VERSION_iMaxUseTime = (UInt32)(519);
        public static readonly UInt32 VERSION_bIsGiftPack = (UInt32)(550);
        public static readonly UInt32 VERSION_iGiftNum = (UInt32)(550);
        public static readonly UInt32 VERSION_astGiftList = (UInt32)(550);

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (null == buffer
                || buffer.GetLength(0) == 0
                || size > buffer.GetLength(0))
            {
                // A null or empty array, or a size larger than the array, is rejected before any
                // writing begins.
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // Handed back only on success, so on failure usedSize keeps the caller's value.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or one above 550, is treated as 550 and sends every field.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // pack the entries one by one
            ret = destBuf.writeInt32(this.iRetCode);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = destBuf.writeInt32(this.iRawResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = destBuf.writeInt32(this.iExchangeResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            // Each versioned field below is written only when the effective cut version is at
            // least its introduction version. This keeps older peers' layouts intact.
            if (VERSION_iUsedTime <= cutVer)
            {
                ret = destBuf.writeInt32(this.iUsedTime);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }

            if (VERSION_iMaxUseTime <= cutVer)
            {
                ret = destBuf.writeInt32(this.iMaxUseTime);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }

            if (VERSION_bIsGiftPack <= cutVer)
            {
                // The gift flag goes out as a single unsigned byte, unlike the int fields around
                // it.
                ret = destBuf.writeUInt8(this.bIsGiftPack);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }

            if (VERSION_iGiftNum <= cutVer)
            {
                ret = destBuf.writeInt32(this.iGiftNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }


            if (VERSION_astGiftList <= cutVer)
            {
                // The count is range-checked before any entry is written. Anything outside 0 to 10
                // fails without writing gift entries.
                if (0 > iGiftNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (10 < iGiftNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                // Protects against a count larger than an array shrunk by an earlier unpack. For
                // example, after unpacking two gifts, setting iGiftNum to 4 fails here.
                if (astGiftList.Length < iGiftNum)
                {
                    return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
                }

                for (int i = 0; i < iGiftNum; ++i)
                {
                    // Each entry is packed with the same cutVer, so its own versioned fields match
                    // what the reader expects.
                    ret = this.astGiftList[i].pack(ref destBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                    {
                        return ret;
                    }
                }
            }



            return ret;
        }


        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (null == buffer
                || buffer.GetLength(0) == 0
                || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // usedSize is set even after a failed unpack, showing how far reading got.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // unpack the entries one by one
            ret = srcBuf.readInt32(ref this.iRetCode);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = srcBuf.readInt32(ref this.iRawResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            ret = srcBuf.readInt32(ref this.iExchangeResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            if (VERSION_iUsedTime <= cutVer)
            {
                ret = srcBuf.readInt32(ref this.iUsedTime);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            else
            {
                // Fields absent from the chosen layout are zeroed so values from an earlier
                // message do not linger.
                this.iUsedTime = 0;
            }

            if (VERSION_iMaxUseTime <= cutVer)
            {
                ret = srcBuf.readInt32(ref this.iMaxUseTime);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            else
            {
                this.iMaxUseTime = 0;
            }

            if (VERSION_bIsGiftPack <= cutVer)
            {
                ret = srcBuf.readUInt8(ref this.bIsGiftPack);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            else
            {
                this.bIsGiftPack = 0;
            }

            if (VERSION_iGiftNum <= cutVer)
            {
                ret = srcBuf.readInt32(ref this.iGiftNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            else
            {
                // With no count in the layout, the gift count falls back to 0, and the list below
                // is treated as empty.
                this.iGiftNum = 0;
            }



            if (VERSION_astGiftList <= cutVer)
            {
                if (0 > iGiftNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (10 < iGiftNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                // The array is rebuilt at exactly iGiftNum and filled with fresh ItemNode objects
                // before reading, because each element's unpack needs an instance. With iGiftNum
                // of 0 it becomes an empty array.
                astGiftList = new ItemNode[iGiftNum];
                for (int i = 0; i < iGiftNum; ++i)
                {
                    astGiftList[i] = new ItemNode();
                }

                for (int i = 0; i < iGiftNum; i++)
                {
                    // A failed entry stops the loop and is returned. Entries after it stay as
                    // freshly created ItemNode objects.
                    ret = this.astGiftList[i].unpack(ref srcBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                    {
                        return ret;
                    }
                }
            }
            else
            {
                // This branch runs when the list is not in the layout. It range-checks iGiftNum
                // and calls construct on that many existing entries instead of reading any.
                if (0 > iGiftNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (10 < iGiftNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                for (int i = 0; i < iGiftNum; ++i)
                {
                    ret = this.astGiftList[i].construct();

                    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                    {
                        return ret;
                    }
                }
            }



            return ret;
        }
    }
}
