/*
 * Defines eight record classes that fill their public fields from a binary buffer through the
 * tsf4g_tdr_csharp reader, using the same pattern in each. A caller either hands a byte array to
 * the four-argument load, which checks the array, wraps it in a TdrReadBuf and delegates, or
 * passes an existing TdrReadBuf to the two-argument load. That load reads the fields one after
 * another in a fixed order and stops at the first non-success code. ResSubLevelDesc and
 * ResMultiTaskLevel hold nested records and call their load methods on the same reader, so the
 * nested fields are read in the middle of the parent's sequence. Every class keeps BASEVERSION and
 * CURRVERSION at 1.
 */
#pragma warning disable 1591
#region tdr-generated code
namespace tdrStruct
{
  /// <summary>
  /// Record of fourteen Int32 values. It is read on its own or embedded inside ResSubLevelDesc,
  /// where its values sit between iLeaveSceneMode and szTipOnFailure in the stream.
  /// </summary>
  public class ResLevelScoreAndMoney : tsf4g_csharp_interface
  {
    /// <summary>
    /// Nothing is set here, so every field stays 0 until load assigns it.
    /// </summary>
    public ResLevelScoreAndMoney()
    {
    }
    /// <summary>
    /// Both loads compare cutVer against this pair. A zero or too-new cutVer is replaced by
    /// CURRVERSION, and anything still below BASEVERSION is rejected.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// Does no work and always reports TDR_NO_ERROR, leaving the fields as they are.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return iRet;
    }
    /// <summary>
    /// Entry point for a raw array. It reads at most size bytes from the array and reports through
    /// usedSize how far the reader got, so a caller can step to the next record in the same array.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      // Rejects a null array, an empty array, or a size larger than the array (for example size 60
      // with a 56-byte array) before any reader is made. In these cases usedSize is left
      // untouched.
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      // The reader is created over the caller's array and limited to the first size bytes.
      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
      // usedSize is written even when load failed, so after an error it holds whatever getUsedSize
      // reports at the point where reading stopped, not the size of a full record.
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }
    /// <summary>
    /// Reads all fields in declaration order from the current reader position. On failure it
    /// returns the reader's code, and fields before the failing one already hold new values while
    /// later ones keep their old ones.
    /// </summary>
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      // Each load starts with this call, including loads reached through a parent record. The same
      // reader therefore gets the same setting no matter how deeply the record is nested.
      srcBuf.disableEndian();

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      // Worked values: cutVer 0 becomes 1, cutVer 7 becomes 1, and cutVer 1 stays 1. The
      // normalized value is what nested loads receive.
      if (0 == cutVer || cutVer > CURRVERSION)
      {
        cutVer = CURRVERSION;
      }

      if (cutVer < BASEVERSION)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // The order of these calls is the layout the data must follow. If you swap two reads, each
      // field gets the other's bytes, and the type of the reads after it does not change.
      iRet = srcBuf.readInt32(ref iMoneyBase);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMultikillMoneyBase);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMultikillMoneyGain);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Each step has the same shape: read one Int32, then return right away on a non-success
      // code. If this read fails, the first three fields are already updated and the remaining ten
      // are not.
      iRet = srcBuf.readInt32(ref iHeadshotMoney);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMoneyUpLimit);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iScoreBase);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMultikillScoreBase);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMultikillScoreGain);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iHeadshotScore);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMinTimeScore);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iScoreUpLimit);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMinTime);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMaxTime);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iEnemyNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // At this point every read has succeeded, so the value returned is TDR_NO_ERROR.
      return iRet;
    }
    /// <summary>
    /// Public mutable fields filled only by load. Their declaration order matches the read order
    /// but has no effect on it.
    /// </summary>
    public int iMoneyBase;
    public int iMultikillMoneyBase;
    public int iMultikillMoneyGain;
    public int iHeadshotMoney;
    public int iMoneyUpLimit;
    public int iScoreBase;
    public int iMultikillScoreBase;
    public int iMultikillScoreGain;
    public int iHeadshotScore;
    public int iMinTimeScore;
    public int iScoreUpLimit;
    public int iMinTime;
    public int iMaxTime;
    public int iEnemyNum;
  }
}
#endregion
#region tdr-generated code
namespace tdrStruct
{

