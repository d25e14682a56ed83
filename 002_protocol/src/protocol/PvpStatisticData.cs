/*
 * Serializes five PvP and multiplayer-PvE records to and from byte buffers using the tsf4g TDR
 * read and write buffers. Each class has a byte-array pack and unpack that check the buffer, wrap
 * it in a TdrWriteBuf or TdrReadBuf and pass it to the buffer overload. That overload clamps the
 * requested cut version, then writes or reads fields in declaration order and stops at the first
 * error. Fields added after a type's base version go on the wire only once the cut version reaches
 * their VERSION_ constant, and unpack resets skipped fields to zero. PvpStatisticData nests
 * PvpStatisticOneDate and PvpBattleRecord and passes its clamped cut version down to them, so the
 * writer and the reader must use the same cut version for the byte layouts to line up.
 */
using System;
using tsf4g_tdr_csharp;

#region define
namespace protocol
{
   /// <summary>
   /// PvP statistics record whose wire layout starts with the nested PvpStatisticOneDate, which is
   /// written at every accepted cut version. Eleven versioned fields follow it: the first two
   /// appear from cut version 161 and the last two only from 482.
   /// </summary>
   public class PvpStatisticData : tsf4g_csharp_interface, IPackable, IUnpackable
   {
       /// <summary>
       /// Both nested records are created here because pack and unpack call methods on them without
       /// checking for null. Setting either field to null would make those calls throw.
       /// </summary>
       public PvpStatisticData()
		{
			stPvpStatisticOneDate = new PvpStatisticOneDate();
			stLastRecordDetail = new PvpBattleRecord();
		}
      /// <summary>
      /// BASEVERSION is the lowest cut version accepted. CURRVERSION is the value that a request of
      /// 0, or any request above it, is clamped to.
      /// </summary>
      public static readonly UInt32 BASEVERSION = 5;
      public static readonly UInt32 CURRVERSION = 482;
      /// <summary>
      /// Each VERSION_ constant is the first cut version at which its field is serialized. Fields
      /// that share a value, such as the two rank-experience fields at 161, always appear or
      /// disappear together.
      /// </summary>
      public static readonly UInt32 VERSION_iRecordHighLadderRankExp = 161;
      public static readonly UInt32 VERSION_iRecordHighMilitaryRankExp = 161;
      public static readonly UInt32 VERSION_stLastRecordDetail = 270;
      public static readonly UInt32 VERSION_iRecordHighLadderRankLv = 281;
      public static readonly UInt32 VERSION_iRecordHighMilitaryRankLv = 281;
      public static readonly UInt32 VERSION_dwStandPvpWinCount = 379;
      public static readonly UInt32 VERSION_dwStandPvpKillCount = 379;
      public static readonly UInt32 VERSION_dwMovePvpWinCount = 379;
      public static readonly UInt32 VERSION_dwMovePvpKillCount = 379;
      public static readonly UInt32 VERSION_iRecordHighFreeMoveLadderRankExp = 482;
      public static readonly UInt32 VERSION_iRecordHighFreeMoveLadderRankLv = 482;

      public PvpStatisticOneDate stPvpStatisticOneDate;
      public Int32 iRecordHighLadderRankExp;		/*历史最高天梯经验*/
      public Int32 iRecordHighMilitaryRankExp;		/*历史最高军衔经验*/
      public PvpBattleRecord stLastRecordDetail;		/*上次最高记录*/
      public Int32 iRecordHighLadderRankLv;		/*历史最高天梯等级*/
      public Int32 iRecordHighMilitaryRankLv;		/*历史最高军衔等级*/
      public UInt32 dwStandPvpWinCount;		/*静止对战胜利数量*/
      public UInt32 dwStandPvpKillCount;		/*静止对战消灭玩家数量*/
      public UInt32 dwMovePvpWinCount;		/*移动对战胜利数量*/
      public UInt32 dwMovePvpKillCount;		/*移动对战消灭玩家数量*/
      public Int32 iRecordHighFreeMoveLadderRankExp;		/*历史最高自由移动天梯经验*/
      public Int32 iRecordHighFreeMoveLadderRankLv;		/*历史最高自由移动天梯等级*/

