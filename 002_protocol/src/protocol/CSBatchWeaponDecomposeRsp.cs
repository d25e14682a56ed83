/*
 * Converts a response holding a return code and a list of up to 1000 int codes to and from the TDR
 * wire format. The byte-array pack and unpack overloads check the caller's array and wrap it in a
 * TdrWriteBuf or TdrReadBuf. They then hand off to the buffer overloads, which write or read the
 * fields in a fixed order and skip fields newer than the chosen cut version. iTargetNum is written
 * before the list and is read back first, so the reader knows how many codes follow. Both sides
 * must use the same cutVer, or the layouts will not line up.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    public class CSBatchWeaponDecomposeRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        public int iRetCode;  //!< 错误码 成功0 失败-1
        public int iTargetNum;  //!< 分解列表长度
        /// <summary>
        /// Only the first iTargetNum entries are meaningful. The array may be longer, up to the
        /// 1000 slots the constructor gives it.
        /// </summary>
        public int [] Targets;  //!< 分解列表代码值 iTargetNum即为有效代码长度 

        public CSBatchWeaponDecomposeRsp()
        {
            // Starts with room for the 1000 entries that pack allows at most. unpack replaces this
            // array with one sized exactly to the count it reads.
            Targets = new int[1000];
        }

        public static readonly UInt32 BASEVERSION = (UInt32)(1);
        /// <summary>
        /// Any cutVer from BASEVERSION up to 452 gives a layout with only iRetCode. Both
        /// list-related fields appear from 453 on.
        /// </summary>
        public static readonly UInt32 CURRVERSION = (UInt32)(453);
        public static readonly UInt32 VERSION_iTargetNum = (UInt32)(453);
        public static readonly UInt32 VERSION_Targets = (UInt32)(453);

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            // A null or empty array, or a size larger than the array, is rejected before any byte
            // is written.
            if (null == buffer
                || buffer.GetLength(0) == 0
                || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // The buffer and usedSize are updated only when packing succeeds, so on failure
                // usedSize keeps the caller's value.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 means "current", and anything above CURRVERSION is clamped to it. For
            // example, 500 becomes 453.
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

            // A field is written only when the effective cut version is at least the version that
            // introduced it.
            if (VERSION_iTargetNum <= cutVer)
            {
                ret = destBuf.writeInt32(this.iTargetNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }


            if (VERSION_Targets <= cutVer)
            {
                // The count is checked before any element is written. A negative count or one
                // above 1000 fails without writing any list entries.
                if (0 > iTargetNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (1000 < iTargetNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                // Targets can be shorter than 1000 after unpack has resized it. For example, after
                // reading 3 codes, setting iTargetNum to 5 fails here instead of indexing past the
                // end.
                if (Targets.Length < iTargetNum)
                {
                    return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
                }

                for (int i = 0; i < iTargetNum; ++i)
                {
                    ret = destBuf.writeInt32(this.Targets[i]);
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
            // usedSize is set even when unpacking fails, so the caller learns how far reading got.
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

            if (VERSION_iTargetNum <= cutVer)
            {
                ret = srcBuf.readInt32(ref this.iTargetNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            else
            {
                // When the cut version predates the count field, the count is reset to 0 so no
                // stale value drives the list.
                this.iTargetNum = 0;
            }

            if (VERSION_Targets <= cutVer)
            {
                if (0 > iTargetNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (1000 < iTargetNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

                // Targets is reallocated to exactly iTargetNum entries, so its length matches the
                // count after a successful read.
                Targets = new int[iTargetNum];

                for (int i = 0; i < iTargetNum; i++)
                {
                    ret = srcBuf.readInt32(ref this.Targets[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                    {
                        return ret;
                    }
                }
            }
            else
            {
                // This branch runs when the list is not part of the layout. It applies the same
                // range checks to iTargetNum but reads nothing.
                if (0 > iTargetNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }

                if (1000 < iTargetNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }

            }



            return ret;
        }
    }
}