  /// <summary>
  /// Large record mixing Int32 values, strings read with fixed limits, four nested LevelAward
  /// entries and one embedded ResLevelScoreAndMoney. All of them are read from a single reader in
  /// one pass.
  /// </summary>
  public class ResSubLevelDesc : tsf4g_csharp_interface
  {
    /// <summary>
    /// Creates the nested objects up front, because load calls into astAwards[0..3] and
    /// stScoreAndMoney without allocating them. Replacing them with null or a shorter array makes
    /// load throw.
    /// </summary>
    public ResSubLevelDesc()
    {
      astAwards = new LevelAward[4];
      for (int i = 0; i < 4; ++i)
      {
        astAwards[i] = new LevelAward();
      }
      stScoreAndMoney = new ResLevelScoreAndMoney();
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// These lengths match the literal len values used in load, but load does not read them.
    /// Changing a constant here leaves the read limits as they are, and the two must be kept in
    /// step by hand.
    /// </summary>
    public static readonly uint LENGTH_szScenePath = 128;
    public static readonly uint LENGTH_szCamera = 128;
    public static readonly uint LENGTH_szPrefabPath = 128;
    public static readonly uint LENGTH_szLevelDataPath = 128;
    public static readonly uint LENGTH_szName = 64;
    public static readonly uint LENGTH_szDesc = 512;
    public static readonly uint LENGTH_szIcon = 128;
    public static readonly uint LENGTH_szTipOnFailure = 200;
    public static readonly uint LENGTH_szBGM = 128;
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return iRet;
    }
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      if (0 == cutVer || cutVer > CURRVERSION)
      {
        cutVer = CURRVERSION;
      }

