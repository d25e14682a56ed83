/*
 * Serializes three match messages to and from the tsf4g TDR binary format: a per-player public
 * record, a post-match value notification that embeds up to ten of those records plus a PvpKDUnit,
 * and a transport request that embeds a CSVector3s. Each class has a byte-array pack and unpack
 * that wrap the array in a TdrWriteBuf or TdrReadBuf and hand off to a buffer-based overload. That
 * overload writes or reads the fields strictly in declaration order and returns the first
 * non-success code it meets. A cut version chooses which fields take part, and nested records get
 * the same cut version. Only field values go on the wire, with no tags or version marker, so pack
 * and unpack must be given matching cut versions.
 */
using System;

namespace protocol
{
    /// <summary>
    /// Fixed-layout record holding a character id and three signed 32-bit values. It has a single
    /// version, so the cut version never changes its layout and every element is a two-byte value
    /// followed by three four-byte values, 14 bytes in all.
    /// </summary>
    public class CSMatchPvpPublicValue : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /****************以下为成员变量****************/
        public ushort wCharaterId;
        public int iCurLadderLevel;
        public int iChangeLadderExp;
        public int iCurMilitaryRankLevel;




        /****************构造函数****************/
        public CSMatchPvpPublicValue()
        {
        }

        /*****************成员函数******************/
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// BASEVERSION and CURRVERSION are both 1, so pack and unpack clamp any cut version to 1. A
        /// parent that passes its own larger cut version, such as 482, still gets this record's
        /// only layout.
        /// </summary>
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Reports success and does nothing else. The fields keep whatever values they already
        /// hold, so calling it does not reset a record.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        }

        /// <summary>
        /// 重载的pack函数,
        ///  param：srcbuf：存储序列化数据的buffer数组
        ///         size：数组长度
        ///  param : usedSize增加使用的buffer位数
        ///  param：cutver为要打包数据的版本号，为0时打包到最高版本
        ///  return：是否成功
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref System.Byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array and a size larger than the array. A size smaller than
            // the array is accepted and passed on to the TdrWriteBuf as its size.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

            // Hands off to the buffer overload with the caller's cut version. buffer and usedSize
            // are updated only when that call succeeds, so after a failure usedSize keeps the
            // value the caller passed in.
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                // Gives the caller back the array that the write buffer reports as its start, then
                // the count of bytes written, which is 14 for one record of this type.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }


        /// <summary>
        /// 重载的pack函数，该项主要提供给框架使用
        ///  param：destBuf：特定的序列化的buffer
        ///  param：cutver为要打包数据的版本号，为0时打包到最高版本
        ///  return：是否成功
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Zero and any value above CURRVERSION both select the newest layout. For example, a
            // cutVer of 0 or 500 becomes 1 here.
            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }


            if (cutVer < BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }



            // The fields go out in this fixed order and unpack reads them back in the same order,
            // so reordering either side shifts every later field. Each write is checked, and the
            // first failure returns at once with the earlier fields already in destBuf.
            iRet = destBuf.writeUInt16(wCharaterId);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iCurLadderLevel);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iChangeLadderExp);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iCurMilitaryRankLevel);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }


            return iRet;
        }

        /// <summary>
        /// 重载的unpack函数, 
        ///  param：buffer：存储反序列化数据的buffer数组
        ///         size：数组长度
        ///  param : usedSize增加使用的buffer位数
        ///  param：cutVer为要解包数据的版本号，为0时解包到最高版本
        ///  return：是否成功
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref System.Byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Applies the same buffer checks as pack before any read is attempted.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

            // usedSize is set from the read buffer even when unpack fails. After a failure it
            // therefore tells how many bytes were consumed before the error.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }




        /// <summary>
        /// 重载的unpack函数,该项主要提供给框架使用
        ///  param：srcBuf：特定序列化的buffer
        ///  param：cutVer为要解包数据的版本号，为0时解包到最高版本
        ///  return：是否成功
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }



            // Reads go straight into the fields. If a read fails partway, the fields read before
            // it hold new values and the later ones keep their old values.
            iRet = srcBuf.readUInt16(ref wCharaterId);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iCurLadderLevel);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iChangeLadderExp);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iCurMilitaryRankLevel);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }


            return iRet;
        }

    };

    /// <summary>
    /// Versioned notification whose layout grows with the cut version. It holds six base values,
    /// then version-gated counters, then a counted list of up to ten public records, then more
    /// version-gated values and a nested PvpKDUnit.
    /// </summary>
    public class CSMatchPvpValueNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /****************以下为成员变量****************/
        public int iCurLadderLevel;
        public int iCurLadderExp;
        public int iCurMilitaryRankLevel;
        public int iCurMilitaryRankExp;
        public int iCurMoney;
        public int iCurEloValue;
        public int iCurWinCount;
        public int iCurMatchCount;
        public int iTodayWinCount;
        public int iTodayMatchCount;
        public int iIncrLadderLevel;
        public int iIncrLadderExp;
        public int iIncrMilitaryRankLevel;
        public int iIncrMilitaryRankExp;
        public int iIncrMoney;
        public int iIncrEloValue;
        public int iTotalMutiKillCount;
        public int iHighestMutiKillLevel;
        public int iHeadShotCount;
        public int iItemUseCount;
        public int iKillCount;
        public int iTotalKillCount;
        /// <summary>
        /// Decides how many astAllPlayerPublicValue entries go on the wire. It must lie in the
        /// range 0 to 10 for either pack or unpack to succeed.
        /// </summary>
        public int iAllPlayerCount;
        /// <summary>
        /// Only the first iAllPlayerCount entries are serialized. pack needs the array to be at
        /// least that long, and unpack replaces the array with one sized exactly to the count it
        /// reads.
        /// </summary>
        public CSMatchPvpPublicValue[] astAllPlayerPublicValue;
        /// <summary>
        /// Written as a single unsigned byte rather than an int, from version 79 on.
        /// </summary>
        public byte bIsPlatVip;
        public byte bExpAddFacor;
        public int iTodayLadderRankExp;
        public int iTodayMilitaryRankExp;
        public int iTodayPvpMoneyMatchCount;
        public int iCurFreeMoveEloValue;
        /// <summary>
        /// Nested record that is serialized only from version 270 on. The constructor creates it,
        /// so pack and unpack can call into it directly.
        /// </summary>
        public PvpKDUnit stKDRatioRecord;
        public int iFreeMoveLadderLevel;
        public int iFreeMoveLadderExp;
        public int iTodayFreeMoveLadderRankExp;
        public int iTodayFreeWinCount;




        /****************构造函数****************/
        public CSMatchPvpValueNotify()
        {

            // The ten slots match the upper limit checked for iAllPlayerCount. Each slot is
            // filled, so a freshly built message can pack any count up to ten without meeting a
            // null element.
            astAllPlayerPublicValue = new CSMatchPvpPublicValue[10];
            for (int i = 0; i < 10; i++)
            {
                astAllPlayerPublicValue[i] = new CSMatchPvpPublicValue();
            }

            stKDRatioRecord = new PvpKDUnit();
        }

        /*****************成员函数******************/
        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// CURRVERSION is the newest layout, and each VERSION_ constant below is the lowest cut
        /// version that carries its field. For example, with cutVer 79 the fields gated at 57, 65,
        /// 66 and 79 are present, while those gated at 131, 256, 270 and 482 are left out.
        /// </summary>
        public static readonly uint CURRVERSION = 482;
        public static readonly uint VERSION_iCurWinCount = 57;
        public static readonly uint VERSION_iCurMatchCount = 57;
        public static readonly uint VERSION_iTodayWinCount = 65;
        public static readonly uint VERSION_iTodayMatchCount = 65;
        public static readonly uint VERSION_iIncrLadderLevel = 65;
        public static readonly uint VERSION_iIncrLadderExp = 65;
        public static readonly uint VERSION_iIncrMilitaryRankLevel = 65;
        public static readonly uint VERSION_iIncrMilitaryRankExp = 65;
        public static readonly uint VERSION_iIncrMoney = 65;
        public static readonly uint VERSION_iIncrEloValue = 65;
        public static readonly uint VERSION_iTotalMutiKillCount = 65;
        public static readonly uint VERSION_iHighestMutiKillLevel = 65;
        public static readonly uint VERSION_iHeadShotCount = 65;
        public static readonly uint VERSION_iItemUseCount = 65;
        public static readonly uint VERSION_iKillCount = 66;
        public static readonly uint VERSION_iTotalKillCount = 66;
        public static readonly uint VERSION_bIsPlatVip = 79;
        public static readonly uint VERSION_bExpAddFacor = 79;
        public static readonly uint VERSION_iTodayLadderRankExp = 131;
        public static readonly uint VERSION_iTodayMilitaryRankExp = 131;
        public static readonly uint VERSION_iTodayPvpMoneyMatchCount = 131;
        public static readonly uint VERSION_iCurFreeMoveEloValue = 256;
        public static readonly uint VERSION_stKDRatioRecord = 270;
        /// <summary>
        /// The four fields gated at 482 share CURRVERSION's value, so they appear only when the
        /// newest layout is chosen: a cutVer of 0, 482 or higher.
        /// </summary>
        public static readonly uint VERSION_iFreeMoveLadderLevel = 482;
        public static readonly uint VERSION_iFreeMoveLadderExp = 482;
        public static readonly uint VERSION_iTodayFreeMoveLadderRankExp = 482;
        public static readonly uint VERSION_iTodayFreeWinCount = 482;

        /// <summary>
        /// Reports success without touching any field, nested record or array.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        }

        /// <summary>
        /// 重载的pack函数, 
        ///  param：srcbuf：存储序列化数据的buffer数组
        ///         size：数组长度
        ///  param : usedSize增加使用的buffer位数
        ///  param：cutver为要打包数据的版本号，为0时打包到最高版本
        ///  return：是否成功
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref System.Byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

            // Same wrapper contract as the per-player record: the caller's array and usedSize
            // change only on success.
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }


        /// <summary>
        /// 重载的pack函数，该项主要提供给框架使用
        /// param：destBuf：特定的序列化的buffer
        /// param：cutver为要打包数据的版本号，为0时打包到最高版本
        /// return：是否成功
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // cutVer is clamped once here. The adjusted value is then passed to each public record
            // and to stKDRatioRecord, and each of those clamps it again to its own CURRVERSION.
            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }


            if (cutVer < BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }



            // The first six values have no version gate and are written for every cut version.
            iRet = destBuf.writeInt32(iCurLadderLevel);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iCurLadderExp);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iCurMilitaryRankLevel);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iCurMilitaryRankExp);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iCurMoney);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iCurEloValue);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            // Each gated field is written only when cutVer reaches its version, and each one left
            // out makes the message four bytes shorter. unpack skips the same fields when it is
            // given the same cut version.
            if (cutVer >= VERSION_iCurWinCount)
            {
                iRet = destBuf.writeInt32(iCurWinCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iCurMatchCount)
            {
                iRet = destBuf.writeInt32(iCurMatchCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iTodayWinCount)
            {
                iRet = destBuf.writeInt32(iTodayWinCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iTodayMatchCount)
            {
                iRet = destBuf.writeInt32(iTodayMatchCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iIncrLadderLevel)
            {
                iRet = destBuf.writeInt32(iIncrLadderLevel);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iIncrLadderExp)
            {
                iRet = destBuf.writeInt32(iIncrLadderExp);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iIncrMilitaryRankLevel)
            {
                iRet = destBuf.writeInt32(iIncrMilitaryRankLevel);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iIncrMilitaryRankExp)
            {
                iRet = destBuf.writeInt32(iIncrMilitaryRankExp);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iIncrMoney)
            {
                iRet = destBuf.writeInt32(iIncrMoney);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iIncrEloValue)
            {
                iRet = destBuf.writeInt32(iIncrEloValue);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iTotalMutiKillCount)
            {
                iRet = destBuf.writeInt32(iTotalMutiKillCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iHighestMutiKillLevel)
            {
                iRet = destBuf.writeInt32(iHighestMutiKillLevel);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iHeadShotCount)
            {
                iRet = destBuf.writeInt32(iHeadShotCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iItemUseCount)
            {
                iRet = destBuf.writeInt32(iItemUseCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            // The kill counts are gated at 66, one version above the block before them. With
            // cutVer 65 both are left out and the player count follows iItemUseCount directly.
            if (cutVer >= VERSION_iKillCount)
            {
                iRet = destBuf.writeInt32(iKillCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iTotalKillCount)
            {
                iRet = destBuf.writeInt32(iTotalKillCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            // The count itself has no version gate. It is written before its range is checked, so
            // an out-of-range count returns an error with those four bytes already in destBuf.
            iRet = destBuf.writeInt32(iAllPlayerCount);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // A negative count is refused before it can serve as a loop bound.
            if (0 > iAllPlayerCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            // A count above ten is refused, which matches the ten slots the constructor creates.
            if (10 < iAllPlayerCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // Catches an array that unpack has resized. After unpacking a message with three
            // players the array length is 3, so setting iAllPlayerCount to 5 and packing again
            // returns this error unless a larger array is put in place first.
            if (astAllPlayerPublicValue.Length < iAllPlayerCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }

            // Each public record is packed with the same cutVer, which it clamps to its own
            // version 1. For three players this adds 3 × 14 = 42 bytes.
            for (Int32 i = 0; i < iAllPlayerCount; ++i)
            {
                iRet = astAllPlayerPublicValue[i].pack(ref destBuf, cutVer);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            // These two single-byte fields follow the player list and are written only from
            // version 79 on.
            if (cutVer >= VERSION_bIsPlatVip)
            {
                iRet = destBuf.writeUInt8(bIsPlatVip);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_bExpAddFacor)
            {
                iRet = destBuf.writeUInt8(bExpAddFacor);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            // The three daily totals share version 131. Any cut version from 79 to 130 ends the
            // message after bExpAddFacor.
            if (cutVer >= VERSION_iTodayLadderRankExp)
            {
                iRet = destBuf.writeInt32(iTodayLadderRankExp);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iTodayMilitaryRankExp)
            {
                iRet = destBuf.writeInt32(iTodayMilitaryRankExp);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iTodayPvpMoneyMatchCount)
            {
                iRet = destBuf.writeInt32(iTodayPvpMoneyMatchCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iCurFreeMoveEloValue)
            {
                iRet = destBuf.writeInt32(iCurFreeMoveEloValue);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            // stKDRatioRecord is packed through its own pack with the same cut version, so the
            // number of bytes it adds is decided by PvpKDUnit.
            if (cutVer >= VERSION_stKDRatioRecord)
            {
                iRet = stKDRatioRecord.pack(ref destBuf, cutVer);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            // The newest fields are written last, so a message cut to any earlier version is an
            // exact prefix-shaped subset of the newest layout and ends before them.
            if (cutVer >= VERSION_iFreeMoveLadderLevel)
            {
                iRet = destBuf.writeInt32(iFreeMoveLadderLevel);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iFreeMoveLadderExp)
            {
                iRet = destBuf.writeInt32(iFreeMoveLadderExp);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iTodayFreeMoveLadderRankExp)
            {
                iRet = destBuf.writeInt32(iTodayFreeMoveLadderRankExp);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            if (cutVer >= VERSION_iTodayFreeWinCount)
            {
                iRet = destBuf.writeInt32(iTodayFreeWinCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }


            return iRet;
        }

        /// <summary>
        /// 重载的unpack函数, 
        ///  param：buffer：存储反序列化数据的buffer数组
        ///         size：数组长度
        ///  param : usedSize增加使用的buffer位数
        ///  param：cutVer为要解包数据的版本号，为0时解包到最高版本
        ///  return：是否成功
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref System.Byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();

            return iRet;
        }




        /// <summary>
        /// 重载的unpack函数,该项主要提供给框架使用
        ///  param：srcBuf：特定序列化的buffer
        ///  param：cutVer为要解包数据的版本号，为0时解包到最高版本
        ///  return：是否成功
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Uses the same clamp as pack. A sender using cutVer 131 must be matched by a receiver
            // passing 131: passing 0 would try to read the fields gated at 256 and later from
            // bytes that the sender never wrote.
            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // The ungated head fields are read for every cut version.
            iRet = srcBuf.readInt32(ref iCurLadderLevel);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iCurLadderExp);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iCurMilitaryRankLevel);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iCurMilitaryRankExp);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iCurMoney);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iCurEloValue);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            // A field below its version is not read but set to 0. An object reused across unpacks
            // therefore never keeps stale values in the fields an older layout lacks.
            if (cutVer >= VERSION_iCurWinCount)
            {
                iRet = srcBuf.readInt32(ref iCurWinCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iCurWinCount = 0;
            }

            if (cutVer >= VERSION_iCurMatchCount)
            {
                iRet = srcBuf.readInt32(ref iCurMatchCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iCurMatchCount = 0;
            }

            if (cutVer >= VERSION_iTodayWinCount)
            {
                iRet = srcBuf.readInt32(ref iTodayWinCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iTodayWinCount = 0;
            }

            if (cutVer >= VERSION_iTodayMatchCount)
            {
                iRet = srcBuf.readInt32(ref iTodayMatchCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iTodayMatchCount = 0;
            }

            if (cutVer >= VERSION_iIncrLadderLevel)
            {
                iRet = srcBuf.readInt32(ref iIncrLadderLevel);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iIncrLadderLevel = 0;
            }

            if (cutVer >= VERSION_iIncrLadderExp)
            {
                iRet = srcBuf.readInt32(ref iIncrLadderExp);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iIncrLadderExp = 0;
            }

            if (cutVer >= VERSION_iIncrMilitaryRankLevel)
            {
                iRet = srcBuf.readInt32(ref iIncrMilitaryRankLevel);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iIncrMilitaryRankLevel = 0;
            }

            if (cutVer >= VERSION_iIncrMilitaryRankExp)
            {
                iRet = srcBuf.readInt32(ref iIncrMilitaryRankExp);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iIncrMilitaryRankExp = 0;
            }

            if (cutVer >= VERSION_iIncrMoney)
            {
                iRet = srcBuf.readInt32(ref iIncrMoney);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iIncrMoney = 0;
            }

            if (cutVer >= VERSION_iIncrEloValue)
            {
                iRet = srcBuf.readInt32(ref iIncrEloValue);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iIncrEloValue = 0;
            }

            if (cutVer >= VERSION_iTotalMutiKillCount)
            {
                iRet = srcBuf.readInt32(ref iTotalMutiKillCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iTotalMutiKillCount = 0;
            }

            if (cutVer >= VERSION_iHighestMutiKillLevel)
            {
                iRet = srcBuf.readInt32(ref iHighestMutiKillLevel);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iHighestMutiKillLevel = 0;
            }

            if (cutVer >= VERSION_iHeadShotCount)
            {
                iRet = srcBuf.readInt32(ref iHeadShotCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iHeadShotCount = 0;
            }

            if (cutVer >= VERSION_iItemUseCount)
            {
                iRet = srcBuf.readInt32(ref iItemUseCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iItemUseCount = 0;
            }

            if (cutVer >= VERSION_iKillCount)
            {
                iRet = srcBuf.readInt32(ref iKillCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iKillCount = 0;
            }

            if (cutVer >= VERSION_iTotalKillCount)
            {
                iRet = srcBuf.readInt32(ref iTotalKillCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iTotalKillCount = 0;
            }

            // The count is read before the list and checked against the range 0 to 10 before
            // anything is allocated, so a bad count returns an error instead of sizing the array.
            iRet = srcBuf.readInt32(ref iAllPlayerCount);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            if (0 > iAllPlayerCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (10 < iAllPlayerCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            // The array is replaced with exactly iAllPlayerCount fresh records. A count of 0
            // yields an empty array, and any earlier entries are discarded.
            astAllPlayerPublicValue = new CSMatchPvpPublicValue[iAllPlayerCount];

            for (Int32 i = 0; i < iAllPlayerCount; ++i)
            {
                astAllPlayerPublicValue[i] = new CSMatchPvpPublicValue();
            }

            // Records are filled in order. If record k fails, unpack returns with the records
            // after k still at their default values.
            for (Int32 i = 0; i < iAllPlayerCount; ++i)
            {
                iRet = astAllPlayerPublicValue[i].unpack(ref srcBuf, cutVer);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            // Unlike the list, these byte fields fall back to 0 when absent, just like the int
            // fields.
            if (cutVer >= VERSION_bIsPlatVip)
            {
                iRet = srcBuf.readUInt8(ref bIsPlatVip);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                bIsPlatVip = 0;
            }

            if (cutVer >= VERSION_bExpAddFacor)
            {
                iRet = srcBuf.readUInt8(ref bExpAddFacor);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                bExpAddFacor = 0;
            }

            if (cutVer >= VERSION_iTodayLadderRankExp)
            {
                iRet = srcBuf.readInt32(ref iTodayLadderRankExp);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iTodayLadderRankExp = 0;
            }

            if (cutVer >= VERSION_iTodayMilitaryRankExp)
            {
                iRet = srcBuf.readInt32(ref iTodayMilitaryRankExp);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iTodayMilitaryRankExp = 0;
            }

            if (cutVer >= VERSION_iTodayPvpMoneyMatchCount)
            {
                iRet = srcBuf.readInt32(ref iTodayPvpMoneyMatchCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iTodayPvpMoneyMatchCount = 0;
            }

            if (cutVer >= VERSION_iCurFreeMoveEloValue)
            {
                iRet = srcBuf.readInt32(ref iCurFreeMoveEloValue);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iCurFreeMoveEloValue = 0;
            }

            // stKDRatioRecord is read through its own unpack with the same cut version, and it
            // reuses the existing instance.
            if (cutVer >= VERSION_stKDRatioRecord)
            {
                iRet = stKDRatioRecord.unpack(ref srcBuf, cutVer);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                // Below version 270 the nested record is not zeroed field by field. Its
                // construct() is called instead, and any error it returns ends unpack.
                iRet = stKDRatioRecord.construct();

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }

            // The fields gated at 482 are read last. They are present only when the sender packed
            // the newest layout.
            if (cutVer >= VERSION_iFreeMoveLadderLevel)
            {
                iRet = srcBuf.readInt32(ref iFreeMoveLadderLevel);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iFreeMoveLadderLevel = 0;
            }

            if (cutVer >= VERSION_iFreeMoveLadderExp)
            {
                iRet = srcBuf.readInt32(ref iFreeMoveLadderExp);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iFreeMoveLadderExp = 0;
            }

            if (cutVer >= VERSION_iTodayFreeMoveLadderRankExp)
            {
                iRet = srcBuf.readInt32(ref iTodayFreeMoveLadderRankExp);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iTodayFreeMoveLadderRankExp = 0;
            }

            if (cutVer >= VERSION_iTodayFreeWinCount)
            {
                iRet = srcBuf.readInt32(ref iTodayFreeWinCount);

                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else
            {
                iTodayFreeWinCount = 0;
            }


            return iRet;
        }
    };

    /// <summary>
    /// Request holding a position record and two cover ids. It has a single version, 1, so its
    /// layout does not change with cutVer.
    /// </summary>
    public class CSMatchTransportReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /****************以下为成员变量****************/
        public CSVector3s stPosition;
        public int iFromCoverID;
        public int iTargetCoverID;




        /****************构造函数****************/
        public CSMatchTransportReq()
        {

            // The position is created up front because pack and unpack call into it without a null
            // check.
            stPosition = new CSVector3s();
        }

        /*****************成员函数******************/
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        }

        /// <summary>
        /// 重载的pack函数,
        ///  param：srcbuf：存储序列化数据的buffer数组
        ///         size：数组长度
        ///  param : usedSize增加使用的buffer位数
        ///  param：cutver为要打包数据的版本号，为0时打包到最高版本
        ///  return：是否成功
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref System.Byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

            // Follows the same wrapper contract as the two classes above: the caller's array and
            // usedSize are updated only on success.
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }


        /// <summary>
        /// 重载的pack函数，该项主要提供给框架使用
        ///  param：destBuf：特定的序列化的buffer
        ///  param：cutver为要打包数据的版本号，为0时打包到最高版本
        ///  return：是否成功
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }


            if (cutVer < BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }



            // The position is packed first through CSVector3s with the clamped cut version, which
            // is always 1 here. The source and target cover ids follow as signed 32-bit values.
            iRet = stPosition.pack(ref destBuf, cutVer);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iFromCoverID);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iTargetCoverID);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }


            return iRet;
        }

        /// <summary>
        /// 重载的unpack函数, 
        ///  param：buffer：存储反序列化数据的buffer数组
        ///         size：数组长度
        ///  param : usedSize增加使用的buffer位数
        ///  param：cutVer为要解包数据的版本号，为0时解包到最高版本
        ///  return：是否成功
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref System.Byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

            // As with the other types, the consumed byte count is reported whether or not the read
            // succeeded.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }




        /// <summary>
        /// 重载的unpack函数,该项主要提供给框架使用
        ///  param：srcBuf：特定序列化的buffer
        ///  param：cutVer为要解包数据的版本号，为0时解包到最高版本
        ///  return：是否成功
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }

            if (cutVer < BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }



            // Reading mirrors pack: position, then source cover id, then target cover id.
            // stPosition is filled in place rather than replaced.
            iRet = stPosition.unpack(ref srcBuf, cutVer);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iFromCoverID);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iTargetCoverID);

            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }


            return iRet;
        }

    };
}
