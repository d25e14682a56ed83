/*
 * Each class here holds one fixed-layout configuration record and fills its public fields from a
 * byte buffer through the tsf4g TDR reader. A caller can pass a raw array to the buffer overload
 * of load. That overload validates the array, wraps it in a TdrReadBuf and reports how many bytes
 * were consumed. A caller can instead pass an existing TdrReadBuf to the second overload, so
 * several records can be read one after another from one reader. The second overload clamps the
 * requested version, then reads every field in declaration order and stops at the first failing
 * read; no read depends on the version beyond that clamp. ResGetResModeCfg nests four ResPtHaveNum
 * records and reads them through their own load on the same reader, while construct assigns
 * nothing in any class.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    /// <summary>
    /// Record with an integer id, a fixed-size display-name string and a long run of integer and
    /// float values. Load reads them in exactly the order the fields are declared here, so
    /// inserting, removing or reordering a field shifts every later value it reads from the buffer.
    /// </summary>
    public class ResOfflineAIConfig :tsf4g_csharp_interface
    {
    public	int	iId;
    /// <summary>
    /// Filled by a fixed-length string read with length 64; stays null after construction until
    /// load gets past this field.
    /// </summary>
    public	string	szDispName;
    public	 float fAvoidGrenadeReactionTime;
    public	 float fAvoidGrenadeProbability;
    public	 float fAvoidRocketReactionTime;
    public	 float fAvoidRocketProbability;
    public	 float fAvoidAimingReactionTime;
    public	 float fAvoidAimingProbability;
    public	 float fSeekEnemyTime;
    public	 float fAvoidShootReactionTime;
    public	 float fAvoidShootProbability;
    public	 float fAimmingTime;
    public	 float fCrouchTimeMin;
    public	 float fCrouchTimeMax;
    public	int	iMinBulletNum;
    public	 float fShootingAccuracy;
    public	 float fHeadShootRate;
    public	 float fHealth1Pre;
    public	 float fHealth2Pre;
    public	 float fHealth3Pre;
    public	 float fEnemyLowHealthPre;
    public	 float fThrowGrenadeInterval;
    public	 float fLaunchRocketInterval;
    public	int	iMinELO;
    public	 float fUseSinperGunMinDistance;
    public	 float fSeekKeyAreaMinSeconds;
    public	 float fSeekKeyAreaMaxSeconds;
    public	 float fSeekEnemyInterval;
    public	int	iStandShootWeight;
    public	int	iCrouchShootWeight;
    public	int	iMoveShootWeight;
    public	 float fReloadBulletLimit;
    public	 float fFreeMoveShootingAccuracy;
    public	 float fAngularSpeed;
        /// <summary>
        /// Lowest version load accepts; together with CURRVERSION it bounds the clamped cutVer, and
        /// since both are 1 every accepted request is read as version 1.
        /// </summary>
        public static readonly uint BASEVERSION =  1;
        /// <summary>
        /// Highest version this layout handles; a cutVer of 0 or anything above this value is
        /// replaced by it before reading.
        /// </summary>
        public static readonly uint CURRVERSION =  1;
        /// <summary>
        /// Equals the literal 64 that load passes for szDispName; load does not read this constant,
        /// so the two must be changed together.
        /// </summary>
        public static readonly uint LENGTH_szDispName =  64;
///<summary>
///construct the struct data with default value
///</summary>
        public TdrError.ErrorType  construct()
            {
                // No field is assigned here, so after construct the numbers are 0 and szDispName
                // is null; the call always reports TDR_NO_ERROR.
                TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;
                return ret;
            }
        ///<summary>
        ///load  function to network byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public TdrError.ErrorType  load(ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
            {
                ///sanity check
              if (null == buffer || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0)) {
                // Rejects a null array, an empty array, or a size larger than the array (for
                // example size 100 with a 64-byte array) before any reader exists, so no field is
                // touched. A size smaller than the array is allowed and limits reading to that
                // prefix.
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
              }

              // The reader is bounded by size, not by the array length, so bytes past size are
              // never consumed.
              TdrReadBuf srcBuf =new  TdrReadBuf(ref buffer, size);
                // Passes the caller's cutVer through unchanged; clamping happens in the reader
                // overload.
                TdrError.ErrorType ret = load(ref srcBuf, cutVer);
                // Assigned whether or not the read succeeded, so after a failure usedSize reflects
                // how far the reader got, not the size of a complete record.
                usedSize = srcBuf.getUsedSize();
                return ret;
            }

        ///<summary>
        ///load  function to machine byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public	TdrError.ErrorType  load(ref TdrReadBuf srcBuf, UInt32 cutVer)
            {
                // Stays TDR_NO_ERROR if every read succeeds. Otherwise the first error is
                // returned, with earlier fields already overwritten and later fields keeping their
                // previous values.
                TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

                // Called on the passed-in reader itself, so the setting applies to every read
                // below and remains on that reader after this method returns.
                srcBuf.disableEndian();
                
                // Clamping: cutVer 0 means newest, and a request above CURRVERSION is lowered, so
                // 0 becomes 1 and 7 becomes 1, while 1 is left as is.
                if (0 == cutVer || CURRVERSION < cutVer) {
                  cutVer = CURRVERSION;
                }
                
                // Returns TDR_ERR_CUTVER_TOO_SMALL when the clamped version is below BASEVERSION.
                // With both constants at 1 and 0 already mapped to 1, the value reaching this
                // check is 1 and reading continues.
                if (BASEVERSION > cutVer) {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }
                // First value read; each read advances the reader, so if this one fails nothing
                // after it is read.
                ret = srcBuf.readInt32(ref	iId);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // Local length for the fixed string, set to 64 in its own block just before the
                // read.
                uint szDispName_len; 
                {
		szDispName_len = 64;
                 // Reads a fixed-length string of length 64 into szDispName. The length must match
                 // the data's layout, or every following float is taken from the wrong position.
                 ret = srcBuf.readFKString(ref szDispName, (int)szDispName_len);
                }
                // A failed string read ends the load with iId already updated and every field
                // after szDispName unchanged.
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                    {
                        return ret;
                    }
                // From here on the record is a flat run of integer and float values. Each read is
                // checked at once, so a short buffer stops the load at the first value that does
                // not fit.
                ret = srcBuf.readFloat(ref fAvoidGrenadeReactionTime);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fAvoidGrenadeProbability);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fAvoidRocketReactionTime);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fAvoidRocketProbability);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fAvoidAimingReactionTime);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fAvoidAimingProbability);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fSeekEnemyTime);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fAvoidShootReactionTime);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fAvoidShootProbability);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fAimmingTime);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fCrouchTimeMin);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fCrouchTimeMax);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // Integer among the floats, read with readInt32 at its declared position; its type
                // and position must both match the data.
                ret = srcBuf.readInt32(ref	iMinBulletNum);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fShootingAccuracy);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fHeadShootRate);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fHealth1Pre);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fHealth2Pre);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fHealth3Pre);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fEnemyLowHealthPre);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fThrowGrenadeInterval);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fLaunchRocketInterval);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // Another integer slot between floats; changing this field to a float would also
                // mean changing this call to readFloat so the same slot is read.
                ret = srcBuf.readInt32(ref	iMinELO);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fUseSinperGunMinDistance);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fSeekKeyAreaMinSeconds);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fSeekKeyAreaMaxSeconds);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fSeekEnemyInterval);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // Three consecutive integer weights, read in the declared order stand, crouch,
                // move.
                ret = srcBuf.readInt32(ref	iStandShootWeight);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iCrouchShootWeight);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iMoveShootWeight);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fReloadBulletLimit);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fFreeMoveShootingAccuracy);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // Last value of the record; afterwards the reader sits just past it, and that
                // position is what the buffer overload reports as usedSize.
                ret = srcBuf.readFloat(ref fAngularSpeed);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // Reached only when every read succeeded, so ret is TDR_NO_ERROR here.
                return ret;
            }
    }
    /// <summary>
    /// Four-value record read as int, float, float, int; since C# Int32 and float are both 4-byte
    /// values, a complete record uses 16 bytes.
    /// </summary>
    public class ResBigHeadModeCfg :tsf4g_csharp_interface
    {
    public	int	iLevel;
    public	 float fAddPower;
    public	 float fAddHeadScale;
    public	int	iBuffID;
        public static readonly uint BASEVERSION =  1;
        public static readonly uint CURRVERSION =  1;
///<summary>
///construct the struct data with default value
///</summary>
        public TdrError.ErrorType  construct()
            {
                // Leaves all four fields at 0; load is the only code here that assigns them.
                TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;
                return ret;
            }
        ///<summary>
        ///load  function to network byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public TdrError.ErrorType  load(ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
            {
                ///sanity check
              if (null == buffer || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0)) {
                // Same guard as the other records: a null array, an empty array or a size beyond
                // the array length yields TDR_ERR_INVALID_BUFFER_PARAMETER, and usedSize keeps the
                // caller's value.
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
              }

              TdrReadBuf srcBuf =new  TdrReadBuf(ref buffer, size);
                TdrError.ErrorType ret = load(ref srcBuf, cutVer);
                // Written even on error. For example, a 10-byte buffer holds iLevel and fAddPower
                // but not all of fAddHeadScale, so the load stops at that third read.
                usedSize = srcBuf.getUsedSize();
                return ret;
            }

        ///<summary>
        ///load  function to machine byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public	TdrError.ErrorType  load(ref TdrReadBuf srcBuf, UInt32 cutVer)
            {
                TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

                // Set on the reader before reading, as in every reader overload in this file.
                srcBuf.disableEndian();
                
                // cutVer 0, or any value above 1, becomes 1; cutVer 1 passes through.
                if (0 == cutVer || CURRVERSION < cutVer) {
                  cutVer = CURRVERSION;
                }
                
                if (BASEVERSION > cutVer) {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }
                // Fields are read in declaration order, and a failure at any step returns that
                // error with earlier fields already written.
                ret = srcBuf.readInt32(ref	iLevel);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fAddPower);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fAddHeadScale);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iBuffID);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // Every read succeeded, so this returns TDR_NO_ERROR.
                return ret;
            }
    }
    /// <summary>
    /// Single-integer record; it is the element type of ResGetResModeCfg.astRsePtPeopleList and can
    /// be loaded alone or as part of that record.
    /// </summary>
    public class ResPtHaveNum :tsf4g_csharp_interface
    {
    /// <summary>
    /// The only field, so a complete record uses 4 bytes.
    /// </summary>
    public	int	iPeopleNum;
        public static readonly uint BASEVERSION =  1;
        public static readonly uint CURRVERSION =  1;
///<summary>
///construct the struct data with default value
///</summary>
        public TdrError.ErrorType  construct()
            {
                // iPeopleNum stays 0 until load runs.
                TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;
                return ret;
            }
        ///<summary>
        ///load  function to network byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public TdrError.ErrorType  load(ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
            {
                ///sanity check
              if (null == buffer || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0)) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
              }

              // Used for a standalone record; ResGetResModeCfg calls the reader overload directly,
              // so its entries do not pass through this validation.
              TdrReadBuf srcBuf =new  TdrReadBuf(ref buffer, size);
                TdrError.ErrorType ret = load(ref srcBuf, cutVer);
                usedSize = srcBuf.getUsedSize();
                return ret;
            }

        ///<summary>
        ///load  function to machine byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public	TdrError.ErrorType  load(ref TdrReadBuf srcBuf, UInt32 cutVer)
            {
                TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

                // When called from ResGetResModeCfg, this runs again on the same reader, repeating
                // the call the parent already made.
                srcBuf.disableEndian();
                
                if (0 == cutVer || CURRVERSION < cutVer) {
                  cutVer = CURRVERSION;
                }
                
                if (BASEVERSION > cutVer) {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }
                // A short buffer fails here, and the error goes back to the caller; for a nested
                // read that caller is the parent's loop.
                ret = srcBuf.readInt32(ref	iPeopleNum);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // TDR_NO_ERROR when the single read succeeded.
                return ret;
            }
    }
    /// <summary>
    /// Record with a leading integer, a fixed array of four ResPtHaveNum entries and three trailing
    /// integers. That is eight 4-byte integers in all, so a complete record uses 32 bytes.
    /// </summary>
    public class ResGetResModeCfg :tsf4g_csharp_interface
    {
    public	int	iJoinResPtOrder;
    /// <summary>
    /// Always four entries created by the constructor. Load fills these existing objects and never
    /// allocates, so the array must keep four non-null entries for load to work.
    /// </summary>
    public	 ResPtHaveNum[] astRsePtPeopleList;
    public	int	iVictoryNum;
    public	int	iVictoryGameNum;
    public	int	iAddKillScore;
        /// <summary>
        /// Creates the array and each element up front because load writes into the elements in
        /// place.
        /// </summary>
        public ResGetResModeCfg() {
          // Size 4 matches the loop bound of 4 in load, and both must change together.
          astRsePtPeopleList = new  ResPtHaveNum[4];
          for(int _i0 = 0; _i0 < 4; ++_i0)
          {
            // Each element starts with iPeopleNum at 0.
            astRsePtPeopleList[_i0] = new ResPtHaveNum();
          }
        }
        public static readonly uint BASEVERSION =  1;
        public static readonly uint CURRVERSION =  1;
///<summary>
///construct the struct data with default value
///</summary>
        public TdrError.ErrorType  construct()
            {
                // Does not rebuild astRsePtPeopleList; only the constructor sets it up.
                TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;
                return ret;
            }
        ///<summary>
        ///load  function to network byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public TdrError.ErrorType  load(ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
            {
                ///sanity check
              if (null == buffer || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0)) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
              }

              TdrReadBuf srcBuf =new  TdrReadBuf(ref buffer, size);
                TdrError.ErrorType ret = load(ref srcBuf, cutVer);
                // For a complete record usedSize is 32; a smaller value means a read failed
                // partway.
                usedSize = srcBuf.getUsedSize();
                return ret;
            }

        ///<summary>
        ///load  function to machine byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public	TdrError.ErrorType  load(ref TdrReadBuf srcBuf, UInt32 cutVer)
            {
                TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

                // Set before the nested loads, which make the same call again on this reader.
                srcBuf.disableEndian();
                
                // The clamped cutVer is what each nested load receives, so the entries are read at
                // version 1 as well.
                if (0 == cutVer || CURRVERSION < cutVer) {
                  cutVer = CURRVERSION;
                }
                
                if (BASEVERSION > cutVer) {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }
                // Read before the array, so it takes the first 4 bytes of the record.
                ret = srcBuf.readInt32(ref	iJoinResPtOrder);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // Fixed count of 4, with no count read from the buffer, so the data must always
                // carry exactly four entries here.
                for(int _i0 = 0; _i0 < (int)4; ++_i0)
                {
                // Each element reads from the same reader and advances it by 4 bytes. If entry 2
                // fails, entries 0 and 1 are already updated and the error is returned.
                ret = astRsePtPeopleList[_i0].load(ref srcBuf, cutVer);
                  if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                  }
                }
                // The three trailing integers follow the fourth array entry, at byte offsets 20,
                // 24 and 28 of the record.
                ret = srcBuf.readInt32(ref	iVictoryNum);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iVictoryGameNum);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iAddKillScore);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // TDR_NO_ERROR once all eight integers are read.
                return ret;
            }
    }
    /// <summary>
    /// Two-integer record, id then value, using 8 bytes when complete.
    /// </summary>
    public class ResNeutralUnitModeCfg :tsf4g_csharp_interface
    {
    public	int	iID;
    public	int	iValue;
        public static readonly uint BASEVERSION =  1;
        public static readonly uint CURRVERSION =  1;
///<summary>
///construct the struct data with default value
///</summary>
        public TdrError.ErrorType  construct()
            {
                // iID and iValue remain 0 until load assigns them.
                TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;
                return ret;
            }
        ///<summary>
        ///load  function to network byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public TdrError.ErrorType  load(ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
            {
                ///sanity check
              if (null == buffer || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0)) {
                // Invalid array arguments return here, before usedSize is written.
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
              }

              TdrReadBuf srcBuf =new  TdrReadBuf(ref buffer, size);
                TdrError.ErrorType ret = load(ref srcBuf, cutVer);
                usedSize = srcBuf.getUsedSize();
                return ret;
            }

        ///<summary>
        ///load  function to machine byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public	TdrError.ErrorType  load(ref TdrReadBuf srcBuf, UInt32 cutVer)
            {
                TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

                // Same reader setting as every other reader overload here.
                srcBuf.disableEndian();
                
                if (0 == cutVer || CURRVERSION < cutVer) {
                  cutVer = CURRVERSION;
                }
                
                if (BASEVERSION > cutVer) {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }
                // A buffer of only 4 bytes fills iID and then fails on iValue, leaving iValue at
                // its previous value.
                ret = srcBuf.readInt32(ref	iID);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iValue);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // TDR_NO_ERROR once both integers are read.
                return ret;
            }
    }
    /// <summary>
    /// Record of a level followed by eight integer values, all read with readInt32, so a complete
    /// record uses 36 bytes.
    /// </summary>
    public class ResEnemySoldierHealth :tsf4g_csharp_interface
    {
    public	int	iLevel;
    public	int	iAssaultHP;
    public	int	iSniperHP;
    public	int	iMachineGunHP;
    public	int	iShotGunHP;
    public	int	iEliteAssaultHP;
    public	int	iEliteSniperHP;
    public	int	iEliteMachineGunHP;
    public	int	iEliteShotGunHP;
        /// <summary>
        /// Both version constants are 1, so a cutVer of 0 or above 1 is served as version 1.
        /// </summary>
        public static readonly uint BASEVERSION =  1;
        public static readonly uint CURRVERSION =  1;
///<summary>
///construct the struct data with default value
///</summary>
        public TdrError.ErrorType  construct()
            {
                // All nine integers stay 0 until load.
                TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;
                return ret;
            }
        ///<summary>
        ///load  function to network byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public TdrError.ErrorType  load(ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
            {
                ///sanity check
              if (null == buffer || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0)) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
              }

              // The reader is limited to the first size bytes; a size of 36 is enough for one
              // complete record.
              TdrReadBuf srcBuf =new  TdrReadBuf(ref buffer, size);
                TdrError.ErrorType ret = load(ref srcBuf, cutVer);
                usedSize = srcBuf.getUsedSize();
                return ret;
            }

        ///<summary>
        ///load  function to machine byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public	TdrError.ErrorType  load(ref TdrReadBuf srcBuf, UInt32 cutVer)
            {
                TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

                // Applies to this reader for all nine reads that follow.
                srcBuf.disableEndian();
                
                if (0 == cutVer || CURRVERSION < cutVer) {
                  cutVer = CURRVERSION;
                }
                
                if (BASEVERSION > cutVer) {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }
                // Reads go in declaration order; the first failing read returns its error and
                // leaves later fields untouched.
                ret = srcBuf.readInt32(ref	iLevel);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iAssaultHP);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iSniperHP);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iMachineGunHP);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iShotGunHP);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iEliteAssaultHP);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iEliteSniperHP);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iEliteMachineGunHP);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iEliteShotGunHP);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // TDR_NO_ERROR after all nine reads.
                return ret;
            }
    }
    /// <summary>
    /// Largest record here by field count: a level and nineteen more integers, all read with
    /// readInt32, giving 80 bytes for a complete record.
    /// </summary>
    public class ResEnemySoldierDamage :tsf4g_csharp_interface
    {
    public	int	iLevel;
    public	int	iAssaultDamage;
    public	int	iSniperDamage;
    public	int	iMachineGunDamage;
    public	int	iShotGunDamage;
    public	int	iEliteAssaultDamage;
    public	int	iEliteSniperDamage;
    public	int	iEliteMachineGunDamage;
    public	int	iEliteShotGunDamage;
    public	int	iGrenadeDamage;
    public	int	iRocketDamage;
    public	int	iSkillPower;
    public	int	iAssaultHitPercent;
    public	int	iSniperHitPercent;
    public	int	iMachineGunHitPercent;
    public	int	iShotGunHitPercent;
    public	int	iEliteAssaultHitPercent;
    public	int	iEliteSniperHitPercent;
    public	int	iEliteMachineGunHitPercent;
    public	int	iEliteShotGunHitPercent;
        /// <summary>
        /// No read below depends on cutVer, so every accepted version reads all twenty integers.
        /// </summary>
        public static readonly uint BASEVERSION =  1;
        public static readonly uint CURRVERSION =  1;
///<summary>
///construct the struct data with default value
///</summary>
        public TdrError.ErrorType  construct()
            {
                TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;
                return ret;
            }
        ///<summary>
        ///load  function to network byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public TdrError.ErrorType  load(ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
            {
                ///sanity check
              if (null == buffer || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0)) {
                // Null, empty or oversized-size arguments return TDR_ERR_INVALID_BUFFER_PARAMETER
                // without reading.
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
              }

              TdrReadBuf srcBuf =new  TdrReadBuf(ref buffer, size);
                TdrError.ErrorType ret = load(ref srcBuf, cutVer);
                // On success this is 80; a smaller number means the load stopped partway.
                usedSize = srcBuf.getUsedSize();
                return ret;
            }

        ///<summary>
        ///load  function to machine byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public	TdrError.ErrorType  load(ref TdrReadBuf srcBuf, UInt32 cutVer)
            {
                TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

                // Reader setting made before the version check and the reads.
                srcBuf.disableEndian();
                
                if (0 == cutVer || CURRVERSION < cutVer) {
                  cutVer = CURRVERSION;
                }
                
                if (BASEVERSION > cutVer) {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }
                // Twenty checked reads follow in declaration order, each advancing the reader by
                // one integer.
                ret = srcBuf.readInt32(ref	iLevel);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iAssaultDamage);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iSniperDamage);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iMachineGunDamage);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iShotGunDamage);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iEliteAssaultDamage);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iEliteSniperDamage);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iEliteMachineGunDamage);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iEliteShotGunDamage);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iGrenadeDamage);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iRocketDamage);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // The twelfth value in the record, at byte offset 44, between iRocketDamage and
                // the first hit-percent field.
                ret = srcBuf.readInt32(ref	iSkillPower);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // Eight hit-percent integers follow; nothing here checks their range, so values
                // are stored exactly as read.
                ret = srcBuf.readInt32(ref	iAssaultHitPercent);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iSniperHitPercent);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iMachineGunHitPercent);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iShotGunHitPercent);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iEliteAssaultHitPercent);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iEliteSniperHitPercent);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iEliteMachineGunHitPercent);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iEliteShotGunHitPercent);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // TDR_NO_ERROR once all twenty integers are read.
                return ret;
            }
    }
    /// <summary>
    /// Four-integer record, a level then three amounts, using 16 bytes when complete.
    /// </summary>
    public class ResLansquenetUpgrade :tsf4g_csharp_interface
    {
    public	int	iLevel;
    public	int	iTotalExp;
    public	int	iRefineNeedGold;
    public	int	iRefineNeedDiamond;
        public static readonly uint BASEVERSION =  1;
        public static readonly uint CURRVERSION =  1;
///<summary>
///construct the struct data with default value
///</summary>
        public TdrError.ErrorType  construct()
            {
                // All four fields stay 0 until load.
                TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;
                return ret;
            }
        ///<summary>
        ///load  function to network byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public TdrError.ErrorType  load(ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
            {
                ///sanity check
              if (null == buffer || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0)) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
              }

              TdrReadBuf srcBuf =new  TdrReadBuf(ref buffer, size);
                TdrError.ErrorType ret = load(ref srcBuf, cutVer);
                // Reports 16 after a full read; less if a read failed.
                usedSize = srcBuf.getUsedSize();
                return ret;
            }

        ///<summary>
        ///load  function to machine byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public	TdrError.ErrorType  load(ref TdrReadBuf srcBuf, UInt32 cutVer)
            {
                TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

                srcBuf.disableEndian();
                
                // 0 and any value above 1 become 1.
                if (0 == cutVer || CURRVERSION < cutVer) {
                  cutVer = CURRVERSION;
                }
                
                if (BASEVERSION > cutVer) {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }
                // A failure at any of the four reads returns at once, leaving the remaining fields
                // unchanged.
                ret = srcBuf.readInt32(ref	iLevel);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iTotalExp);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iRefineNeedGold);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readInt32(ref	iRefineNeedDiamond);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // TDR_NO_ERROR after four reads.
                return ret;
            }
    }
    /// <summary>
    /// Record of an integer id followed by floats, most paired with a Grow float, plus one integer
    /// iMinBulletNum. It has nine 4-byte values in all, so a complete record uses 36 bytes.
    /// </summary>
    public class ResLansquenetParam :tsf4g_csharp_interface
    {
    public	int	iID;
    public	 float fLockTargetTime;
    public	 float fLockTargetTimeGrow;
    public	 float fStopFireWhenHpRate;
    public	 float fStopFireWhenHpRateGrow;
    /// <summary>
    /// Integer among floats, read with readInt32 at its declared position between
    /// fStopFireWhenHpRateGrow and fMinBulletNumGrow.
    /// </summary>
    public	int	iMinBulletNum;
    public	 float fMinBulletNumGrow;
    public	 float fMaxHurtWhenCrouch;
    public	 float fMaxHurtWhenCrouchGrow;
        public static readonly uint BASEVERSION =  1;
        public static readonly uint CURRVERSION =  1;
///<summary>
///construct the struct data with default value
///</summary>
        public TdrError.ErrorType  construct()
            {
                // The id and all values stay 0 until load.
                TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;
                return ret;
            }
        ///<summary>
        ///load  function to network byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public TdrError.ErrorType  load(ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
            {
                ///sanity check
              if (null == buffer || buffer.GetLength(0) == 0 ||size > buffer.GetLength(0)) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
              }

              // Reader over the first size bytes; how much it consumes is reported through
              // usedSize afterwards.
              TdrReadBuf srcBuf =new  TdrReadBuf(ref buffer, size);
                TdrError.ErrorType ret = load(ref srcBuf, cutVer);
                usedSize = srcBuf.getUsedSize();
                return ret;
            }

        ///<summary>
        ///load  function to machine byte format for specific protocol version
        ///version 0 indicate the max version
        ///used for protocol version upgrade
        ///</summary>
        public	TdrError.ErrorType  load(ref TdrReadBuf srcBuf, UInt32 cutVer)
            {
                TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

                srcBuf.disableEndian();
                
                if (0 == cutVer || CURRVERSION < cutVer) {
                  cutVer = CURRVERSION;
                }
                
                // The clamped cutVer is 1 here, so reading continues.
                if (BASEVERSION > cutVer) {
                  return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
                }
                // Reads iID first; each later read is checked in turn.
                ret = srcBuf.readInt32(ref	iID);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fLockTargetTime);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fLockTargetTimeGrow);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fStopFireWhenHpRate);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fStopFireWhenHpRateGrow);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // Read as an integer, unlike the floats around it, so this slot in the data must
                // hold an Int32.
                ret = srcBuf.readInt32(ref	iMinBulletNum);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fMinBulletNumGrow);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fMaxHurtWhenCrouch);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = srcBuf.readFloat(ref fMaxHurtWhenCrouchGrow);
                if ((TdrError.ErrorType) TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // TDR_NO_ERROR once all nine values are read.
                return ret;
            }
    }
}