      if (cutVer < BASEVERSION)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      iRet = srcBuf.readInt32(ref iID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iLevelID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iLevelBaseGrade);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iSoldierIDOffset);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // The do/while(false) runs its body exactly once. It only gives len its own scope, so each
      // string read can declare a variable with the same name.
      do
      {
        uint len = 128;
        // The second argument is the length limit for this string (128 here, the same value as
        // LENGTH_szScenePath). The result code is checked after the block.
        iRet = srcBuf.readFKString(ref szScenePath, (int)len);
      } while (false);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      do
      {
        uint len = 128;
        iRet = srcBuf.readFKString(ref szCamera, (int)len);
      } while (false);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      do
      {
        uint len = 128;
        iRet = srcBuf.readFKString(ref szPrefabPath, (int)len);
      } while (false);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      do
      {
        uint len = 128;
        iRet = srcBuf.readFKString(ref szLevelDataPath, (int)len);
      } while (false);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      do
      {
        uint len = 64;
        // szName uses a limit of 64, unlike the 128 used by the path strings around it. A wrong
        // value shifts every later field.
        iRet = srcBuf.readFKString(ref szName, (int)len);
      } while (false);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      do
      {
        uint len = 512;
        // szDesc has the largest limit in this record, 512, matching LENGTH_szDesc.
        iRet = srcBuf.readFKString(ref szDesc, (int)len);
      } while (false);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      do
      {
        uint len = 128;
        iRet = srcBuf.readFKString(ref szIcon, (int)len);
      } while (false);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Eleven Int32 values follow here, from iRequireSublevelId to iFitFire. After them come
      // iAwardId1..5 and iAwardPkg1..6 in numeric order.
      iRet = srcBuf.readInt32(ref iRequireSublevelId);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iRequireLevel);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iRequireStarCnt);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iIsElite);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iIsServerForbid);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMode);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iBunkerDrumLv);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iCost);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMaxPlayNumber);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iFitPower);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iFitFire);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iAwardId1);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iAwardId2);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iAwardId3);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iAwardId4);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iAwardId5);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iAwardPkg1);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iAwardPkg2);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iAwardPkg3);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iAwardPkg4);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iAwardPkg5);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iAwardPkg6);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // The loop bound of 4 matches the array size allocated in the constructor. The awards are
      // read in index order, and all of them come after iAwardPkg6 and before iLevelType.
      for (int i0 = 0; i0 < 4; ++i0)
      {
        // Each award is read from the same reader and continues from where the previous read
        // stopped. It receives the cutVer that was already normalized above, and the first failing
        // award ends the whole load.
        iRet = astAwards[i0].load(ref srcBuf, cutVer);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
          return iRet;
        }
      }
      iRet = srcBuf.readInt32(ref iLevelType);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iEnterSceneMode);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iLeaveSceneMode);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // The embedded record adds its fourteen Int32 values at this point. Its own load normalizes
      // cutVer again and calls disableEndian again on the shared reader.
      iRet = stScoreAndMoney.load(ref srcBuf, cutVer);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      do
      {
        uint len = 200;
        // szTipOnFailure is read with a limit of 200, the only limit in this record that is not a
        // power of two.
        iRet = srcBuf.readFKString(ref szTipOnFailure, (int)len);
      } while (false);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Fourteen Int32 values run from here through iEnemyMaxLeiSheQiu, and szBGM closes the
      // record.
      iRet = srcBuf.readInt32(ref iTimesLimit);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iTimesResetPrice);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iDropItemMaxNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iDropGoldMaxNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iRaidsTicketNum);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iAwardPkgShow);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMaxDropYiLiaoBao);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMaxDropShouLei);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMaxDropHuoJianTong);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMaxDropJiHuo);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iMaxDropWuRenJi);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iEnemyMaxZiBaoDog);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iEnemyMaxWuRenJi);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readInt32(ref iEnemyMaxLeiSheQiu);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      do
      {
        uint len = 128;
        // szBGM is the last field. If this read fails, every other field is already populated and
        // only this string keeps its previous value.
        iRet = srcBuf.readFKString(ref szBGM, (int)len);
      } while (false);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Reached only after every read, including the nested ones, has succeeded.
      return iRet;
    }
    public int iID;
    public int iLevelID;
    public int iLevelBaseGrade;
    public int iSoldierIDOffset;
    /// <summary>
    /// String fields start as null and stay null unless load gets far enough to read them.
    /// </summary>
    public string szScenePath;
    public string szCamera;
    public string szPrefabPath;
    public string szLevelDataPath;
    public string szName;
    public string szDesc;
    public string szIcon;
    public int iRequireSublevelId;
    public int iRequireLevel;
    public int iRequireStarCnt;
    public int iIsElite;
    public int iIsServerForbid;
    public int iMode;
    public int iBunkerDrumLv;
    public int iCost;
    public int iMaxPlayNumber;
    public int iFitPower;
    public int iFitFire;
    public int iAwardId1;
    public int iAwardId2;
    public int iAwardId3;
    public int iAwardId4;
    public int iAwardId5;
    public int iAwardPkg1;
    public int iAwardPkg2;
    public int iAwardPkg3;
    public int iAwardPkg4;
    public int iAwardPkg5;
    public int iAwardPkg6;
    /// <summary>
    /// Fixed array of four elements, created in the constructor and filled element by element by
    /// load.
    /// </summary>
    public LevelAward[] astAwards;
    public int iLevelType;
    public int iEnterSceneMode;
    public int iLeaveSceneMode;
    /// <summary>
    /// Embedded record created in the constructor. Its values are overwritten in place by load, not
    /// replaced.
    /// </summary>
    public ResLevelScoreAndMoney stScoreAndMoney;
    public string szTipOnFailure;
    public int iTimesLimit;
    public int iTimesResetPrice;
    public int iDropItemMaxNum;
    public int iDropGoldMaxNum;
    public int iRaidsTicketNum;
    public int iAwardPkgShow;
    public int iMaxDropYiLiaoBao;
    public int iMaxDropShouLei;
    public int iMaxDropHuoJianTong;
    public int iMaxDropJiHuo;
    public int iMaxDropWuRenJi;
    public int iEnemyMaxZiBaoDog;
    public int iEnemyMaxWuRenJi;
    public int iEnemyMaxLeiSheQiu;
    public string szBGM;
  }
}
#endregion
#region tdr-generated code
namespace tdrStruct
{