       /// <summary>
       /// Returns success without touching any field. unpack calls construct on the nested
       /// stLastRecordDetail in place of reading it from a stream older than 270.
       /// </summary>
       public TdrError.ErrorType construct()
       {
           TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
           return ret;
       }

       /// <summary>
       /// Rejects a null or empty array, or a size larger than the array. On success it hands back
       /// the writer's start buffer and the number of bytes written. On failure usedSize keeps the
       /// value the caller passed in.
       /// </summary>
       public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
       {
           if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }

           // size limits how many bytes the writer may use, so it can be smaller than the array.
           TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);


           TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
           if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
           {
               // buffer is reassigned from the writer, so the caller should use the returned
               // reference rather than the one it passed in.
               buffer = destBuf.getBeginPtr();
               usedSize = destBuf.getUsedSize();

           }

           return iRet;

       }

       public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           // A cutVer of 0, or anything above 482, becomes 482. After clamping, anything below 5
           // fails, so a request of 3 returns TDR_ERR_CUTVER_TOO_SMALL before any byte is written.
           if (cutVer == 0 || CURRVERSION < cutVer)
           {
               cutVer = CURRVERSION;
           }
           if (BASEVERSION > cutVer)
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

           // The nested record receives the already clamped cutVer, so it gates its own fields
           // against the same number.
           iRet = this.stPvpStatisticOneDate.pack(ref destBuf, cutVer);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
               return iRet;
           }

           // Example: with cutVer 300 this writes both rank-experience fields (161),
           // stLastRecordDetail (270) and both rank levels (281). It leaves out the four counters
           // (379) and the two free-move fields (482).
           if (cutVer >= PvpStatisticData.VERSION_iRecordHighLadderRankExp)
           {
               iRet = destBuf.writeInt32(this.iRecordHighLadderRankExp);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                  return iRet;
               }
           }

           if (cutVer >= PvpStatisticData.VERSION_iRecordHighMilitaryRankExp)
           {
               iRet = destBuf.writeInt32(this.iRecordHighMilitaryRankExp);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                  return iRet;
               }
           }

           // The nested record is put on the wire as a whole from 270 onward. Below that, nothing
           // for it is written at all.
           if (cutVer >= PvpStatisticData.VERSION_stLastRecordDetail)
           {
               iRet = this.stLastRecordDetail.pack(ref destBuf, cutVer);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                   return iRet;
               }
           }

           if (cutVer >= PvpStatisticData.VERSION_iRecordHighLadderRankLv)
           {
               iRet = destBuf.writeInt32(this.iRecordHighLadderRankLv);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                  return iRet;
               }
           }

           if (cutVer >= PvpStatisticData.VERSION_iRecordHighMilitaryRankLv)
           {
               iRet = destBuf.writeInt32(this.iRecordHighMilitaryRankLv);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                  return iRet;
               }
           }

           // From 379 the four counters are written in this fixed order: stand wins, stand kills,
           // move wins, move kills. The reader depends on the same order.
           if (cutVer >= PvpStatisticData.VERSION_dwStandPvpWinCount)
           {
               iRet = destBuf.writeUInt32(this.dwStandPvpWinCount);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                  return iRet;
               }
           }

           if (cutVer >= PvpStatisticData.VERSION_dwStandPvpKillCount)
           {
               iRet = destBuf.writeUInt32(this.dwStandPvpKillCount);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                  return iRet;
               }
           }

           if (cutVer >= PvpStatisticData.VERSION_dwMovePvpWinCount)
           {
               iRet = destBuf.writeUInt32(this.dwMovePvpWinCount);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                  return iRet;
               }
           }

           if (cutVer >= PvpStatisticData.VERSION_dwMovePvpKillCount)
           {
               iRet = destBuf.writeUInt32(this.dwMovePvpKillCount);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                  return iRet;
               }
           }

           // The free-move pair is last on the wire, so streams cut below 482 simply end after the
           // move kill count.
           if (cutVer >= PvpStatisticData.VERSION_iRecordHighFreeMoveLadderRankExp)
           {
               iRet = destBuf.writeInt32(this.iRecordHighFreeMoveLadderRankExp);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                  return iRet;
               }
           }

           if (cutVer >= PvpStatisticData.VERSION_iRecordHighFreeMoveLadderRankLv)
           {
               iRet = destBuf.writeInt32(this.iRecordHighFreeMoveLadderRankLv);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                  return iRet;
               }
           }
           // Reaching here means every write succeeded, so iRet holds TDR_NO_ERROR.
           return iRet;
       }


       /// <summary>
       /// Performs the same buffer checks as pack. Unlike pack, it sets usedSize even when
       /// unpacking fails, which shows how many bytes were consumed before the error.
       /// </summary>
       public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
       {
           if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }

           TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

           TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
           usedSize = srcBuf.getUsedSize();

           return ret;
       }


       public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           // This clamp matches pack. Because nothing in the stream records the version, the
           // caller must pass the cutVer the writer used, or fields will be read at shifted
           // offsets.
           if (cutVer == 0 || CURRVERSION < cutVer)
           {
               cutVer = CURRVERSION;
           }
           if (BASEVERSION > cutVer)
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

           // Any error from the nested read is returned at once, leaving the later fields with
           // whatever values they held before.
           iRet = this.stPvpStatisticOneDate.unpack(ref srcBuf, cutVer);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
               return iRet;
           }

           if (cutVer >= PvpStatisticData.VERSION_iRecordHighLadderRankExp)
           {
               iRet = srcBuf.readInt32(ref this.iRecordHighLadderRankExp);
               if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
           }
           else
           {
              // The field is absent from streams older than 161. It is reset to zero so that a
              // reused instance does not keep a stale value.
              this.iRecordHighLadderRankExp=0;
           }

           if (cutVer >= PvpStatisticData.VERSION_iRecordHighMilitaryRankExp)
           {
               iRet = srcBuf.readInt32(ref this.iRecordHighMilitaryRankExp);
               if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
           }
           else
           {
              this.iRecordHighMilitaryRankExp=0;
           }

           if (cutVer >= PvpStatisticData.VERSION_stLastRecordDetail)
           {
               iRet = this.stLastRecordDetail.unpack(ref srcBuf, cutVer);
               if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
           }
           else
           {
               // A stream older than 270 carries no last-record data, so the nested record is
               // handled by its construct method instead of being read.
               iRet = this.stLastRecordDetail.construct();
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                   return iRet;
               }
           }

           if (cutVer >= PvpStatisticData.VERSION_iRecordHighLadderRankLv)
           {
               iRet = srcBuf.readInt32(ref this.iRecordHighLadderRankLv);
               if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
           }
           else
           {
              // The same zero-on-absence rule applies to each field below, so every field of an
              // older stream ends with a defined value.
              this.iRecordHighLadderRankLv=0;
           }

           if (cutVer >= PvpStatisticData.VERSION_iRecordHighMilitaryRankLv)
           {
               iRet = srcBuf.readInt32(ref this.iRecordHighMilitaryRankLv);
               if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
           }
           else
           {
              this.iRecordHighMilitaryRankLv=0;
           }

           if (cutVer >= PvpStatisticData.VERSION_dwStandPvpWinCount)
           {
               iRet = srcBuf.readUInt32(ref this.dwStandPvpWinCount);
               if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
           }
           else
           {
              this.dwStandPvpWinCount=0;
           }

           if (cutVer >= PvpStatisticData.VERSION_dwStandPvpKillCount)
           {
               iRet = srcBuf.readUInt32(ref this.dwStandPvpKillCount);
               if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
           }
           else
           {
              this.dwStandPvpKillCount=0;
           }

           if (cutVer >= PvpStatisticData.VERSION_dwMovePvpWinCount)
           {
               iRet = srcBuf.readUInt32(ref this.dwMovePvpWinCount);
               if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
           }
           else
           {
              this.dwMovePvpWinCount=0;
           }

           if (cutVer >= PvpStatisticData.VERSION_dwMovePvpKillCount)
           {
               iRet = srcBuf.readUInt32(ref this.dwMovePvpKillCount);
               if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
           }
           else
           {
              this.dwMovePvpKillCount=0;
           }

           if (cutVer >= PvpStatisticData.VERSION_iRecordHighFreeMoveLadderRankExp)
           {
               iRet = srcBuf.readInt32(ref this.iRecordHighFreeMoveLadderRankExp);
               if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
           }
           else
           {
              this.iRecordHighFreeMoveLadderRankExp=0;
           }

           if (cutVer >= PvpStatisticData.VERSION_iRecordHighFreeMoveLadderRankLv)
           {
               iRet = srcBuf.readInt32(ref this.iRecordHighFreeMoveLadderRankLv);
               if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
           }
           else
           {
              this.iRecordHighFreeMoveLadderRankLv=0;
           }
           // iRet is TDR_NO_ERROR here, because each failed read has already returned early.
           return iRet;
       }

   }
}

