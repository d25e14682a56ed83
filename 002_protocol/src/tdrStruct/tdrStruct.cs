/*
 * Decodes records made of 32-bit ints, fixed-length strings and fixed-size arrays from a byte
 * buffer through TdrReadBuf. In each class, the byte-array load checks the buffer, wraps it in a
 * TdrReadBuf, hands off to the reader overload and writes back the reader's used size. The reader
 * overload calls disableEndian, clamps the requested version, then reads fields in declaration
 * order and returns the first non-success code. Nested records are loaded on the same reader, so
 * one cursor advances through the whole outer record.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{

      /// <summary>
      /// Four 32-bit ints read back to back, 16 bytes per item; ResLevelAntiBotData holds 25 of
      /// these and loads each one on its own reader.
      /// </summary>
      public class AntiBotItem : tsf4g_csharp_interface
      {
         public int iValue;  // 加成
         public int iValueType;  // 加成类型 GamePlayConst.AntiBotItemType
         public int iMin;  // 最小随机值
         /// <summary>
         /// load stores iMin and iMax exactly as read and never compares them, so iMin may end up
         /// greater than iMax.
         /// </summary>
         public int iMax;  // 最大随机值

#region Normal Function
        /// <summary>
        /// Both version constants are 1, so the clamp in load turns every cutVer into 1 and the
        /// lower-bound check that follows passes.
        /// </summary>
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        /// <summary>
        /// Returns success without touching any field, so the instance keeps whatever values it
        /// already holds.
        /// </summary>
        public TdrError.ErrorType construct()
        {
          TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
          return ret;
        }
        /// <summary>
        /// A null or empty array, or a size larger than the array, is rejected before any read and
        /// leaves usedSize unchanged. Otherwise usedSize is set from the reader after the load,
        /// even when the load returned an error.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        /// <summary>
        /// Reads from a reader the caller owns, so an outer record and its nested items share one
        /// cursor. On the first failed read it returns at once: fields already read keep their new
        /// values and later fields keep their old ones.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // Example: a cutVer of 0 or 7 becomes CURRVERSION, which is 1, and a cutVer of 1
            // passes through unchanged.
            if (0 == cutVer ||  CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // The order iValue, iValueType, iMin, iMax is the wire layout. Swapping any two of
            // these reads would shift every later field, including the next item in an enclosing
            // array.
            ret = srcBuf.readInt32(ref this.iValue);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iValueType);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iMin);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iMax);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            return ret;
        }
#endregion
    };

      /// <summary>
      /// Three ints followed by exactly 25 AntiBotItem records, so one record spans 12 + 25 × 16 =
      /// 412 bytes of int data.
      /// </summary>
      public class ResLevelAntiBotData : tsf4g_csharp_interface
      {
         public int iLevelID;
         public int iGradeMinOffset;
         /// <summary>
         /// Read from the stream but not used to bound the item loop. All 25 slots are read
         /// whatever count this holds, so the stream must always carry 25 items.
         /// </summary>
         public int iItemNum;
         public AntiBotItem[] astItem;
   /// <summary>
   /// Preallocates all 25 items so that load can call load on each slot without creating objects
   /// first.
   /// </summary>
   public ResLevelAntiBotData()
   {
         this.astItem = new AntiBotItem[25];
         for (int i = 0; i < 25; ++i)
            this.astItem[i] = new AntiBotItem();
   }

#region Normal Function
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        public TdrError.ErrorType construct()
        {
          TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
          return ret;
        }
        /// <summary>
        /// The same guard and hand-off as the other byte-array overloads. usedSize comes back from
        /// the reader after all 25 nested items have been read, or after the read that failed.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            int i;
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer ||  CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // The three header ints come before any item, so a failure here leaves every item
            // untouched.
            ret = srcBuf.readInt32(ref this.iLevelID);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iGradeMinOffset);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iItemNum);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // Rebuilds the array only when it is shorter than 25, for example after a caller
            // assigned a smaller one. A longer array is kept, and entries past index 24 are never
            // loaded.
            if (this.astItem.Length < 25)
            {
               this.astItem = new AntiBotItem[25];
               for (int _j = 0; _j < 25; _j++)
                  this.astItem[_j] = new AntiBotItem();
            }
            // Each item reads from the same srcBuf, so item k starts 16 bytes after item k−1. The
            // first failing item stops the loop, and later items keep their previous contents.
            for (i = 0; i < 25; i++)
            {
               // Passes the already clamped cutVer down, so every item is read at the same version
               // as its parent.
               ret = this.astItem[i].load(ref srcBuf, cutVer);
	            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		            return ret;
            }
            return ret;
        }
#endregion
    };

      /// <summary>
      /// Three ints, a fixed-length name string, a count, then five ResAward records loaded on the
      /// same reader.
      /// </summary>
      public class ResPVPSeasonRankAward : tsf4g_csharp_interface
      {
         public int iRankAwardId;
         public int iMaxAwardRank;
         public int iMinAwardRank;
         public string szAwardNam;
         public int iAwardCount;
         public ResAward[] astAwards;
   public ResPVPSeasonRankAward()
   {
         this.astAwards = new ResAward[5];
         for (int i = 0; i < 5; ++i)
            this.astAwards[i] = new ResAward();
   }

#region Normal Function
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        /// <summary>
        /// Matches the literal 64 passed to readFKString in load. These are two separate values, so
        /// changing the string length means updating both.
        /// </summary>
        public static readonly UInt32 LENGTH_szAwardNam = 64;
        public TdrError.ErrorType construct()
        {
          TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
          return ret;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            int i;
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer ||  CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = srcBuf.readInt32(ref this.iRankAwardId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iMaxAwardRank);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iMinAwardRank);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // The fixed length given to readFKString, taken from a literal rather than
            // LENGTH_szAwardNam.
            int __szAwardNam = 64;
            ret = srcBuf.readFKString(ref this.szAwardNam, __szAwardNam);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // Stored as read. The loop below always loads five awards, whatever this count says.
            ret = srcBuf.readInt32(ref this.iAwardCount);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // Restores a five-slot array when the current one is shorter, filling it with fresh
            // ResAward objects. Shorter arrays come only from outside assignment, because the
            // constructor allocates five.
            if (this.astAwards.Length < 5)
            {
               this.astAwards = new ResAward[5];
               for (int _j = 0; _j < 5; _j++)
                  this.astAwards[_j] = new ResAward();
            }
            // Each ResAward reads from the shared srcBuf in slot order. An error in slot 2 returns
            // with slots 0 and 1 updated and slots 3 and 4 unchanged.
            for (i = 0; i < 5; i++)
            {
               ret = this.astAwards[i].load(ref srcBuf, cutVer);
	            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		            return ret;
            }
            return ret;
        }
#endregion
    };

      /// <summary>
      /// The same layout as the rank award without the min/max rank pair: two ints, a 64-length
      /// name, a count, then five awards.
      /// </summary>
      public class ResPVPSeasonLadderAward : tsf4g_csharp_interface
      {
         public int iLadderAwardId;
         public int iLadder;
         public string szAwardNam;
         public int iAwardCount;
         public ResAward[] astAwards;
   public ResPVPSeasonLadderAward()
   {
         this.astAwards = new ResAward[5];
         for (int i = 0; i < 5; ++i)
            this.astAwards[i] = new ResAward();
   }

#region Normal Function
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        /// <summary>
        /// Mirrors the literal 64 used in load, so the two must change together.
        /// </summary>
        public static readonly UInt32 LENGTH_szAwardNam = 64;
        public TdrError.ErrorType construct()
        {
          TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
          return ret;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            int i;
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer ||  CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = srcBuf.readInt32(ref this.iLadderAwardId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // iLadder comes directly before the name string in the stream, so its position decides
            // where the string read starts.
            ret = srcBuf.readInt32(ref this.iLadder);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            int __szAwardNam = 64;
            ret = srcBuf.readFKString(ref this.szAwardNam, __szAwardNam);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // Stored as read. Exactly five awards are loaded below regardless of this value.
            ret = srcBuf.readInt32(ref this.iAwardCount);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // Replaces the array only if it holds fewer than five entries, so that the indexed
            // loads below have an object in each slot.
            if (this.astAwards.Length < 5)
            {
               this.astAwards = new ResAward[5];
               for (int _j = 0; _j < 5; _j++)
                  this.astAwards[_j] = new ResAward();
            }
            for (i = 0; i < 5; i++)
            {
               ret = this.astAwards[i].load(ref srcBuf, cutVer);
	            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		            return ret;
            }
            return ret;
        }
#endregion
    };

      /// <summary>
      /// One int id followed by two fixed 64-length strings, read in the order id, name, value.
      /// </summary>
      public class ResPVPSeasonConfig : tsf4g_csharp_interface
      {
         public int iPvpCfgId;
         public string szCfgName;
         public string szCfgValue;

#region Normal Function
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        /// <summary>
        /// Both constants match the literals 64 used in load, where each string gets its own local
        /// length.
        /// </summary>
        public static readonly UInt32 LENGTH_szCfgName = 64;
        public static readonly UInt32 LENGTH_szCfgValue = 64;
        public TdrError.ErrorType construct()
        {
          TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
          return ret;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer ||  CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = srcBuf.readInt32(ref this.iPvpCfgId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // If the name read fails, szCfgValue is not read and keeps its previous value.
            int __szCfgName = 64;
            ret = srcBuf.readFKString(ref this.szCfgName, __szCfgName);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            int __szCfgValue = 64;
            ret = srcBuf.readFKString(ref this.szCfgValue, __szCfgValue);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            return ret;
        }
#endregion
    };

      /// <summary>
      /// The same field layout and load steps as ResPVPSeasonRankAward. The two classes are
      /// independent, so a change to one wire format must be made in the other by hand.
      /// </summary>
      public class ResChallSeasonRankAward : tsf4g_csharp_interface
      {
         public int iRankAwardId;
         public int iMaxAwardRank;
         public int iMinAwardRank;
         public string szAwardNam;
         public int iAwardCount;
         public ResAward[] astAwards;
   public ResChallSeasonRankAward()
   {
         this.astAwards = new ResAward[5];
         for (int i = 0; i < 5; ++i)
            this.astAwards[i] = new ResAward();
   }

#region Normal Function
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        /// <summary>
        /// Kept equal to the literal 64 passed to readFKString in load.
        /// </summary>
        public static readonly UInt32 LENGTH_szAwardNam = 64;
        public TdrError.ErrorType construct()
        {
          TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
          return ret;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            int i;
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer ||  CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // The three ints are read in the order id, max rank, min rank. Nothing checks that the
            // max is at least the min.
            ret = srcBuf.readInt32(ref this.iRankAwardId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iMaxAwardRank);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iMinAwardRank);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            int __szAwardNam = 64;
            ret = srcBuf.readFKString(ref this.szAwardNam, __szAwardNam);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // Stored as read. It does not limit how many of the five award slots are loaded.
            ret = srcBuf.readInt32(ref this.iAwardCount);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // Ensures five slots exist before the indexed loop, replacing a shorter array with new
            // ResAward objects.
            if (this.astAwards.Length < 5)
            {
               this.astAwards = new ResAward[5];
               for (int _j = 0; _j < 5; _j++)
                  this.astAwards[_j] = new ResAward();
            }
            for (i = 0; i < 5; i++)
            {
               ret = this.astAwards[i].load(ref srcBuf, cutVer);
	            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		            return ret;
            }
            return ret;
        }
#endregion
    };

      /// <summary>
      /// The same shape as ResPVPSeasonConfig: an int id, then two 64-length strings, read in
      /// declaration order.
      /// </summary>
      public class ResChallSeasonConfig : tsf4g_csharp_interface
      {
         public int iChallCfgId;
         public string szCfgName;
         public string szCfgValue;

#region Normal Function
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        public static readonly UInt32 LENGTH_szCfgName = 64;
        public static readonly UInt32 LENGTH_szCfgValue = 64;
        public TdrError.ErrorType construct()
        {
          TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
          return ret;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer ||  CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // The id is read first. A short buffer that fails here leaves both strings as they
            // were.
            ret = srcBuf.readInt32(ref this.iChallCfgId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            int __szCfgName = 64;
            ret = srcBuf.readFKString(ref this.szCfgName, __szCfgName);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            int __szCfgValue = 64;
            ret = srcBuf.readFKString(ref this.szCfgValue, __szCfgValue);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            return ret;
        }
#endregion
    };

      /// <summary>
      /// One int followed by nine unsigned 16-bit scores, so 4 + 9 × 2 = 22 bytes per record.
      /// </summary>
      public class ResPvpLadderExpWinConfig : tsf4g_csharp_interface
      {
         public int iPvpLadder;
         /// <summary>
         /// Holds exactly nine entries, indexed from 0 to 8, and filled in stream order.
         /// </summary>
         public ushort[] WinScores;
   public ResPvpLadderExpWinConfig()
   {
         // Allocates the nine slots that load fills. load itself never reallocates this array.
         this.WinScores = new ushort[9];
   }

#region Normal Function
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        public TdrError.ErrorType construct()
        {
          TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
          return ret;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            int i;
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer ||  CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = srcBuf.readInt32(ref this.iPvpLadder);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // Reads by ref straight into each array slot. If the read at index 4 fails, slots 0 to
            // 3 hold new values and slots 5 to 8 keep old ones.
            for (i = 0; i < 9; i++)
            {
               ret = srcBuf.readUInt16(ref this.WinScores[i]);
	            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		            return ret;
            }
            return ret;
        }
#endregion
    };

      /// <summary>
      /// The same 22-byte layout as the win config, one int and nine unsigned 16-bit values, with
      /// the array holding loss scores.
      /// </summary>
      public class ResPvpLadderExpLoseConfig : tsf4g_csharp_interface
      {
         public int iPvpLadder;
         public ushort[] LoseScores;
   public ResPvpLadderExpLoseConfig()
   {
         // Nine slots, matching the fixed loop count in load.
         this.LoseScores = new ushort[9];
   }

#region Normal Function
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        public TdrError.ErrorType construct()
        {
          TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
          return ret;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            int i;
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer ||  CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = srcBuf.readInt32(ref this.iPvpLadder);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // The loop count 9 is a literal, separate from the constructor's array size, so both
            // must change together.
            for (i = 0; i < 9; i++)
            {
               ret = srcBuf.readUInt16(ref this.LoseScores[i]);
	            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		            return ret;
            }
            return ret;
        }
#endregion
    };

      /// <summary>
      /// A 64-length string, fourteen ints and then a 64-length and a 128-length string, all read
      /// in declaration order. The ints alone take 14 × 4 = 56 bytes.
      /// </summary>
      public class ResUsrGiftCfg : tsf4g_csharp_interface
      {
         public string szOpenID;
         public int iReason;
         public int iType;
         public int iSubType;
         public int iValue;
         public int iTypeEx;
         public int iSubTypeEx;
         public int iValueEx;
         /// <summary>
         /// Sits between the second and third type/subtype/value triples in the wire order, so it
         /// is the eighth int read.
         /// </summary>
         public int iExpire;
         public int iType3;
         public int iSubType3;
         public int iValue3;
         public int iType4;
         public int iSubType4;
         public int iValue4;
         public string szMailTitle;
         public string szMailContent;

#region Normal Function
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        public static readonly UInt32 LENGTH_szOpenID = 64;
        public static readonly UInt32 LENGTH_szMailTitle = 64;
        /// <summary>
        /// Twice the title length. The literal 128 in load must stay equal to it.
        /// </summary>
        public static readonly UInt32 LENGTH_szMailContent = 128;
        public TdrError.ErrorType construct()
        {
          TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
          return ret;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer ||  CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // The record starts with a string, unlike the other classes here, which lead with an
            // int. A failure on this first read leaves all fourteen ints unchanged.
            int __szOpenID = 64;
            ret = srcBuf.readFKString(ref this.szOpenID, __szOpenID);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // From here, fourteen ints follow with no gaps. Each read advances the shared reader
            // by one 32-bit value before the next starts.
            ret = srcBuf.readInt32(ref this.iReason);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iType);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iSubType);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iValue);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iTypeEx);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iSubTypeEx);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iValueEx);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // Read after the ...Ex triple and before the ...3 triple, which matches the field
            // order above. Moving this read would misalign every later int and both trailing
            // strings.
            ret = srcBuf.readInt32(ref this.iExpire);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iType3);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iSubType3);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iValue3);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iType4);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iSubType4);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            ret = srcBuf.readInt32(ref this.iValue4);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // The title and content strings come after all the ints, so a truncated tail can fail
            // here with every int already set.
            int __szMailTitle = 64;
            ret = srcBuf.readFKString(ref this.szMailTitle, __szMailTitle);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // Uses 128 to match LENGTH_szMailContent, not the 64 used for the title.
            int __szMailContent = 128;
            ret = srcBuf.readFKString(ref this.szMailContent, __szMailContent);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            return ret;
        }
#endregion
    };

      /// <summary>
      /// Two fixed 128-length strings read one after the other, with no int fields.
      /// </summary>
      public class AvatarResDeail : tsf4g_csharp_interface
      {
         public string szPrefabPath;
         public string szMatPath;

#region Normal Function
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        /// <summary>
        /// Both lengths match the literal 128 values passed to readFKString in load.
        /// </summary>
        public static readonly UInt32 LENGTH_szPrefabPath = 128;
        public static readonly UInt32 LENGTH_szMatPath = 128;
        public TdrError.ErrorType construct()
        {
          TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
          return ret;
        }
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer ||  CURRVERSION < cutVer)
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // If this first read fails, szMatPath is not read and keeps its previous value.
            int __szPrefabPath = 128;
            ret = srcBuf.readFKString(ref this.szPrefabPath, __szPrefabPath);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            // Starts where the reader stopped after the first string, so the second string's
            // position depends on how much readFKString consumed for szPrefabPath.
            int __szMatPath = 128;
            ret = srcBuf.readFKString(ref this.szMatPath, __szMatPath);
	        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		        return ret;
            return ret;
        }
#endregion
    };
}