  /// <summary>
  /// Record of one Int32 followed by fourteen floats, read in the order the fields are declared.
  /// </summary>
  public class ResClgLevelAward : tsf4g_csharp_interface
  {
    /// <summary>
    /// Leaves the Int32 and all floats at 0 until load runs.
    /// </summary>
    public ResClgLevelAward()
    {
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return iRet;
    }
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      if (0 == cutVer || cutVer > CURRVERSION)
      {
        cutVer = CURRVERSION;
      }

      if (cutVer < BASEVERSION)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // The single integer comes first, and every later field is read with readFloat, so the
      // stream must hold float values from this point on.
      iRet = srcBuf.readInt32(ref iGuanKaDengJi);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Uses the same early-return pattern as the integer reads, differing only in the reader call
      // and the target type.
      iRet = srcBuf.readFloat(ref fJinBiJiangLiXiShu);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fJiChuJinBi);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fLianShaJiChuJinBi);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fLianShaJinBiJiaCheng);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fBaoTouJinBi);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fJinBiShangXian);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fJiChuDeFen);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fLianShaJiChuDeFen);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fLianShaFenShuJiaCheng);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fBaoTouFenShu);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fZuiXiaoShiJianDeFen);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fFenShuShangXian);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fZuiXiaoShiJian);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fZuiDaShiJian);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Returned only after all fifteen reads have succeeded.
      return iRet;
    }
    public int iGuanKaDengJi;
    public float fJinBiJiangLiXiShu;
    public float fJiChuJinBi;
    public float fLianShaJiChuJinBi;
    public float fLianShaJinBiJiaCheng;
    public float fBaoTouJinBi;
    public float fJinBiShangXian;
    public float fJiChuDeFen;
    public float fLianShaJiChuDeFen;
    public float fLianShaFenShuJiaCheng;
    public float fBaoTouFenShu;
    public float fZuiXiaoShiJianDeFen;
    public float fFenShuShangXian;
    public float fZuiXiaoShiJian;
    public float fZuiDaShiJian;
  }
}
#endregion
#region tdr-generated code
namespace tdrStruct
{

  /// <summary>
  /// Record of one Int32 followed by exactly thirty Int32 values kept in ChlgLevels.
  /// </summary>
  public class ResClgLevelGrade : tsf4g_csharp_interface
  {
    public ResClgLevelGrade()
    {
      // Allocates the thirty-slot array that load writes into. The loop in load assumes at least
      // thirty elements.
      ChlgLevels = new int[30];
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return iRet;
    }
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      if (0 == cutVer || cutVer > CURRVERSION)
      {
        cutVer = CURRVERSION;
      }

      if (cutVer < BASEVERSION)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // The leading integer is read before the array, so it comes first in the stream.
      iRet = srcBuf.readInt32(ref iWanJiaDengJi);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // The fixed count of 30 means the stream always supplies thirty values. There is no length
      // prefix and no way to read fewer.
      for (int i0 = 0; i0 < 30; ++i0)
      {
        // Writes straight into the array slot by reference. On a failure at index i, slots 0..i-1
        // hold new values and the rest keep old ones.
        iRet = srcBuf.readInt32(ref ChlgLevels[i0]);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
          return iRet;
        }
      }
      return iRet;
    }
    public int iWanJiaDengJi;
    public int[] ChlgLevels;
  }
}
#endregion
#region tdr-generated code
namespace tdrStruct
{

  /// <summary>
  /// Same layout as ResClgLevelGrade, except that seventy integers follow the leading Int32 instead
  /// of thirty.
  /// </summary>
  public class ResNewClgLevelGrade : tsf4g_csharp_interface
  {
    public ResNewClgLevelGrade()
    {
      // The array size must stay in step with the 70 in the load loop, or load will index past the
      // end.
      ChlgLevels = new int[70];
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return iRet;
    }
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      if (0 == cutVer || cutVer > CURRVERSION)
      {
        cutVer = CURRVERSION;
      }