namespace protocol
{

   /// <summary>
   /// Record of two unversioned Int32 values, with base and current version both 1. Any accepted
   /// cut version therefore gives the same eight-byte-free layout of iPvpType followed by
   /// iPvpMoneyAddFactor.
   /// </summary>
   public class PvpActivityInfo : tsf4g_csharp_interface, IPackable, IUnpackable
   {
       public PvpActivityInfo()
		{
		}
      public static readonly UInt32 BASEVERSION = 1;
      public static readonly UInt32 CURRVERSION = 1;

      public Int32 iPvpType;
      public Int32 iPvpMoneyAddFactor;

       public TdrError.ErrorType construct()
       {
           TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
           return ret;
       }

       /// <summary>
       /// Same wrapper contract as the other classes: the buffer is validated first, and buffer and
       /// usedSize are updated only on success.
       /// </summary>
       public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
       {
           if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }

           TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

           TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
           if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
           {
               buffer = destBuf.getBeginPtr();
               usedSize = destBuf.getUsedSize();

           }

           return iRet;

       }

       /// <summary>
       /// No field is gated, so cutVer matters here only for the clamp and the base-version check.
       /// </summary>
       public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if (cutVer == 0 || CURRVERSION < cutVer)
           {
               cutVer = CURRVERSION;
           }
           if (BASEVERSION > cutVer)
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

