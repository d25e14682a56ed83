/*
 * Defines versioned record types for soldier, enemy, PVP balance, PVP weapon and buff data. Each
 * type fills its public fields from a binary buffer through the TDR runtime. Every type has two
 * load overloads. The byte[] overload checks the array and size, wraps them in a TdrReadBuf, calls
 * the TdrReadBuf overload and reports how much was consumed. The TdrReadBuf overload clamps the
 * requested cut version, then reads each field in declaration order and stops at the first error
 * code. ResSoldierBase holds fixed arrays of SoldierProp and SoldierSkill and passes the same
 * reader and cut version to their loads, so one continuous stream holds the whole nested record.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    /// <summary>
    /// SoldierSkill is a pair of signed 32-bit integers, read as the type first and the ID second.
    /// ResSoldierBase embeds eight of them back to back in its own layout.
    /// </summary>
    public class SoldierSkill : tsf4g_csharp_interface
    {
        /// <summary>
        /// BASEVERSION and CURRVERSION bound the cut version load accepts. With both set to 1,
        /// every call to load ends up reading at version 1, whatever cutVer the caller passes.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iSkillType;

        public int iSkillID;

        // constructor
        public SoldierSkill ()
        {
        }

        // construct
        public TdrError.ErrorType construct ()
        {
            // construct sets no field and always returns TDR_NO_ERROR, so fields keep their
            // defaults or whatever an earlier load left in them.
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            return iRet;
        }

        // load from byte[]
        public TdrError.ErrorType load (ref byte[] buffer, int size,
                                        ref int usedSize, uint cutVer)
        {
            // A null array, a zero-length array, or a size larger than the array is rejected
            // before any field changes. For example, a 10-byte array with size 12 returns
            // TDR_ERR_INVALID_BUFFER_PARAMETER, and usedSize is left as the caller passed it.
            if (buffer == null || buffer.GetLength (0) == 0
                || size > buffer.GetLength (0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            // The reader is limited to the first size bytes. If size is smaller than the record, a
            // later read inside load returns its error code instead of reading past that limit.
            var srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = load (ref  srcBuf, cutVer);
            // usedSize is written even when the inner load failed, so a caller can see how far
            // reading got before the error.
            usedSize = srcBuf.getUsedSize ();
            return iRet;
        }


        // load from TdrReadBuf
        public TdrError.ErrorType load (ref TdrReadBuf srcBuf, uint cutVer)
        {
            // Every load, nested ones included, calls disableEndian on the reader it was given
            // before its first read. The reader's state is therefore set again at the start of
            // each struct, not once per stream.
            srcBuf.disableEndian ();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0, or one above CURRVERSION, is replaced by CURRVERSION. For example, 0
            // becomes 1, 5 becomes 1, and 1 stays 1. The parameter is a local copy, so the
            // caller's value is unchanged.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // After the clamp above, cutVer is never below 1. With BASEVERSION at 1, this return
            // is taken only if BASEVERSION is later set higher than the version a caller asks for.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // read iSkillType from buffer
            iRet = srcBuf.readInt32 (ref  iSkillType);
            // Any read error ends the load at once. Fields read before the error keep their new
            // values, and later fields keep their previous ones, so a failed load can leave the
            // object half-updated.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iSkillID from buffer
            iRet = srcBuf.readInt32 (ref  iSkillID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // Reaching this line means both reads succeeded, so iRet holds TDR_NO_ERROR.
            return iRet;
        }
    };

    /// <summary>
    /// SoldierProp holds two bounded strings read name first: the name with a limit of 32 and the
    /// color with a limit of 8. ResSoldierBase contains four of them.
    /// </summary>
    public class SoldierProp : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// The LENGTH_ constants are not used by load, which passes its own literal limits.
        /// Changing a constant alone does not change how a string is read.
        /// </summary>
        public static readonly uint LENGTH_szPropName = 32;
        public string szPropName;

        public static readonly uint LENGTH_szPropColor = 8;
        public string szPropColor;

        // constructor
        public SoldierProp ()
        {
        }

        // construct
        public TdrError.ErrorType construct ()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;



            return iRet;
        }

        // load from byte[]
        public TdrError.ErrorType load (ref byte[] buffer, int size,
                                        ref int usedSize, uint cutVer)
        {
            // This is the same argument check as in SoldierSkill. A null array, an empty array or
            // an oversized size returns TDR_ERR_INVALID_BUFFER_PARAMETER without touching either
            // string.
            if (buffer == null || buffer.GetLength (0) == 0
                || size > buffer.GetLength (0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            var srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = load (ref  srcBuf, cutVer);
            // The consumed byte count is reported even after a failed string read.
            usedSize = srcBuf.getUsedSize ();
            return iRet;
        }


        // load from TdrReadBuf
        public TdrError.ErrorType load (ref TdrReadBuf srcBuf, uint cutVer)
        {
            // The reader state is set here as well, because this load is also entered from inside
            // ResSoldierBase's load.
            srcBuf.disableEndian ();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // The same clamp as in every type here, so 0 or any value above 1 reads as version 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // read "szPropName" from buffer
            int maxNum_szPropName = 32;
            // readFKString is given a limit of 32, equal to LENGTH_szPropName. The two values must
            // be kept equal by hand whenever the layout changes.
            iRet = srcBuf.readFKString (ref  szPropName, maxNum_szPropName);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read "szPropColor" from buffer
            int maxNum_szPropColor = 8;
            // The color limit is 8, equal to LENGTH_szPropColor. The color is read only after the
            // name succeeded, so a failed name read leaves szPropColor with its old value.
            iRet = srcBuf.readFKString (ref  szPropColor, maxNum_szPropColor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // Both strings were read without error at this point.
            return iRet;
        }
    };

    /// <summary>
    /// ResourcePathIDMap pairs one signed integer ID with one path string of limit 128, read in
    /// that order.
    /// </summary>
    public class ResourcePathIDMap : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iID;

        /// <summary>
        /// The load below passes its own literal 128 rather than this constant.
        /// </summary>
        public static readonly uint LENGTH_szResourcePath = 128;
        public string szResourcePath;

        // constructor
        public ResourcePathIDMap ()
        {
        }

        // construct
        public TdrError.ErrorType construct ()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        // load from byte[]
        public TdrError.ErrorType load (ref byte[] buffer, int size,
                                        ref int usedSize, uint cutVer)
        {
            // Argument check: null, empty, or size above the array length returns the
            // invalid-parameter code and reads nothing.
            if (buffer == null || buffer.GetLength (0) == 0
                || size > buffer.GetLength (0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            var srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = load (ref  srcBuf, cutVer);
            // usedSize reflects the reader position even if the ID or path read failed.
            usedSize = srcBuf.getUsedSize ();
            return iRet;
        }


        // load from TdrReadBuf
        public TdrError.ErrorType load (ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian ();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Clamps cutVer to CURRVERSION when it is 0 or too high, leaving 1 in every case.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // read iID from buffer
            iRet = srcBuf.readInt32 (ref  iID);
            // If the ID read fails, the path is never read and keeps its previous value.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read "szResourcePath" from buffer
            int maxNum_szResourcePath = 128;
            // The path limit 128 matches LENGTH_szResourcePath, which is the longest limit used in
            // this file.
            iRet = srcBuf.readFKString (ref  szResourcePath, maxNum_szResourcePath);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            return iRet;
        }
    };

    /// <summary>
    /// ResSoldierBase is the largest record here, mixing integers, floats, bounded strings and
    /// three fixed-size arrays. Its load reads fields in exactly the order they are declared, and
    /// that order is the layout the buffer must follow.
    /// </summary>
    public class ResSoldierBase : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iID;

        public int iLevel;

        public int iPrefabPathID;

        public static readonly uint LENGTH_szBehavicName = 64;
        public string szBehavicName;

        public int iAIEventPrefabPathID;

        public int iUnitType;

        public static readonly uint LENGTH_szDisplayName = 64;
        public string szDisplayName;

        public static readonly uint LENGTH_szTitle = 64;
        public string szTitle;

        /// <summary>
        /// astProps always holds 4 entries. The constructor and load both hard-code that count, and
        /// the trailing comment records it.
        /// </summary>
        public SoldierProp[] astProps;//[4];

        /// <summary>
        /// astSkills holds 8 entries, a count also hard-coded in both the constructor and the load
        /// loop.
        /// </summary>
        public SoldierSkill[] astSkills;//[8];

        public int iAttrType;

        public int iAIID;

        public float fMoveSpeed;

        public int iMainWeaponResId;

        public int iSubWeaponResId;

        public float fHealthFactor;

        public float fDamageFactor;

        public float fHitRateFactor;

        public float fSkillPowerFactor;

        public float fArmorFactor;

        public float fRewardScoreFactor;

        public float fRewardGoldFactor;

        public float fRewardDiamondFactor;

        public int iTag;

        public static readonly uint LENGTH_szRoute = 64;
        public string szRoute;

        public static readonly uint LENGTH_szActionAttackPos = 64;
        public string szActionAttackPos;

        public int iIsShowCamera;

        public float fShowCameraTime;

        public int iPlaySpawnAnim;

        public float fSpawnAnimDuration;

        public float fReSpawnAnimDuration;

        public int iReSpawnAnimNameID;

        public int iNextPhaseID;

        public static readonly uint LENGTH_szIconID = 32;
        public string szIconID;

        public static readonly uint LENGTH_szHeadIconID = 32;
        public string szHeadIconID;

        public static readonly uint LENGTH_szSkillIcon = 32;
        public string szSkillIcon;

        public int iStrengthTag;

        public int iTeamNum;

        public int iIsUseIncLevel;

        public int iIncLevelDelta;

        public int iDropItemTableID;

        public float fHateValue4Mercenary;

        public int iCalcScoreType;

        /// <summary>
        /// ParallelFlags holds 10 integers, which load reads one at a time straight into the
        /// existing array.
        /// </summary>
        public int[] ParallelFlags;//[10];

        public int iCheckNumber;

        /// <summary>
        /// dwUnitBitFlag is the only field in this file read with readUInt32. Every other whole
        /// number is read as a signed 32-bit value.
        /// </summary>
        public uint dwUnitBitFlag;

        // constructor
        public ResSoldierBase ()
        {

            // The constructor fills every slot because load calls astProps[i].load and writes into
            // ParallelFlags[i] without checks. A null slot would throw a NullReferenceException,
            // and a shorter array would throw an IndexOutOfRangeException, instead of returning an
            // error code.
            this.astProps = new SoldierProp[4];
            for (int i = 0; i < 4; i++)
            {
                astProps[i] = new SoldierProp ();
            }

            // Allocates eight skill objects up front, matching the 8 iterations of the skill loop
            // in load.
            this.astSkills = new SoldierSkill[8];
            for (int i = 0; i < 8; i++)
            {
                astSkills[i] = new SoldierSkill ();
            }


            // The int elements start at 0 and are overwritten by load. They keep 0 only if reading
            // stops before the flags.
            this.ParallelFlags = new int[10];
        }

        // construct
        public TdrError.ErrorType construct ()
        {
            // construct does not allocate or reset the arrays. It relies on the constructor having
            // created them.
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;



            return iRet;
        }

        // load from byte[]
        public TdrError.ErrorType load (ref byte[] buffer, int size,
                                        ref int usedSize, uint cutVer)
        {
            // Argument check: null, empty, or size above the array length returns before the
            // reader is created.
            if (buffer == null || buffer.GetLength (0) == 0
                || size > buffer.GetLength (0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            var srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = load (ref  srcBuf, cutVer);
            // On failure this tells the caller how many bytes of the nested record were consumed
            // before the error.
            usedSize = srcBuf.getUsedSize ();
            return iRet;
        }


        // load from TdrReadBuf
        public TdrError.ErrorType load (ref TdrReadBuf srcBuf, uint cutVer)
        {
            // The nested SoldierProp and SoldierSkill loads call disableEndian again on this same
            // reader before their own fields.
            srcBuf.disableEndian ();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // The clamped cutVer is the value passed to every nested load below, and each nested
            // load clamps it again against its own version constants.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // read iID from buffer
            iRet = srcBuf.readInt32 (ref  iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iLevel from buffer
            iRet = srcBuf.readInt32 (ref  iLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iPrefabPathID from buffer
            iRet = srcBuf.readInt32 (ref  iPrefabPathID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read "szBehavicName" from buffer
            int maxNum_szBehavicName = 64;
            // The behavior name uses a limit of 64, equal to LENGTH_szBehavicName.
            iRet = srcBuf.readFKString (ref  szBehavicName, maxNum_szBehavicName);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iAIEventPrefabPathID from buffer
            iRet = srcBuf.readInt32 (ref  iAIEventPrefabPathID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iUnitType from buffer
            iRet = srcBuf.readInt32 (ref  iUnitType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read "szDisplayName" from buffer
            int maxNum_szDisplayName = 64;
            // The display name and title below both use a limit of 64, equal to their LENGTH_
            // constants.
            iRet = srcBuf.readFKString (ref  szDisplayName, maxNum_szDisplayName);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read "szTitle" from buffer
            int maxNum_szTitle = 64;
            iRet = srcBuf.readFKString (ref  szTitle, maxNum_szTitle);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read "astProps" from buffer

            for (int i = 0; i < 4; i++)
            {
                // Each SoldierProp reads from the same srcBuf, so the four props lie back to back
                // as name0, color0, name1, color1 and so on. An error in prop 2 leaves props 0 and
                // 1 already filled and prop 3 untouched.
                iRet = astProps[i].load (ref  srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }



            // read "astSkills" from buffer

            for (int i = 0; i < 8; i++)
            {
                // The eight skills follow the fourth prop immediately, each as type then ID, for
                // 16 integers in total. They get the same cutVer as the props.
                iRet = astSkills[i].load (ref  srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }



            // read iAttrType from buffer
            iRet = srcBuf.readInt32 (ref  iAttrType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iAIID from buffer
            iRet = srcBuf.readInt32 (ref  iAIID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fMoveSpeed from buffer
            iRet = srcBuf.readFloat (ref  fMoveSpeed);
            // fMoveSpeed is the first float in the record. readFloat and readInt32 are not
            // interchangeable here, so a field's reader must match its declared type.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iMainWeaponResId from buffer
            iRet = srcBuf.readInt32 (ref  iMainWeaponResId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iSubWeaponResId from buffer
            iRet = srcBuf.readInt32 (ref  iSubWeaponResId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fHealthFactor from buffer
            iRet = srcBuf.readFloat (ref  fHealthFactor);
            // The eight factor floats from fHealthFactor to fRewardDiamondFactor are read one
            // after another. Swapping two reads would silently swap their values, because the
            // reader cannot tell them apart.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fDamageFactor from buffer
            iRet = srcBuf.readFloat (ref  fDamageFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fHitRateFactor from buffer
            iRet = srcBuf.readFloat (ref  fHitRateFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fSkillPowerFactor from buffer
            iRet = srcBuf.readFloat (ref  fSkillPowerFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fArmorFactor from buffer
            iRet = srcBuf.readFloat (ref  fArmorFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fRewardScoreFactor from buffer
            iRet = srcBuf.readFloat (ref  fRewardScoreFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fRewardGoldFactor from buffer
            iRet = srcBuf.readFloat (ref  fRewardGoldFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fRewardDiamondFactor from buffer
            iRet = srcBuf.readFloat (ref  fRewardDiamondFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iTag from buffer
            iRet = srcBuf.readInt32 (ref  iTag);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read "szRoute" from buffer
            int maxNum_szRoute = 64;
            // The route and the action attack position both use a limit of 64, equal to their
            // LENGTH_ constants.
            iRet = srcBuf.readFKString (ref  szRoute, maxNum_szRoute);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read "szActionAttackPos" from buffer
            int maxNum_szActionAttackPos = 64;
            iRet = srcBuf.readFKString (ref  szActionAttackPos, maxNum_szActionAttackPos);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iIsShowCamera from buffer
            iRet = srcBuf.readInt32 (ref  iIsShowCamera);
            // iIsShowCamera is read as a plain integer. load does not restrict it to 0 or 1.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fShowCameraTime from buffer
            iRet = srcBuf.readFloat (ref  fShowCameraTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iPlaySpawnAnim from buffer
            iRet = srcBuf.readInt32 (ref  iPlaySpawnAnim);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fSpawnAnimDuration from buffer
            iRet = srcBuf.readFloat (ref  fSpawnAnimDuration);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fReSpawnAnimDuration from buffer
            iRet = srcBuf.readFloat (ref  fReSpawnAnimDuration);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iReSpawnAnimNameID from buffer
            iRet = srcBuf.readInt32 (ref  iReSpawnAnimNameID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iNextPhaseID from buffer
            iRet = srcBuf.readInt32 (ref  iNextPhaseID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read "szIconID" from buffer
            int maxNum_szIconID = 32;
            // The three icon strings each use a limit of 32, equal to LENGTH_szIconID,
            // LENGTH_szHeadIconID and LENGTH_szSkillIcon.
            iRet = srcBuf.readFKString (ref  szIconID, maxNum_szIconID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read "szHeadIconID" from buffer
            int maxNum_szHeadIconID = 32;
            iRet = srcBuf.readFKString (ref  szHeadIconID, maxNum_szHeadIconID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read "szSkillIcon" from buffer
            int maxNum_szSkillIcon = 32;
            iRet = srcBuf.readFKString (ref  szSkillIcon, maxNum_szSkillIcon);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iStrengthTag from buffer
            iRet = srcBuf.readInt32 (ref  iStrengthTag);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iTeamNum from buffer
            iRet = srcBuf.readInt32 (ref  iTeamNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iIsUseIncLevel from buffer
            iRet = srcBuf.readInt32 (ref  iIsUseIncLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iIncLevelDelta from buffer
            iRet = srcBuf.readInt32 (ref  iIncLevelDelta);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iDropItemTableID from buffer
            iRet = srcBuf.readInt32 (ref  iDropItemTableID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fHateValue4Mercenary from buffer
            iRet = srcBuf.readFloat (ref  fHateValue4Mercenary);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iCalcScoreType from buffer
            iRet = srcBuf.readInt32 (ref  iCalcScoreType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read "ParallelFlags" from buffer

            for (int i = 0; i < 10; i++)
            {
                // Each array element is passed by ref and filled in place. The loop bound of 10
                // must not exceed the length the constructor gave ParallelFlags.
                iRet = srcBuf.readInt32 (ref  ParallelFlags[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }



            // read iCheckNumber from buffer
            iRet = srcBuf.readInt32 (ref  iCheckNumber);
            // iCheckNumber is read like any other integer. load does not compare it against
            // anything.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read dwUnitBitFlag from buffer
            iRet = srcBuf.readUInt32 (ref  dwUnitBitFlag);
            // dwUnitBitFlag is the last field, so success here means the whole record, all nested
            // structs included, was read.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // At this point every field and every array element has been loaded from the buffer.
            return iRet;
        }
    };

    /// <summary>
    /// ResEnemySoldierProp reads a type, a name with limit 64, then nine floats and a final
    /// iCheckNumber. The floats come as base/grow pairs for HP, damage, armor and skill damage,
    /// followed by hit percent.
    /// </summary>
    public class ResEnemySoldierProp : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iSoldierType;

        public static readonly uint LENGTH_szSoldierName = 64;
        public string szSoldierName;

        public float fBaseHP;

        public float fGrowHP;

        public float fBaseDamage;

        public float fGrowDamage;

        public float fBaseArmor;

        public float fGrowArmor;

        public float fBaseSkillDamage;

        public float fGrowSkillDamage;

        public float fHitPercent;

        public int iCheckNumber;

        // constructor
        public ResEnemySoldierProp ()
        {
        }

        // construct
        public TdrError.ErrorType construct ()
        {
            // construct leaves all fields as they are and reports no error.
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            return iRet;
        }

        // load from byte[]
        public TdrError.ErrorType load (ref byte[] buffer, int size,
                                        ref int usedSize, uint cutVer)
        {
            // Argument check: null, empty, or oversized size returns the invalid-parameter code
            // and reads nothing.
            if (buffer == null || buffer.GetLength (0) == 0
                || size > buffer.GetLength (0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            var srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = load (ref  srcBuf, cutVer);
            // The bytes consumed are reported whether or not load succeeded.
            usedSize = srcBuf.getUsedSize ();
            return iRet;
        }


        // load from TdrReadBuf
        public TdrError.ErrorType load (ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian ();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Clamps cutVer exactly as the other types do, so any request ends as version 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // read iSoldierType from buffer
            iRet = srcBuf.readInt32 (ref  iSoldierType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read "szSoldierName" from buffer
            int maxNum_szSoldierName = 64;
            // The soldier name limit of 64 matches LENGTH_szSoldierName.
            iRet = srcBuf.readFKString (ref  szSoldierName, maxNum_szSoldierName);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fBaseHP from buffer
            iRet = srcBuf.readFloat (ref  fBaseHP);
            // The base/grow pairs must stay adjacent and in this order, because the buffer stores
            // them in the same sequence.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fGrowHP from buffer
            iRet = srcBuf.readFloat (ref  fGrowHP);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fBaseDamage from buffer
            iRet = srcBuf.readFloat (ref  fBaseDamage);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fGrowDamage from buffer
            iRet = srcBuf.readFloat (ref  fGrowDamage);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fBaseArmor from buffer
            iRet = srcBuf.readFloat (ref  fBaseArmor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fGrowArmor from buffer
            iRet = srcBuf.readFloat (ref  fGrowArmor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fBaseSkillDamage from buffer
            iRet = srcBuf.readFloat (ref  fBaseSkillDamage);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fGrowSkillDamage from buffer
            iRet = srcBuf.readFloat (ref  fGrowSkillDamage);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fHitPercent from buffer
            iRet = srcBuf.readFloat (ref  fHitPercent);
            // fHitPercent is the only float not paired with a grow value.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iCheckNumber from buffer
            iRet = srcBuf.readInt32 (ref  iCheckNumber);
            // iCheckNumber is read last and kept only as data.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            return iRet;
        }
    };

    /// <summary>
    /// ResPVPBalanceConfig reads five integers (ID and four HP values), then ten float factors,
    /// then two skill power integers, and ends with fLansKofBunkerHPFactor.
    /// </summary>
    public class ResPVPBalanceConfig : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iID;

        public int iBaseHP;

        public int iFreeMoveHP;

        public int iFix4V4HP;

        public int iLansKofHP;

        public float fSelfHPFactor;

        public float fSubMachineGunFactor;

        public float fSniperFactor;

        public float fShotGunFactor;

        public float fMachineGunFactor;

        public float fFix4V4SniperFactor;

        public float fCommonFactor;

        public float fEliteFactor;

        public float fHeroFactor;

        public float fEpicFactor;

        public int iBaseSkillPower;

        public int iFreeMoveSkillPower;

        public float fLansKofBunkerHPFactor;

        // constructor
        public ResPVPBalanceConfig ()
        {
        }

        // construct
        public TdrError.ErrorType construct ()
        {
            // construct performs no setup and always returns TDR_NO_ERROR.
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;



            return iRet;
        }

        // load from byte[]
        public TdrError.ErrorType load (ref byte[] buffer, int size,
                                        ref int usedSize, uint cutVer)
        {
            // Argument check: null, empty, or size larger than the array returns before any field
            // is read.
            if (buffer == null || buffer.GetLength (0) == 0
                || size > buffer.GetLength (0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            var srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = load (ref  srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize ();
            return iRet;
        }


        // load from TdrReadBuf
        public TdrError.ErrorType load (ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian ();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Clamps a zero or too-high cutVer to CURRVERSION, which is 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // read iID from buffer
            iRet = srcBuf.readInt32 (ref  iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iBaseHP from buffer
            iRet = srcBuf.readInt32 (ref  iBaseHP);
            // The four HP integers follow iID in declaration order. A failure at any one of them
            // stops the load there.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iFreeMoveHP from buffer
            iRet = srcBuf.readInt32 (ref  iFreeMoveHP);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iFix4V4HP from buffer
            iRet = srcBuf.readInt32 (ref  iFix4V4HP);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iLansKofHP from buffer
            iRet = srcBuf.readInt32 (ref  iLansKofHP);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fSelfHPFactor from buffer
            iRet = srcBuf.readFloat (ref  fSelfHPFactor);
            // The float block begins here. fSelfHPFactor through fEpicFactor are ten consecutive
            // readFloat calls.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fSubMachineGunFactor from buffer
            iRet = srcBuf.readFloat (ref  fSubMachineGunFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fSniperFactor from buffer
            iRet = srcBuf.readFloat (ref  fSniperFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fShotGunFactor from buffer
            iRet = srcBuf.readFloat (ref  fShotGunFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fMachineGunFactor from buffer
            iRet = srcBuf.readFloat (ref  fMachineGunFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fFix4V4SniperFactor from buffer
            iRet = srcBuf.readFloat (ref  fFix4V4SniperFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fCommonFactor from buffer
            iRet = srcBuf.readFloat (ref  fCommonFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fEliteFactor from buffer
            iRet = srcBuf.readFloat (ref  fEliteFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fHeroFactor from buffer
            iRet = srcBuf.readFloat (ref  fHeroFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fEpicFactor from buffer
            iRet = srcBuf.readFloat (ref  fEpicFactor);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iBaseSkillPower from buffer
            iRet = srcBuf.readInt32 (ref  iBaseSkillPower);
            // Reading switches back to readInt32 for the two skill power values. Mixing up the two
            // readers would misread these fields.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iFreeMoveSkillPower from buffer
            iRet = srcBuf.readInt32 (ref  iFreeMoveSkillPower);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fLansKofBunkerHPFactor from buffer
            iRet = srcBuf.readFloat (ref  fLansKofBunkerHPFactor);
            // This final float read decides the overall result, because every earlier step
            // returned early on error.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            return iRet;
        }
    };

    /// <summary>
    /// ResPVPWeaponAttr reads a weapon ID and then nine floats. The first eight alternate between
    /// FixPVP and FreeMove values for damage, fire rate, crit upper limit and reload time lower
    /// limit. The last is the FreeMove penetration factor.
    /// </summary>
    public class ResPVPWeaponAttr : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iWeaponResId;

        public float fFixPVPDamage;

        public float fFreeMoveDamage;

        public float fFixPVPFireRate;

        public float fFreeMoveFireRate;

        public float fFixPVPCritUpperLimit;

        public float fFreeMoveCritUpperLimit;

        public float fFixPVPReloadTimeLowerLimit;

        public float fFreeMoveReloadTimeLowerLimit;

        public float fFreeMovePenetrationFactor;

        // constructor
        public ResPVPWeaponAttr ()
        {
        }

        // construct
        public TdrError.ErrorType construct ()
        {
            // construct changes nothing and returns TDR_NO_ERROR.
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            return iRet;
        }

        // load from byte[]
        public TdrError.ErrorType load (ref byte[] buffer, int size,
                                        ref int usedSize, uint cutVer)
        {
            // Argument check: null, empty, or oversized size returns the invalid-parameter code.
            if (buffer == null || buffer.GetLength (0) == 0
                || size > buffer.GetLength (0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            var srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = load (ref  srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize ();
            return iRet;
        }


        // load from TdrReadBuf
        public TdrError.ErrorType load (ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian ();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Clamps cutVer to 1 for any input.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // read iWeaponResId from buffer
            iRet = srcBuf.readInt32 (ref  iWeaponResId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fFixPVPDamage from buffer
            iRet = srcBuf.readFloat (ref  fFixPVPDamage);
            // Each FixPVP value is read just before its FreeMove counterpart. Keeping that
            // alternation matches the stored layout.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fFreeMoveDamage from buffer
            iRet = srcBuf.readFloat (ref  fFreeMoveDamage);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fFixPVPFireRate from buffer
            iRet = srcBuf.readFloat (ref  fFixPVPFireRate);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fFreeMoveFireRate from buffer
            iRet = srcBuf.readFloat (ref  fFreeMoveFireRate);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fFixPVPCritUpperLimit from buffer
            iRet = srcBuf.readFloat (ref  fFixPVPCritUpperLimit);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fFreeMoveCritUpperLimit from buffer
            iRet = srcBuf.readFloat (ref  fFreeMoveCritUpperLimit);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fFixPVPReloadTimeLowerLimit from buffer
            iRet = srcBuf.readFloat (ref  fFixPVPReloadTimeLowerLimit);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fFreeMoveReloadTimeLowerLimit from buffer
            iRet = srcBuf.readFloat (ref  fFreeMoveReloadTimeLowerLimit);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fFreeMovePenetrationFactor from buffer
            iRet = srcBuf.readFloat (ref  fFreeMovePenetrationFactor);
            // fFreeMovePenetrationFactor has no FixPVP counterpart and is read last.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            return iRet;
        }
    };

    /// <summary>
    /// BuffModification is three values read in order: an integer ID, an integer type, and a float
    /// value.
    /// </summary>
    public class BuffModification : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iValueID;

        public int iValueType;

        public float fValue;

        // constructor
        public BuffModification ()
        {
        }

        // construct
        public TdrError.ErrorType construct ()
        {
            // construct returns TDR_NO_ERROR without touching the three fields.
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


            return iRet;
        }

        // load from byte[]
        public TdrError.ErrorType load (ref byte[] buffer, int size,
                                        ref int usedSize, uint cutVer)
        {
            // Argument check: null, empty, or a size beyond the array returns before any read.
            if (buffer == null || buffer.GetLength (0) == 0
                || size > buffer.GetLength (0))
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

            var srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = load (ref  srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize ();
            return iRet;
        }


        // load from TdrReadBuf
        public TdrError.ErrorType load (ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian ();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // Clamps cutVer the same way as every other type in this file, so it ends as 1.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // read iValueID from buffer
            iRet = srcBuf.readInt32 (ref  iValueID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read iValueType from buffer
            iRet = srcBuf.readInt32 (ref  iValueType);
            // iValueType is read as a signed integer and is not checked against any set of allowed
            // values.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            // read fValue from buffer
            iRet = srcBuf.readFloat (ref  fValue);
            // If the float read fails, iValueID and iValueType already hold their new values while
            // fValue keeps its previous one.
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }


            return iRet;
        }
    };
}