      if (cutVer < BASEVERSION)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      iRet = srcBuf.readInt32(ref iWanJiaDengJi);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Reads seventy consecutive Int32 values with no length prefix, so the count is fixed in
      // code.
      for (int i0 = 0; i0 < 70; ++i0)
      {
        iRet = srcBuf.readInt32(ref ChlgLevels[i0]);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
          return iRet;
        }
      }
      return iRet;
    }
    public int iWanJiaDengJi;
    public int[] ChlgLevels;
  }
}
#endregion
#region tdr-generated code
namespace tdrStruct
{

  /// <summary>
  /// Small record of one Int32 level value followed by three floats.
  /// </summary>
  public class ResSoldierScore : tsf4g_csharp_interface
  {
    /// <summary>
    /// All four fields start at 0.
    /// </summary>
    public ResSoldierScore()
    {
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return iRet;
    }
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      if (0 == cutVer || cutVer > CURRVERSION)
      {
        cutVer = CURRVERSION;
      }

      if (cutVer < BASEVERSION)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // The integer is read first, followed by the three floats in the order fKilledScore,
      // fShootHeadScore, fMultiKilledScore.
      iRet = srcBuf.readInt32(ref iSoldierLevel);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fKilledScore);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fShootHeadScore);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      iRet = srcBuf.readFloat(ref fMultiKilledScore);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      return iRet;
    }
    public int iSoldierLevel;
    public float fKilledScore;
    public float fShootHeadScore;
    public float fMultiKilledScore;
  }
}
#endregion
#region tdr-generated code
namespace tdrStruct
{

  /// <summary>
  /// Holds a single string read with a limit of 128. ResMultiTaskLevel reads twenty of these in a
  /// row.
  /// </summary>
  public class SubLevelDescInfo : tsf4g_csharp_interface
  {
    public SubLevelDescInfo()
    {
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// The load below uses its own literal 128 and does not read this constant.
    /// </summary>
    public static readonly uint LENGTH_szSubLevelPath = 128;
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return iRet;
    }
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      if (0 == cutVer || cutVer > CURRVERSION)
      {
        cutVer = CURRVERSION;
      }

      if (cutVer < BASEVERSION)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // The block scopes len so the pattern matches the multi-string records. It runs once.
      do
      {
        uint len = 128;
        // If this read fails, szSubLevelPath keeps its previous value, which is null on a new
        // instance.
        iRet = srcBuf.readFKString(ref szSubLevelPath, (int)len);
      } while (false);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      return iRet;
    }
    public string szSubLevelPath;
  }
}
#endregion
#region tdr-generated code
namespace tdrStruct
{

  /// <summary>
  /// Record made of one Int32 followed by twenty SubLevelDescInfo entries, all read from one
  /// reader.
  /// </summary>
  public class ResMultiTaskLevel : tsf4g_csharp_interface
  {
    /// <summary>
    /// Fills all twenty slots with new instances, because load calls load on each slot without
    /// checking for null.
    /// </summary>
    public ResMultiTaskLevel()
    {
      astSubLevelDescs = new SubLevelDescInfo[20];
      for (int i = 0; i < 20; ++i)
      {
        astSubLevelDescs[i] = new SubLevelDescInfo();
      }
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
    {
      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
      return iRet;
    }
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }

      tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
      usedSize = srcBuf.getUsedSize();
      return iRet;
    }
    public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();

      tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

      if (0 == cutVer || cutVer > CURRVERSION)
      {
        cutVer = CURRVERSION;
      }

      if (cutVer < BASEVERSION)
      {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // The level id is read before any sub-entry, so it comes first in the stream.
      iRet = srcBuf.readInt32(ref iLevelID);
      if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }
      // Twenty entries are always read, with no count in the stream. Unused entries still take up
      // their space in the data.
      for (int i0 = 0; i0 < 20; ++i0)
      {
        // Each entry shares the reader and the normalized cutVer. The first failing entry stops
        // the loop, leaving later entries with their previous strings.
        iRet = astSubLevelDescs[i0].load(ref srcBuf, cutVer);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
          return iRet;
        }
      }
      return iRet;
    }
    public int iLevelID;
    /// <summary>
    /// Fixed array of twenty entries created in the constructor. Its length must be at least the
    /// loop count of 20 in load.
    /// </summary>
    public SubLevelDescInfo[] astSubLevelDescs;
  }
}
#endregion
#pragma warning restore