           // iPvpType is always written first and iPvpMoneyAddFactor second. unpack reads them in
           // that same order.
           iRet = destBuf.writeInt32(this.iPvpType);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = destBuf.writeInt32(this.iPvpMoneyAddFactor);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }
           return iRet;
       }


       /// <summary>
       /// usedSize is set from the reader whether or not unpacking succeeds.
       /// </summary>
       public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
       {
           if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }

           TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

           TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
           usedSize = srcBuf.getUsedSize();

           return ret;
       }


       /// <summary>
       /// Reads the two values in the order pack wrote them and returns the first read error.
       /// </summary>
       public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if (cutVer == 0 || CURRVERSION < cutVer)
           {
               cutVer = CURRVERSION;
           }
           if (BASEVERSION > cutVer)
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

           iRet = srcBuf.readInt32(ref this.iPvpType);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = srcBuf.readInt32(ref this.iPvpMoneyAddFactor);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }
           return iRet;
       }

   }
}

namespace protocol
{

   /// <summary>
   /// Per-battle increments sent as mail data. Versioned fields are mixed in among fixed ones, so
   /// the offset of iResult depends on whether iIncrKillCount is present.
   /// </summary>
   public class PvpMailData : tsf4g_csharp_interface, IPackable, IUnpackable
   {
       public PvpMailData()
		{
		}
      /// <summary>
      /// Base version 6 and current version 270, so a request of 1 to 5 fails and 0 or anything
      /// above 270 becomes 270.
      /// </summary>
      public static readonly UInt32 BASEVERSION = 6;
      public static readonly UInt32 CURRVERSION = 270;
      public static readonly UInt32 VERSION_iIncrKillCount = 66;
      public static readonly UInt32 VERSION_wPvpType = 249;
      public static readonly UInt32 VERSION_iIncrKilledCnt = 270;

