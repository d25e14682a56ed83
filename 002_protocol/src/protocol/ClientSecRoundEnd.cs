/*
 * Holds one client-side end-of-round report as a flat set of public counters, maxima, minima and
 * totals, plus a few nested records and fixed-capacity arrays. The constructor is the only code
 * here. It allocates every array and nested object, so no reference field starts null, and it
 * leaves every numeric field at its default of zero. Callers fill the public fields directly after
 * construction. Nothing in the class checks a value or links one field to another. The class is
 * declared partial and lists tsf4g_csharp_interface, IPackable and IUnpackable among its bases.
 */
using tsf4g_tdr_csharp;

namespace protocol {
public partial class ClientSecRoundEnd : tsf4g_csharp_interface, IPackable, IUnpackable {
    //constructor
    public ClientSecRoundEnd() {
            // Allocates 12 pause-detail slots. The loop below then puts a new CSPauseDetail in
            // each slot, so indexes 0 through 11 are never null after construction, and index 12
            // or above throws IndexOutOfRangeException.
            astPauseDetail = new CSPauseDetail[12];
            // The loop bound is a literal that repeats the array size. If one literal is changed
            // without the other, the result is either trailing null slots or an out-of-range write
            // during construction.
            for (int i=0; i<12; ++i) {
                astPauseDetail[i] = new CSPauseDetail();
            }
            // Six drop-item slots, each a fresh PropItem. As with the other arrays, the capacity
            // is fixed here and does not follow any count field.
            astLevelDropItemDetail = new PropItem[6];
            for (int i=0; i<6; ++i) {
                astLevelDropItemDetail[i] = new PropItem();
            }
            // Ten invincibility records are built up front, so a caller can write into
            // astRoundInvincibleDetail[i] for i from 0 to 9 without creating the element first.
            astRoundInvincibleDetail = new CSInvincibleData[10];
            for (int i=0; i<10; ++i) {
                astRoundInvincibleDetail[i] = new CSInvincibleData();
            }
            // Sixteen monster records, each constructed so that code setting their fields needs no
            // null check.
            astRoundMonsterDetail = new CSSpawnBotData[16];
            for (int i=0; i<16; ++i) {
                astRoundMonsterDetail[i] = new CSSpawnBotData();
            }
            // The four attribute records and the three equipment-level records are single objects
            // rather than arrays. Each is a separate instance, so writing through one never
            // changes another.
            stRoundMercenaryAttr1 = new CSMercenaryAttrData();
            stRoundMercenaryAttr2 = new CSMercenaryAttrData();
            stRoundMercenaryAttr3 = new CSMercenaryAttrData();
            stRoundMercenaryAttr4 = new CSMercenaryAttrData();
            stRoundMercenary1Attr = new CSMercenaryEquipmentLevel();
            stRoundMercenary2Attr = new CSMercenaryEquipmentLevel();
            stRoundMercenary3Attr = new CSMercenaryEquipmentLevel();
            // Twenty bytes, all zero from allocation. No per-element loop is needed because byte
            // is a value type.
            szRoundPlaySpeeds = new byte[20];
    }
    #region fields
    /// <summary>
    /// The only 64-bit unsigned field. It starts at 0 and can hold values above the int range,
    /// unlike every other scalar here.
    /// </summary>
    public ulong tClientEndTime;
    /// <summary>
    /// Every int field from here on starts at zero because the constructor never assigns it. So a
    /// Min field that is never written reads 0, not a large sentinel, and a reader cannot tell an
    /// untouched minimum from a real minimum of 0.
    /// </summary>
    public int iRoundEndType;
    public int iRoundTimeUse;
    public int iRoundRate;
    public int iRoundExp;
    public int iRoundGold;
    public int iRoundMoney;
    public int iRoundPVPScore;
    public int iRoundCostVit;
    public int iRoundCostMoney1;
    public int iGameType;
    public int iUserATKComboMax;
    public int iRoleDeathCount;
    public int iRoleReviveCount;
    /// <summary>
    /// iUserHP and iUserInitHP are independent ints. Nothing here limits the current value to the
    /// initial one or keeps it at or above zero.
    /// </summary>
    public int iUserHP;
    public int iUserInitHP;
    public int iHPAddCount;
    public int iHPAddRateMax;
    public int iHPAddRateMin;
    public int iHPReduceCount;
    public int iHPEndCount;
    public int iMedikitCount;
    public int iMedikitAddHPMax;
    public int iMedikitAddHPMin;
    public int iMedikitAddHPTotal;
    public int iSkillAddHPCount;
    public int iSkillAddHPMax;
    public int iSkillAddHPMin;
    public int iSkillAddHPTotal;
    public int iAttackUserMax;
    public int iAttackUserMin;
    public int iAttackUserCount;
    public int iAttackUserTotal;
    /// <summary>
    /// Total, count and maximum are stored side by side but are not derived from each other. An
    /// average must be computed by the reader, for example 600 over 4 gives 150, and a count of 0
    /// has to be handled before dividing.
    /// </summary>
    public int iUserGodTimeTotal;
    public int iUserGodTimeCount;
    public int iUserGodTimeMax;
    public int iUserGodTimeMix;
    public int iMonsterHPMax;
    public int iMonsterHPMin;
    public int iMonsterHPTotal;
    public int iMonsterNumTotal;
    public int iMonsterDeathTotal;
    public int iMonsterATKCount;
    public int iMonsterDamageTotal;
    public int iBossHPMax;
    public int iBossHPMin;
    public int iBossHPTotal;
    public int iBossNumTotal;
    public int iBossDeathTotal;
    public int iBossDeathTotal2;
    public int iBossATKCount;
    public int iBossDamageTotal;
    public int iUserGunAttackMax;
    public int iUserGunAttackMin;
    public int iUserNoAWPAttackMax;
    public int iUserNoAWPAttackMin;
    public int iUserGunAttackCritMax;
    public int iUserGunAttackCritMin;
    public int iUserGunAttackCDMax;
    public int iUserGunAttackCDMin;
    /// <summary>
    /// No average is stored for gun attacks. Damage per attack is iUserGunAttackDamageTotal divided
    /// by iUserGunAttackCount, for example 900 over 30 gives 30. Because both are int, a total past
    /// 2,147,483,647 wraps to a negative number in unchecked arithmetic.
    /// </summary>
    public int iUserGunAttackDamageTotal;
    public int iUserGunAttackCount;
    public int iUserGunAttackHitCount;
    /// <summary>
    /// The hit, head-hit and crit counts sit beside iUserGunAttackCount with no enforced ordering
    /// between them. A hit rate such as 24 hits over 30 attacks must be computed as 0.8 by the
    /// reader, in floating point or scaled, since integer division gives 0.
    /// </summary>
    public int iUserGunAttackHitHeadCount;
    public int iUserGunAttackHitCritCount;
    public int iUserReloadCount;
    public int iUserReloadTimeMin;
    public int iUserRecoilMax;
    public int iUserRecoilMin;
    public int iGrenadesCount;
    public int iGrenadesCDMax;
    public int iGrenadesCDMin;
    public int iGrenadesDamageMax;
    public int iGrenadesDamageMin;
    public int iGrenadesDamageTotal;
    public int iBazookaCount;
    public int iBazookaCDMax;
    public int iBazookaCDMin;
    public int iBazookaDamageMax;
    public int iBazookaDamageMin;
    public int iBazookaDamageTotal;
    public int iAllFireCount;
    public int iAllFireCDMax;
    public int iAllFireCDMin;
    public int iFirendsHelpInfo;
    public int iFirendsHelpLevel;
    public int iFirendsHelpPower;
    public int iFirendsHelpSkillDamageTotal;
    public int iLeftMoveCount;
    public int iRightMoveCount;
    public int iSquatCount;
    public int iFireCount;
    public int iGunsightMoveDIST;
    public int iGunsightRedCount;
    public int iHitRangeDifference;
    public int iAllFireCountDamage;
    public int iLanDeadCnt;
    public int iLanDamage;
    public int iOilCanCnt;
    public int iOilCanDamage;
    public int iOilCanKill;
    public int iNormalMoveSpeedMax;
    public int iNormalMoveSpeedMin;
    public int iSquatMoveSpeedMax;
    public int iSquatMoveSpeedMin;
    public int iFireMoveSpeedMax;
    public int iFireMoveSpeedMin;
    public int iForwardsMoveTotal;
    public int iBackwardsMoveTotal;
    public int iLeftwardsMoveTotal;
    public int iRightwardsMoveTotal;
    public int iRoleCircleTotal;
    public int iRoleViewCoverEnemyTotal;
    public int iRoleMarkEnemyTotal;
    public int iChangeGunTimes;
    public int iUserMainWeaponReloadCount;
    public int iUserMainGunAttackCount;
    public int iUserMainGunAttackMax;
    public int iUserMainGunAttackMin;
    public int iUserMainGunAttackDamageTotal;
    public int iUserSubWeaponReloadCount;
    public int iUserSubGunAttackCount;
    public int iUserSubGunAttackMax;
    public int iUserSubGunAttackMin;
    public int iUserSubGunAttackDamageTotal;
    /// <summary>
    /// iPauseCount is a separate int. The array after it always has 12 entries whatever this value
    /// is, and nothing here keeps the count within 0 to 12.
    /// </summary>
    public int iPauseCount;
    /// <summary>
    /// The field is public and assignable, so a caller can replace it with an array of another
    /// length, or with null, after construction. The 12-entry guarantee from the constructor holds
    /// only until then.
    /// </summary>
    public CSPauseDetail[] astPauseDetail;
    public int iUserKillCount;
    public int iLightBulletUseCount;
    public int iLightBulletCastTimeMax;
    public int iLightBulletCastTimeMin;
    public int iLightBulletCastTimeTotal;
    /// <summary>
    /// This count and the six-slot array below are independent. Unused slots still hold constructed
    /// PropItem objects rather than null, so emptiness cannot be detected by a null check.
    /// </summary>
    public int iLevelDropItemCount;
    public PropItem[] astLevelDropItemDetail;
    public int iRoundRoleReloadBulletMax;
    public int iRoundCarGunReloadBulletMax;
    public int iRoundCarRocketReloadBulletMax;
    public int iRoundCarGunReloadCount;
    public int iRoundCarRocketReloadCount;
    public int iRoundCarGunReloadTimeMin;
    public int iRoundCarRocketReloadTimeMin;
    public int iRoundCarGunAttackCount;
    public int iRoundCarRocketAttackCount;
    public int iRoundCarGunAttackCDMin;
    public int iRoundCarRocketAttackCDMin;
    public int iRoundCarGunDamageMax;
    public int iRoundCarGunDamageMin;
    public int iRoundCarGunDamageTotal;
    public int iRoundCarRocketDamageMax;
    public int iRoundCarRocketDamageMin;
    public int iRoundCarRocketDamageTotal;
    /// <summary>
    /// This count and the ten-slot array below are independent. Nothing here limits the count to 0
    /// to 10.
    /// </summary>
    public int iRoundInvincibleCount;
    public CSInvincibleData[] astRoundInvincibleDetail;
    public int iRoundMapID;
    /// <summary>
    /// This count and the sixteen-slot monster array below are independent. Unused entries are
    /// default-constructed objects, not null.
    /// </summary>
    public int iRoundMonsterTypeCount;
    public CSSpawnBotData[] astRoundMonsterDetail;
    /// <summary>
    /// Each of the three numbered groups keeps its own count, maximum and total. Nothing here
    /// requires a maximum to be no larger than its total.
    /// </summary>
    public int iRoundMercenary1AtkCount;
    public int iRoundMercenary1AtkMax;
    public int iRoundMercenary1AtkTotal;
    public int iRoundMercenary2AtkCount;
    public int iRoundMercenary2AtkMax;
    public int iRoundMercenary2AtkTotal;
    public int iRoundMercenary3AtkCount;
    public int iRoundMercenary3AtkMax;
    public int iRoundMercenary3AtkTotal;
    public int iRoundMercenaryBladeSkillCount;
    public int iRoundMercenaryBladeSkillDamageMax;
    public int iRoundMercenaryBladeSkillDamageMin;
    public int iRoundMercenaryBladeSkillDamageTotal;
    public int iRoundMercenaryBladeSkillCDMin;
    public int iRoundMainWeaponStar;
    public int iRoundSubWeaponStar;
    public int iPVPHitRangeMax;
    public int iPVPHitRangeMin;
    public int iRoundCarHP;
    public int iRoundMercenaryRobotSkillCount;
    public int iRoundMercenaryRobotSkillCountMax;
    public int iRoundMercenaryRobotSkillCDMin;
    public int iRoundMercenaryRobotSkillCastTimeMax;
    public int iRoundMercenaryRobotSkillCastTimeMin;
    public int iRoundMercenaryRobotSkillCastTimeTotal;
    public int iRoundMercenaryRobotAtkDamageMax;
    public int iRoundMercenaryRobotAtkDamageTotal;
    public int iRoundMercenaryRobotAbsorbDamageMax;
    public int iRoundMercenaryRobotAbsorbDamageTotal;
    public int iRoundGunBarrettFireCount;
    public int iRoundGunBarrettCritCount;
    public int iRoundGunBarrettCritPercentMax;
    public int iRoundGunSCARHSkillCount;
    public int iRoundGunSCARHSkillCastTimeMax;
    public int iRoundGunDragonSkillCount;
    public int iRoundGunDragonSkillDamageMax;
    public int iRoundGunDragonSkillDamageMin;
    public int iRoundGunDragonSkillDamageTotal;
    public int iRoundGunDragonSkillAddHPMax;
    public int iRoundGunDragonSkillAddHPMin;
    public int iRoundGunDragonSkillAddHPTotal;
    public int iRoundMainGunType;
    public int iRoundSubGunType;
    public int iRoundGunPillMax;
    public int iRoundJumpCount;
    public int iRoundJumpXDistanceMax;
    public int iRoundJumpYDistanceMax;
    public int iRoundJumpZDistanceMax;
    public int iRoundAllFireTimeMax;
    public int iRoundMainWeaponShotSecond;
    public int iRoundSubWeaponShotSecond;
    public int iRoundMainWeaponDamageSecond;
    public int iRoundSubWeaponDamageSecond;
    /// <summary>
    /// The four CSMercenaryAttrData fields are all created by the constructor. Like the arrays,
    /// they are public and can later be replaced or set to null by a caller.
    /// </summary>
    public CSMercenaryAttrData stRoundMercenaryAttr1;
    public CSMercenaryAttrData stRoundMercenaryAttr2;
    public CSMercenaryAttrData stRoundMercenaryAttr3;
    public CSMercenaryAttrData stRoundMercenaryAttr4;
    public int iRoundChallengeModeScoreMax;
    public int iRoundChallengeModeScoreMin;
    public int iRoundChallengeModeBossScoreMax;
    public int iRoundChallengeModeBossScoreMin;
    public int iRoundHammerDamagePercentMax;
    public int iRoundHammerDamageMax;
    public int iRoundHammerDamageSkillMax;
    public int iRoundHammerDamageTargetMax;
    public int iRoundHammerExplosionRangeMax;
    public int iRoundHammerExplosionDamageCount;
    public int iRoundHammerCDMin;
    public int iRoundHammerCastMax;
    public int iRoundGoldenAKAddAtr;
    public int iRoundHelmetID;
    public int iRoundHelmetAttr;
    public int iRoundCuirassID;
    public int iRoundCuirassAttr;
    public int iRoundModeRoleReviveTotal;
    public int iRoundMonsterActualLevelMax;
    public int iRoundMonsterActualLevelMin;
    public int iRoundBossActualLevelMax;
    public int iRoundBossActualLevelMin;
    public int iRoundMonsterMoveDistanceTotal;
    public int iRoundBossMoveDistanceTotal;
    public int iRoundChallengeModeActualJumpLevelMax;
    public int iRoundChallengeModeJumpItem;
    public int iRoundChallengeModeJumpScore;
    public int iRoundChallengeModeJumpScoreMultiple;
    public int iRoundAddClipBuffCount;
    public int iRoundAddClipBuffTimeMax;
    public int iRoundAddClipBuffTimeMin;
    public int iRoundAddClipBuffTimeTotal;
    public int iRoundAddClipBuffShotMax;
    public int iRoundAddClipBuffShotMin;
    public int iRoundAddClipBuffShotTotal;
    public int iRoundInvincibleBuffGethitMax;
    public int iRoundInvincibleBuffGethitMin;
    public int iRoundInvincibleBuffGethitTotal;
    public int iRoundAddAtkBuffCount;
    public int iRoundAddAtkBuffTimeMax;
    public int iRoundAddAtkBuffTimeMin;
    public int iRoundAddAtkBuffTimeTotal;
    public int iRoundAddAtkBuffMax;
    public int iRoundMonsterShotBunkerCount;
    public int iRoundUAVCount;
    public int iRoundUAVTimeMax;
    public int iRoundUAVTimeMin;
    public int iRoundUAVTimeTotal;
    public int iRoundUAVAtkCountMax;
    public int iRoundUAVAtkCountMin;
    public int iRoundUAVAtkCountTotal;
    public int iRoundUAVCDMax;
    public int iRoundUAVCDMin;
    public int iRoundMercenaryFireManSkillCount;
    public int iRoundMercenaryFireManSkillCDMin;
    public int iRoundMercenaryFireManSkillCastTimeMax;
    public int iRoundMercenaryFireManSkillCastTimeMin;
    public int iRoundMercenaryFireManSkillCastTimeTotal;
    public int iRoundMercenaryFireManAtkDamageMax;
    public int iRoundMercenaryFireManAtkDamageTotal;
    public int iRoundMercenaryFireManSkillRadiusMax;
    public int iRoundChallengeModeLevelID;
    public int iRoundUAVAtkDamageMax;
    public int iRoundUAVAtDamagekMin;
    public int iRoundUAVAtkDamageTotal;
    /// <summary>
    /// The three CSMercenaryEquipmentLevel instances are created by the constructor, so each is
    /// non-null until a caller reassigns it.
    /// </summary>
    public CSMercenaryEquipmentLevel stRoundMercenary1Attr;
    public CSMercenaryEquipmentLevel stRoundMercenary2Attr;
    public CSMercenaryEquipmentLevel stRoundMercenary3Attr;
    /// <summary>
    /// This count sits beside the 20-byte array below. Nothing here ties it to that length or keeps
    /// it within 0 to 20.
    /// </summary>
    public int iRoundPlaySpeedCount;
    /// <summary>
    /// Each element is a byte, so each stored value lies between 0 and 255. Unwritten elements stay
    /// 0.
    /// </summary>
    public byte[] szRoundPlaySpeeds;
    public int iRoundTreasureBoxCount;
    public int iRoundTreasureBoxGetCount;
    public int iRoundTreasureBoxHPMax;
    public int iRoundTreasureBoxHPMin;
    public int iRoundAddHpBuffGetCount;
    public int iRoundAddHpBuffMax;
    public int iRoundAddHpBuffMin;
    public int iRoundAddHpBuffTotal;
    public int iRoundAddDefBuffGetCount;
    public int iRoundAddDefBuffMax;
    public int iRoundAddDefBuffMin;
    public int iRoundAddDefBuffTimeMax;
    public int iRoundAddDefBuffTimeMin;
    public int iRoundAddDefBuffTimeTotal;
    public int iRoundGrenadesDamagePer;
    public int iRoundGrenadesDamage;
    public int iRoundBazookaDamagePer;
    public int iRoundBazookaDamage;
    public int iRoundMercenaryFoxSkillCount;
    public int iRoundMercenaryFoxSkillCDMin;
    public int iRoundMercenaryFoxSkillDamageMax;
    public int iRoundMercenaryFoxSkillDamageMin;
    public int iRoundMercenaryFoxSkillDamageTotal;
    public int iRoundMercenaryFoxSkillHPMax;
    public int iRoundMercenaryFoxSkillHPMin;
    public int iRoundMercenaryFoxSkillHPTotal;
    public int iRoundMfourGrenadeCount;
    public int iRoundMfourGrenadeCDMin;
    public int iRoundMfourGrenadeDamageMax;
    public int iRoundMfourGrenadeDamageTotal;
    public int iRoundRosefinchCount;
    public int iRoundRosefinchDamagePerMax;
    public int iRoundSpecialGameType;
    public int iMainWeaponInaccuracyMax;
    public int iSubWeaponInaccuracyMax;
    public int iRoundExpeditionModeEnterCount;
    public int iRoundExpeditionModeLevelID;
    public int iRoundExpeditionModeHostageDieCount;
    public int iRoundMercenaryMonkeySkillCount;
    public int iRoundMercenaryMonkeySkillCDMin;
    public int iRoundMercenaryMonkeySkillDamageMax;
    public int iRoundMercenaryMonkeySkillDamageMin;
    public int iRoundMercenaryMonkeySkillDamageTotal;
    public int iRoundGrenadeCount;
    public int iRoundGrenadeCDMin;
    public int iRoundGrenadeDamageMax;
    public int iRoundGrenadeDamageTotal;
    public int iRoundQBZ97AddDamCount;
    public int iRoundQBZ97AddDamPerMax;
    public int iRoundQBZ97CastTimeMax;
    public int iRoundQBZ97CastTimeTotal;
    public int iRoundQBZ97CDMin;
    public int iRoundBarret95AddATKCount;
    public int iRoundBarret95AddDamPerMax;
    public int iRoundBarret95CastTimeMax;
    public int iRoundBarret95CastTimeTotal;
    public int iRoundBarret95CDMin;
    public int iRoundRPK27AddATKCount;
    public int iRoundRPK27AddDamPerMax;
    public int iRoundRPK27CastTimeMax;
    public int iRoundRPK27CastTimeTotal;
    /// <summary>
    /// A first count plus four numbered counts and four numbered minimum times. Nothing here
    /// requires the numbered counts to add up to the first one.
    /// </summary>
    public int iRoundFalconBurstArrowCount;
    public int iRoundFalconBurstArrowCount1;
    public int iRoundFalconBurstArrowCount2;
    public int iRoundFalconBurstArrowCount3;
    public int iRoundFalconBurstArrowCount4;
    public int iRoundFalconBurstArrowTimeMin1;
    public int iRoundFalconBurstArrowTimeMin2;
    public int iRoundFalconBurstArrowTimeMin3;
    public int iRoundFalconBurstArrowTimeMin4;
    public int iRoundFalconBurstArrowRadiusMax;
    public int iRoundFalconDamageMax;
    public int iRoundFalconDamageMin;
    public int iRoundFalconDamageTotal;
    /// <summary>
    /// The last field. Like every int above, it stays 0 unless a caller assigns it.
    /// </summary>
    public int iRoundFalconDamageTargetMax;
    #endregion
};
}