      public Int32 iIncrLadderLevel;		/*天梯升级了多少级*/
      public Int32 iIncrLadderExp;		/*天梯经验增加了多少*/
      public Int32 iIncrMilitaryRankLevel;		/*军衔升级了多少级*/
      public Int32 iIncrMilitaryRankExp;		/*军衔经验增加了多少*/
      public Int32 iIncrEloValue;		/*增加了多少积分*/
      public Int32 iIncrPVPMoney;		/*金钱数增加了多少*/
      public Int32 iIncrPVPTotalWin;		/*增加了多少次胜利次数*/
      public Int32 iIncrPVPTotalFight;		/*增加了多少次战斗次数*/
      public Int32 iIncrKillCount;		/*增加了多少次杀人场次*/
      public Int32 iResult;		/*战场结果，具体参考PVP_RESULT*/
      public UInt16 wPvpType;		/*对战类型 详细见PVP_BATTLE_TYPE*/
      public Int32 iIncrKilledCnt;		/*增加了多少次被杀数*/

       public TdrError.ErrorType construct()
       {
           TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
           return ret;
       }

       /// <summary>
       /// Validates the array and size, then delegates. buffer and usedSize are updated only on
       /// success.
       /// </summary>
       public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
       {
           if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }

           TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

           TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
           if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
           {
               buffer = destBuf.getBeginPtr();
               usedSize = destBuf.getUsedSize();

           }

           return iRet;

       }

       /// <summary>
       /// The eight leading Int32 increments are written at every accepted cut version, before any
       /// gated field.
       /// </summary>
       public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if (cutVer == 0 || CURRVERSION < cutVer)
           {
               cutVer = CURRVERSION;
           }
           if (BASEVERSION > cutVer)
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

           // The fixed increments keep their declared order: ladder level, ladder experience,
           // military rank level and experience, ELO, money, total wins, total fights.
           iRet = destBuf.writeInt32(this.iIncrLadderLevel);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = destBuf.writeInt32(this.iIncrLadderExp);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = destBuf.writeInt32(this.iIncrMilitaryRankLevel);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = destBuf.writeInt32(this.iIncrMilitaryRankExp);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = destBuf.writeInt32(this.iIncrEloValue);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = destBuf.writeInt32(this.iIncrPVPMoney);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = destBuf.writeInt32(this.iIncrPVPTotalWin);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = destBuf.writeInt32(this.iIncrPVPTotalFight);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           // Example: with cutVer 100 the layout is the eight fixed values, iIncrKillCount (66)
           // and iResult. wPvpType (249) and iIncrKilledCnt (270) are left out.
           if (cutVer >= PvpMailData.VERSION_iIncrKillCount)
           {
               iRet = destBuf.writeInt32(this.iIncrKillCount);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                  return iRet;
               }
           }

           // iResult is not gated, so it follows iIncrKillCount when that field is present and
           // follows iIncrPVPTotalFight directly below 66.
           iRet = destBuf.writeInt32(this.iResult);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           if (cutVer >= PvpMailData.VERSION_wPvpType)
           {
               // wPvpType is the only UInt16 in this record and is written with writeUInt16. The
               // reader must use readUInt16 to stay aligned.
               iRet = destBuf.writeUInt16(this.wPvpType);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                  return iRet;
               }
           }

           if (cutVer >= PvpMailData.VERSION_iIncrKilledCnt)
           {
               iRet = destBuf.writeInt32(this.iIncrKilledCnt);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                  return iRet;
               }
           }
           return iRet;
       }


       /// <summary>
       /// Sets usedSize whether or not the buffer overload succeeds.
       /// </summary>
       public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
       {
           if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }

           TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

           TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
           usedSize = srcBuf.getUsedSize();

           return ret;
       }


       /// <summary>
       /// Mirrors pack field for field. Any change to the order or the gating in one method must be
       /// made in the other.
       /// </summary>
       public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if (cutVer == 0 || CURRVERSION < cutVer)
           {
               cutVer = CURRVERSION;
           }
           if (BASEVERSION > cutVer)
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

           iRet = srcBuf.readInt32(ref this.iIncrLadderLevel);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = srcBuf.readInt32(ref this.iIncrLadderExp);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = srcBuf.readInt32(ref this.iIncrMilitaryRankLevel);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = srcBuf.readInt32(ref this.iIncrMilitaryRankExp);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = srcBuf.readInt32(ref this.iIncrEloValue);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = srcBuf.readInt32(ref this.iIncrPVPMoney);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = srcBuf.readInt32(ref this.iIncrPVPTotalWin);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = srcBuf.readInt32(ref this.iIncrPVPTotalFight);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           // The gated reads check the same VERSION_ constants as pack, which keeps both sides in
           // step for any shared cutVer.
           if (cutVer >= PvpMailData.VERSION_iIncrKillCount)
           {
               iRet = srcBuf.readInt32(ref this.iIncrKillCount);
               if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
           }
           else
           {
              // A stream older than 66 has no kill count, so it is zeroed rather than left from an
              // earlier unpack.
              this.iIncrKillCount=0;
           }

           // Always read, at whatever offset the preceding gated field leaves it.
           iRet = srcBuf.readInt32(ref this.iResult);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           if (cutVer >= PvpMailData.VERSION_wPvpType)
           {
               iRet = srcBuf.readUInt16(ref this.wPvpType);
               if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
           }
           else
           {
              // wPvpType is zero for streams older than 249.
              this.wPvpType=0;
           }

           if (cutVer >= PvpMailData.VERSION_iIncrKilledCnt)
           {
               iRet = srcBuf.readInt32(ref this.iIncrKilledCnt);
               if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
               {
                   return iRet;
               }
           }
           else
           {
              // iIncrKilledCnt is zero for streams older than 270.
              this.iIncrKilledCnt=0;
           }
           return iRet;
       }

   }
}

namespace protocol
{

   /// <summary>
   /// Variable-length list of cheat types: an Int32 count followed by that many Int32 entries, with
   /// the count limited to 0 through 10 on both pack and unpack.
   /// </summary>
   public class PvpAntiCheatData : tsf4g_csharp_interface, IPackable, IUnpackable
   {
       public PvpAntiCheatData()
		{
			// Allocates the full ten slots so pack can accept any count up to 10. unpack later
			// replaces the array with one of exactly the read length.
			CheatTypeList = new Int32[10];
		}
      /// <summary>
      /// Base and current version are both 84. A request of 1 to 83 fails, while 0 or anything
      /// above 84 becomes 84.
      /// </summary>
      public static readonly UInt32 BASEVERSION = 84;
      public static readonly UInt32 CURRVERSION = 84;

      public Int32 iListCount;
      public Int32[] CheatTypeList;		/*CheatTypeList_Size*/

       public TdrError.ErrorType construct()
       {
           TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
           return ret;
       }

       /// <summary>
       /// Validates the array and size, then delegates. buffer and usedSize are updated only on
       /// success.
       /// </summary>
       public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
       {
           if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }

           TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

           TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
           if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
           {
               buffer = destBuf.getBeginPtr();
               usedSize = destBuf.getUsedSize();

           }

           return iRet;

       }

       /// <summary>
       /// The count is written before the range checks, so a failing check returns with the count
       /// already placed in destBuf.
       /// </summary>
       public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if (cutVer == 0 || CURRVERSION < cutVer)
           {
               cutVer = CURRVERSION;
           }
           if (BASEVERSION > cutVer)
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

           iRet = destBuf.writeInt32(this.iListCount);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           // A negative count is rejected with TDR_ERR_MINUS_REFER_VALUE.
           if (0 > this.iListCount)
           {
              return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
           }

           // A count above the fixed capacity of 10 is rejected with TDR_ERR_REFER_SURPASS_COUNT.
           if (10 < this.iListCount)
           {
               return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
           }

           // The array can be shorter than 10 after an unpack, or after being reassigned. In that
           // case a count larger than its length returns TDR_ERR_VAR_ARRAY_CONFLICT instead of
           // indexing past the end.
           if (this.CheatTypeList.Length < this.iListCount)
           {
              return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
           }

           // Only the first iListCount entries are written. With a count of 3 the stream holds the
           // count and then entries 0, 1 and 2, and the remaining slots are ignored.
           for (int i3 = 0; i3 < this.iListCount; ++i3)
           {
               iRet = destBuf.writeInt32(this.CheatTypeList[i3]);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                   return iRet;
               }
           }
           return iRet;
       }


       /// <summary>
       /// Sets usedSize from the reader even when unpacking fails.
       /// </summary>
       public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
       {
           if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }

           TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

           TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
           usedSize = srcBuf.getUsedSize();

           return ret;
       }


       /// <summary>
       /// Performs the same version clamp and the same count limits as pack, so a stream written by
       /// pack passes these checks.
       /// </summary>
       public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if (cutVer == 0 || CURRVERSION < cutVer)
           {
               cutVer = CURRVERSION;
           }
           if (BASEVERSION > cutVer)
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

           // The count is stored in the field before it is validated, so a rejected count stays in
           // iListCount after the error return.
           iRet = srcBuf.readInt32(ref this.iListCount);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           if (0 > this.iListCount)
           {
              return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
           }

           if (10 < this.iListCount)
           {
               return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
           }

           // The array is replaced with one of exactly iListCount elements, so a count of 0 leaves
           // an empty array. If a read fails partway, the unread entries stay zero.
           this.CheatTypeList = new Int32[iListCount];

           for (int i3 = 0; i3 < this.iListCount; ++i3)
           {
               // Entries are read into the fresh array in order, and the method stops at the first
               // read error.
               iRet = srcBuf.readInt32(ref this.CheatTypeList[i3]);
               if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
               {
                   return iRet;
               }
           }
           return iRet;
       }

   }
}

namespace protocol
{

   /// <summary>
   /// A pair of unversioned Int32 values, iType then iValue. Base and current version are both 1,
   /// so every accepted cut version gives the same layout.
   /// </summary>
   public class MultiPveSysDataItem : tsf4g_csharp_interface, IPackable, IUnpackable
   {
       public MultiPveSysDataItem()
		{
		}
      public static readonly UInt32 BASEVERSION = 1;
      public static readonly UInt32 CURRVERSION = 1;

       public Int32 iType;
       public Int32 iValue;

       public TdrError.ErrorType construct()
       {
           TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
           return ret;
       }

       /// <summary>
       /// Validates the array and size, then delegates. buffer and usedSize are updated only on
       /// success.
       /// </summary>
       public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
       {
           if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }

           TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

           TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
           if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
           {
               buffer = destBuf.getBeginPtr();
               usedSize = destBuf.getUsedSize();

           }

           return iRet;

       }

       /// <summary>
       /// After the version clamp, it writes iType followed by iValue and returns the first write
       /// error.
       /// </summary>
       public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if (cutVer == 0 || CURRVERSION < cutVer)
           {
               cutVer = CURRVERSION;
           }
           if (BASEVERSION > cutVer)
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

           iRet = destBuf.writeInt32(this.iType);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = destBuf.writeInt32(this.iValue);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }
           return iRet;
       }


       /// <summary>
       /// Sets usedSize from the reader whether or not unpacking succeeds.
       /// </summary>
       public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
       {
           if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
           {
               return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
           }

           TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

           TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
           usedSize = srcBuf.getUsedSize();

           return ret;
       }


       /// <summary>
       /// Reads iType and then iValue, matching the order pack writes them.
       /// </summary>
       public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
       {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

           if (cutVer == 0 || CURRVERSION < cutVer)
           {
               cutVer = CURRVERSION;
           }
           if (BASEVERSION > cutVer)
           {
               return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
           }

           iRet = srcBuf.readInt32(ref this.iType);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }

           iRet = srcBuf.readInt32(ref this.iValue);
           if (TdrError.ErrorType.TDR_NO_ERROR !=iRet)
           {
              return iRet;
           }
           return iRet;
       }

   }
}
#endregion
