/*
 * Holds, for ClientSecRoundEnd, a table of uint version numbers (a base version, a current
 * version, and one VERSION_ value per member name) together with a construct method and the
 * byte-array form of pack. The version fields are static readonly, so every instance shares them
 * and they are read at run time rather than folded in as compile-time constants. construct does no
 * work and only reports success. pack checks the caller's array and size, wraps them in a
 * TdrWriteBuf, and passes that writer and an unchanged cutVer to the TdrWriteBuf overload of pack.
 * Only when that call returns TDR_NO_ERROR does pack copy the buffer reference and the used byte
 * count back through its ref parameters; nothing here keeps state between calls.
 */
namespace protocol {
    public partial class ClientSecRoundEnd : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        /// <summary>
        /// Lowest bound of the table. Every VERSION_ value listed below is higher than 69, since
        /// the smallest one is 93, so no member here carries the base number itself. The rule the
        /// table keeps is BASEVERSION &lt; every VERSION_ value ≤ CURRVERSION.
        /// </summary>
        public static readonly uint BASEVERSION = 69;
        /// <summary>
        /// Upper bound of the table. It equals the largest VERSION_ value present, 681, which the
        /// last block of forty fields shares. If a field is added with a number above 681 and this
        /// value is left unchanged, that field breaks the rule that every VERSION_ value is at most
        /// CURRVERSION.
        /// </summary>
        public static readonly uint CURRVERSION = 681;
        /// <summary>
        /// Each VERSION_ field carries a member name as its suffix and one version number. Fields
        /// with equal numbers sit together in blocks. This first block holds six fields at 93,
        /// running through VERSION_iOilCanKill.
        /// </summary>
        public static readonly uint VERSION_iAllFireCountDamage = 93;
        public static readonly uint VERSION_iLanDeadCnt = 93;
        public static readonly uint VERSION_iLanDamage = 93;
        public static readonly uint VERSION_iOilCanCnt = 93;
        public static readonly uint VERSION_iOilCanDamage = 93;
        public static readonly uint VERSION_iOilCanKill = 93;
        /// <summary>
        /// The thirteen fields from here through VERSION_iRoleMarkEnemyTotal all share 97.
        /// </summary>
        public static readonly uint VERSION_iNormalMoveSpeedMax = 97;
        public static readonly uint VERSION_iNormalMoveSpeedMin = 97;
        public static readonly uint VERSION_iSquatMoveSpeedMax = 97;
        public static readonly uint VERSION_iSquatMoveSpeedMin = 97;
        public static readonly uint VERSION_iFireMoveSpeedMax = 97;
        public static readonly uint VERSION_iFireMoveSpeedMin = 97;
        public static readonly uint VERSION_iForwardsMoveTotal = 97;
        public static readonly uint VERSION_iBackwardsMoveTotal = 97;
        public static readonly uint VERSION_iLeftwardsMoveTotal = 97;
        public static readonly uint VERSION_iRightwardsMoveTotal = 97;
        public static readonly uint VERSION_iRoleCircleTotal = 97;
        public static readonly uint VERSION_iRoleViewCoverEnemyTotal = 97;
        public static readonly uint VERSION_iRoleMarkEnemyTotal = 97;
        /// <summary>
        /// Value 191 starts here and covers thirty-six fields in all, up to
        /// VERSION_iRoundCarRocketDamageTotal. One entry set to 197 interrupts the block, so
        /// reading the table top to bottom does not give values in nondecreasing order.
        /// </summary>
        public static readonly uint VERSION_iChangeGunTimes = 191;
        public static readonly uint VERSION_iUserMainWeaponReloadCount = 191;
        public static readonly uint VERSION_iUserMainGunAttackCount = 191;
        public static readonly uint VERSION_iUserMainGunAttackMax = 191;
        public static readonly uint VERSION_iUserMainGunAttackMin = 191;
        public static readonly uint VERSION_iUserMainGunAttackDamageTotal = 191;
        public static readonly uint VERSION_iUserSubWeaponReloadCount = 191;
        public static readonly uint VERSION_iUserSubGunAttackCount = 191;
        public static readonly uint VERSION_iUserSubGunAttackMax = 191;
        public static readonly uint VERSION_iUserSubGunAttackMin = 191;
        public static readonly uint VERSION_iUserSubGunAttackDamageTotal = 191;
        public static readonly uint VERSION_iPauseCount = 191;
        /// <summary>
        /// This detail name carries the same number as its count partner, VERSION_iPauseCount, at
        /// 191. The same pairing holds for the level-drop item count and detail (191), the
        /// invincible count and detail (294), the monster type count and detail (294), and the
        /// play-speed count and szRoundPlaySpeeds (640).
        /// </summary>
        public static readonly uint VERSION_astPauseDetail = 191;
        /// <summary>
        /// This is the only field in the table set to 197. The entries directly before and after it
        /// are both 191.
        /// </summary>
        public static readonly uint VERSION_iUserKillCount = 197;
        public static readonly uint VERSION_iLightBulletUseCount = 191;
        public static readonly uint VERSION_iLightBulletCastTimeMax = 191;
        public static readonly uint VERSION_iLightBulletCastTimeMin = 191;
        public static readonly uint VERSION_iLightBulletCastTimeTotal = 191;
        public static readonly uint VERSION_iLevelDropItemCount = 191;
        public static readonly uint VERSION_astLevelDropItemDetail = 191;
        public static readonly uint VERSION_iRoundRoleReloadBulletMax = 191;
        public static readonly uint VERSION_iRoundCarGunReloadBulletMax = 191;
        public static readonly uint VERSION_iRoundCarRocketReloadBulletMax = 191;
        public static readonly uint VERSION_iRoundCarGunReloadCount = 191;
        public static readonly uint VERSION_iRoundCarRocketReloadCount = 191;
        public static readonly uint VERSION_iRoundCarGunReloadTimeMin = 191;
        public static readonly uint VERSION_iRoundCarRocketReloadTimeMin = 191;
        public static readonly uint VERSION_iRoundCarGunAttackCount = 191;
        public static readonly uint VERSION_iRoundCarRocketAttackCount = 191;
        public static readonly uint VERSION_iRoundCarGunAttackCDMin = 191;
        public static readonly uint VERSION_iRoundCarRocketAttackCDMin = 191;
        public static readonly uint VERSION_iRoundCarGunDamageMax = 191;
        public static readonly uint VERSION_iRoundCarGunDamageMin = 191;
        public static readonly uint VERSION_iRoundCarGunDamageTotal = 191;
        public static readonly uint VERSION_iRoundCarRocketDamageMax = 191;
        public static readonly uint VERSION_iRoundCarRocketDamageMin = 191;
        public static readonly uint VERSION_iRoundCarRocketDamageTotal = 191;
        /// <summary>
        /// Value 294 covers the twenty-three fields from here through VERSION_iPVPHitRangeMax.
        /// </summary>
        public static readonly uint VERSION_iRoundInvincibleCount = 294;
        public static readonly uint VERSION_astRoundInvincibleDetail = 294;
        public static readonly uint VERSION_iRoundMapID = 294;
        public static readonly uint VERSION_iRoundMonsterTypeCount = 294;
        public static readonly uint VERSION_astRoundMonsterDetail = 294;
        public static readonly uint VERSION_iRoundMercenary1AtkCount = 294;
        public static readonly uint VERSION_iRoundMercenary1AtkMax = 294;
        public static readonly uint VERSION_iRoundMercenary1AtkTotal = 294;
        public static readonly uint VERSION_iRoundMercenary2AtkCount = 294;
        public static readonly uint VERSION_iRoundMercenary2AtkMax = 294;
        public static readonly uint VERSION_iRoundMercenary2AtkTotal = 294;
        public static readonly uint VERSION_iRoundMercenary3AtkCount = 294;
        public static readonly uint VERSION_iRoundMercenary3AtkMax = 294;
        public static readonly uint VERSION_iRoundMercenary3AtkTotal = 294;
        public static readonly uint VERSION_iRoundMercenaryBladeSkillCount = 294;
        public static readonly uint VERSION_iRoundMercenaryBladeSkillDamageMax = 294;
        public static readonly uint VERSION_iRoundMercenaryBladeSkillDamageMin = 294;
        public static readonly uint VERSION_iRoundMercenaryBladeSkillDamageTotal = 294;
        public static readonly uint VERSION_iRoundMercenaryBladeSkillCDMin = 294;
        public static readonly uint VERSION_iRoundMainWeaponStar = 294;
        public static readonly uint VERSION_iRoundSubWeaponStar = 294;
        public static readonly uint VERSION_iPVPHitRangeMax = 294;
        public static readonly uint VERSION_iPVPHitRangeMin = 294;
        /// <summary>
        /// Value 404 also covers twenty-three fields, from here through
        /// VERSION_iRoundGunDragonSkillAddHPTotal.
        /// </summary>
        public static readonly uint VERSION_iRoundCarHP = 404;
        public static readonly uint VERSION_iRoundMercenaryRobotSkillCount = 404;
        public static readonly uint VERSION_iRoundMercenaryRobotSkillCountMax = 404;
        public static readonly uint VERSION_iRoundMercenaryRobotSkillCDMin = 404;
        public static readonly uint VERSION_iRoundMercenaryRobotSkillCastTimeMax = 404;
        public static readonly uint VERSION_iRoundMercenaryRobotSkillCastTimeMin = 404;
        public static readonly uint VERSION_iRoundMercenaryRobotSkillCastTimeTotal = 404;
        public static readonly uint VERSION_iRoundMercenaryRobotAtkDamageMax = 404;
        public static readonly uint VERSION_iRoundMercenaryRobotAtkDamageTotal = 404;
        public static readonly uint VERSION_iRoundMercenaryRobotAbsorbDamageMax = 404;
        public static readonly uint VERSION_iRoundMercenaryRobotAbsorbDamageTotal = 404;
        public static readonly uint VERSION_iRoundGunBarrettFireCount = 404;
        public static readonly uint VERSION_iRoundGunBarrettCritCount = 404;
        public static readonly uint VERSION_iRoundGunBarrettCritPercentMax = 404;
        public static readonly uint VERSION_iRoundGunSCARHSkillCount = 404;
        public static readonly uint VERSION_iRoundGunSCARHSkillCastTimeMax = 404;
        public static readonly uint VERSION_iRoundGunDragonSkillCount = 404;
        public static readonly uint VERSION_iRoundGunDragonSkillDamageMax = 404;
        public static readonly uint VERSION_iRoundGunDragonSkillDamageMin = 404;
        public static readonly uint VERSION_iRoundGunDragonSkillDamageTotal = 404;
        public static readonly uint VERSION_iRoundGunDragonSkillAddHPMax = 404;
        public static readonly uint VERSION_iRoundGunDragonSkillAddHPMin = 404;
        public static readonly uint VERSION_iRoundGunDragonSkillAddHPTotal = 404;
        /// <summary>
        /// Value 483 covers thirty-three fields, ending at VERSION_iRoundCuirassAttr. The block
        /// includes the four stRoundMercenaryAttr1 to stRoundMercenaryAttr4 entries.
        /// </summary>
        public static readonly uint VERSION_iRoundMainGunType = 483;
        public static readonly uint VERSION_iRoundSubGunType = 483;
        public static readonly uint VERSION_iRoundGunPillMax = 483;
        public static readonly uint VERSION_iRoundJumpCount = 483;
        public static readonly uint VERSION_iRoundJumpXDistanceMax = 483;
        public static readonly uint VERSION_iRoundJumpYDistanceMax = 483;
        public static readonly uint VERSION_iRoundJumpZDistanceMax = 483;
        public static readonly uint VERSION_iRoundAllFireTimeMax = 483;
        public static readonly uint VERSION_iRoundMainWeaponShotSecond = 483;
        public static readonly uint VERSION_iRoundSubWeaponShotSecond = 483;
        public static readonly uint VERSION_iRoundMainWeaponDamageSecond = 483;
        public static readonly uint VERSION_iRoundSubWeaponDamageSecond = 483;
        public static readonly uint VERSION_stRoundMercenaryAttr1 = 483;
        public static readonly uint VERSION_stRoundMercenaryAttr2 = 483;
        public static readonly uint VERSION_stRoundMercenaryAttr3 = 483;
        public static readonly uint VERSION_stRoundMercenaryAttr4 = 483;
        public static readonly uint VERSION_iRoundChallengeModeScoreMax = 483;
        public static readonly uint VERSION_iRoundChallengeModeScoreMin = 483;
        public static readonly uint VERSION_iRoundChallengeModeBossScoreMax = 483;
        public static readonly uint VERSION_iRoundChallengeModeBossScoreMin = 483;
        public static readonly uint VERSION_iRoundHammerDamagePercentMax = 483;
        public static readonly uint VERSION_iRoundHammerDamageMax = 483;
        public static readonly uint VERSION_iRoundHammerDamageSkillMax = 483;
        public static readonly uint VERSION_iRoundHammerDamageTargetMax = 483;
        public static readonly uint VERSION_iRoundHammerExplosionRangeMax = 483;
        public static readonly uint VERSION_iRoundHammerExplosionDamageCount = 483;
        public static readonly uint VERSION_iRoundHammerCDMin = 483;
        public static readonly uint VERSION_iRoundHammerCastMax = 483;
        public static readonly uint VERSION_iRoundGoldenAKAddAtr = 483;
        public static readonly uint VERSION_iRoundHelmetID = 483;
        public static readonly uint VERSION_iRoundHelmetAttr = 483;
        public static readonly uint VERSION_iRoundCuirassID = 483;
        public static readonly uint VERSION_iRoundCuirassAttr = 483;
        /// <summary>
        /// Value 531 covers thirty-eight fields, from here through
        /// VERSION_iRoundMercenaryFireManSkillCDMin.
        /// </summary>
        public static readonly uint VERSION_iRoundModeRoleReviveTotal = 531;
        public static readonly uint VERSION_iRoundMonsterActualLevelMax = 531;
        public static readonly uint VERSION_iRoundMonsterActualLevelMin = 531;
        public static readonly uint VERSION_iRoundBossActualLevelMax = 531;
        public static readonly uint VERSION_iRoundBossActualLevelMin = 531;
        public static readonly uint VERSION_iRoundMonsterMoveDistanceTotal = 531;
        public static readonly uint VERSION_iRoundBossMoveDistanceTotal = 531;
        public static readonly uint VERSION_iRoundChallengeModeActualJumpLevelMax = 531;
        public static readonly uint VERSION_iRoundChallengeModeJumpItem = 531;
        public static readonly uint VERSION_iRoundChallengeModeJumpScore = 531;
        public static readonly uint VERSION_iRoundChallengeModeJumpScoreMultiple = 531;
        public static readonly uint VERSION_iRoundAddClipBuffCount = 531;
        public static readonly uint VERSION_iRoundAddClipBuffTimeMax = 531;
        public static readonly uint VERSION_iRoundAddClipBuffTimeMin = 531;
        public static readonly uint VERSION_iRoundAddClipBuffTimeTotal = 531;
        public static readonly uint VERSION_iRoundAddClipBuffShotMax = 531;
        public static readonly uint VERSION_iRoundAddClipBuffShotMin = 531;
        public static readonly uint VERSION_iRoundAddClipBuffShotTotal = 531;
        public static readonly uint VERSION_iRoundInvincibleBuffGethitMax = 531;
        public static readonly uint VERSION_iRoundInvincibleBuffGethitMin = 531;
        public static readonly uint VERSION_iRoundInvincibleBuffGethitTotal = 531;
        public static readonly uint VERSION_iRoundAddAtkBuffCount = 531;
        public static readonly uint VERSION_iRoundAddAtkBuffTimeMax = 531;
        public static readonly uint VERSION_iRoundAddAtkBuffTimeMin = 531;
        public static readonly uint VERSION_iRoundAddAtkBuffTimeTotal = 531;
        public static readonly uint VERSION_iRoundAddAtkBuffMax = 531;
        public static readonly uint VERSION_iRoundMonsterShotBunkerCount = 531;
        public static readonly uint VERSION_iRoundUAVCount = 531;
        public static readonly uint VERSION_iRoundUAVTimeMax = 531;
        public static readonly uint VERSION_iRoundUAVTimeMin = 531;
        public static readonly uint VERSION_iRoundUAVTimeTotal = 531;
        public static readonly uint VERSION_iRoundUAVAtkCountMax = 531;
        public static readonly uint VERSION_iRoundUAVAtkCountMin = 531;
        public static readonly uint VERSION_iRoundUAVAtkCountTotal = 531;
        public static readonly uint VERSION_iRoundUAVCDMax = 531;
        public static readonly uint VERSION_iRoundUAVCDMin = 531;
        public static readonly uint VERSION_iRoundMercenaryFireManSkillCount = 531;
        public static readonly uint VERSION_iRoundMercenaryFireManSkillCDMin = 531;
        /// <summary>
        /// The FireMan names are split across two numbers. The first two, SkillCount and
        /// SkillCDMin, take 531, and the six from here through SkillRadiusMax take 536.
        /// </summary>
        public static readonly uint VERSION_iRoundMercenaryFireManSkillCastTimeMax = 536;
        public static readonly uint VERSION_iRoundMercenaryFireManSkillCastTimeMin = 536;
        public static readonly uint VERSION_iRoundMercenaryFireManSkillCastTimeTotal = 536;
        public static readonly uint VERSION_iRoundMercenaryFireManAtkDamageMax = 536;
        public static readonly uint VERSION_iRoundMercenaryFireManAtkDamageTotal = 536;
        public static readonly uint VERSION_iRoundMercenaryFireManSkillRadiusMax = 536;
        /// <summary>
        /// Value 537 covers four fields. Three of them are UAV damage names, and the value is one
        /// above the FireMan block and one below nothing else in the table.
        /// </summary>
        public static readonly uint VERSION_iRoundChallengeModeLevelID = 537;
        public static readonly uint VERSION_iRoundUAVAtkDamageMax = 537;
        public static readonly uint VERSION_iRoundUAVAtDamagekMin = 537;
        public static readonly uint VERSION_iRoundUAVAtkDamageTotal = 537;
        /// <summary>
        /// These numbered stRoundMercenary1Attr to stRoundMercenary3Attr names take 640. They are
        /// separate fields from stRoundMercenaryAttr1 to stRoundMercenaryAttr4, which stay at 483,
        /// so both spellings exist side by side with different numbers. Value 640 covers
        /// thirty-eight fields in all.
        /// </summary>
        public static readonly uint VERSION_stRoundMercenary1Attr = 640;
        public static readonly uint VERSION_stRoundMercenary2Attr = 640;
        public static readonly uint VERSION_stRoundMercenary3Attr = 640;
        public static readonly uint VERSION_iRoundPlaySpeedCount = 640;
        /// <summary>
        /// Shares 640 with VERSION_iRoundPlaySpeedCount just above it, keeping the count and the sz
        /// entry on one number.
        /// </summary>
        public static readonly uint VERSION_szRoundPlaySpeeds = 640;
        public static readonly uint VERSION_iRoundTreasureBoxCount = 640;
        public static readonly uint VERSION_iRoundTreasureBoxGetCount = 640;
        public static readonly uint VERSION_iRoundTreasureBoxHPMax = 640;
        public static readonly uint VERSION_iRoundTreasureBoxHPMin = 640;
        public static readonly uint VERSION_iRoundAddHpBuffGetCount = 640;
        public static readonly uint VERSION_iRoundAddHpBuffMax = 640;
        public static readonly uint VERSION_iRoundAddHpBuffMin = 640;
        public static readonly uint VERSION_iRoundAddHpBuffTotal = 640;
        public static readonly uint VERSION_iRoundAddDefBuffGetCount = 640;
        public static readonly uint VERSION_iRoundAddDefBuffMax = 640;
        public static readonly uint VERSION_iRoundAddDefBuffMin = 640;
        public static readonly uint VERSION_iRoundAddDefBuffTimeMax = 640;
        public static readonly uint VERSION_iRoundAddDefBuffTimeMin = 640;
        public static readonly uint VERSION_iRoundAddDefBuffTimeTotal = 640;
        public static readonly uint VERSION_iRoundGrenadesDamagePer = 640;
        public static readonly uint VERSION_iRoundGrenadesDamage = 640;
        public static readonly uint VERSION_iRoundBazookaDamagePer = 640;
        public static readonly uint VERSION_iRoundBazookaDamage = 640;
        public static readonly uint VERSION_iRoundMercenaryFoxSkillCount = 640;
        public static readonly uint VERSION_iRoundMercenaryFoxSkillCDMin = 640;
        public static readonly uint VERSION_iRoundMercenaryFoxSkillDamageMax = 640;
        public static readonly uint VERSION_iRoundMercenaryFoxSkillDamageMin = 640;
        public static readonly uint VERSION_iRoundMercenaryFoxSkillDamageTotal = 640;
        public static readonly uint VERSION_iRoundMercenaryFoxSkillHPMax = 640;
        public static readonly uint VERSION_iRoundMercenaryFoxSkillHPMin = 640;
        public static readonly uint VERSION_iRoundMercenaryFoxSkillHPTotal = 640;
        public static readonly uint VERSION_iRoundMfourGrenadeCount = 640;
        public static readonly uint VERSION_iRoundMfourGrenadeCDMin = 640;
        public static readonly uint VERSION_iRoundMfourGrenadeDamageMax = 640;
        public static readonly uint VERSION_iRoundMfourGrenadeDamageTotal = 640;
        public static readonly uint VERSION_iRoundRosefinchCount = 640;
        public static readonly uint VERSION_iRoundRosefinchDamagePerMax = 640;
        public static readonly uint VERSION_iRoundSpecialGameType = 640;
        /// <summary>
        /// Only two fields use 675: this one and VERSION_iSubWeaponInaccuracyMax.
        /// </summary>
        public static readonly uint VERSION_iMainWeaponInaccuracyMax = 675;
        public static readonly uint VERSION_iSubWeaponInaccuracyMax = 675;
        /// <summary>
        /// The final block covers forty fields at 681, the same value as CURRVERSION. Any field
        /// listed after this point would need a number no greater than CURRVERSION, or CURRVERSION
        /// raised with it, to keep the table's upper bound true.
        /// </summary>
        public static readonly uint VERSION_iRoundExpeditionModeEnterCount = 681;
        public static readonly uint VERSION_iRoundExpeditionModeLevelID = 681;
        public static readonly uint VERSION_iRoundExpeditionModeHostageDieCount = 681;
        public static readonly uint VERSION_iRoundMercenaryMonkeySkillCount = 681;
        public static readonly uint VERSION_iRoundMercenaryMonkeySkillCDMin = 681;
        public static readonly uint VERSION_iRoundMercenaryMonkeySkillDamageMax = 681;
        public static readonly uint VERSION_iRoundMercenaryMonkeySkillDamageMin = 681;
        public static readonly uint VERSION_iRoundMercenaryMonkeySkillDamageTotal = 681;
        public static readonly uint VERSION_iRoundGrenadeCount = 681;
        public static readonly uint VERSION_iRoundGrenadeCDMin = 681;
        public static readonly uint VERSION_iRoundGrenadeDamageMax = 681;
        public static readonly uint VERSION_iRoundGrenadeDamageTotal = 681;
        public static readonly uint VERSION_iRoundQBZ97AddDamCount = 681;
        public static readonly uint VERSION_iRoundQBZ97AddDamPerMax = 681;
        public static readonly uint VERSION_iRoundQBZ97CastTimeMax = 681;
        public static readonly uint VERSION_iRoundQBZ97CastTimeTotal = 681;
        public static readonly uint VERSION_iRoundQBZ97CDMin = 681;
        public static readonly uint VERSION_iRoundBarret95AddATKCount = 681;
        public static readonly uint VERSION_iRoundBarret95AddDamPerMax = 681;
        public static readonly uint VERSION_iRoundBarret95CastTimeMax = 681;
        public static readonly uint VERSION_iRoundBarret95CastTimeTotal = 681;
        public static readonly uint VERSION_iRoundBarret95CDMin = 681;
        public static readonly uint VERSION_iRoundRPK27AddATKCount = 681;
        public static readonly uint VERSION_iRoundRPK27AddDamPerMax = 681;
        public static readonly uint VERSION_iRoundRPK27CastTimeMax = 681;
        public static readonly uint VERSION_iRoundRPK27CastTimeTotal = 681;
        public static readonly uint VERSION_iRoundFalconBurstArrowCount = 681;
        /// <summary>
        /// The four numbered Falcon count names and the four numbered TimeMin names that follow all
        /// share 681 with the unnumbered VERSION_iRoundFalconBurstArrowCount.
        /// </summary>
        public static readonly uint VERSION_iRoundFalconBurstArrowCount1 = 681;
        public static readonly uint VERSION_iRoundFalconBurstArrowCount2 = 681;
        public static readonly uint VERSION_iRoundFalconBurstArrowCount3 = 681;
        public static readonly uint VERSION_iRoundFalconBurstArrowCount4 = 681;
        public static readonly uint VERSION_iRoundFalconBurstArrowTimeMin1 = 681;
        public static readonly uint VERSION_iRoundFalconBurstArrowTimeMin2 = 681;
        public static readonly uint VERSION_iRoundFalconBurstArrowTimeMin3 = 681;
        public static readonly uint VERSION_iRoundFalconBurstArrowTimeMin4 = 681;
        public static readonly uint VERSION_iRoundFalconBurstArrowRadiusMax = 681;
        public static readonly uint VERSION_iRoundFalconDamageMax = 681;
        public static readonly uint VERSION_iRoundFalconDamageMin = 681;
        public static readonly uint VERSION_iRoundFalconDamageTotal = 681;
        public static readonly uint VERSION_iRoundFalconDamageTargetMax = 681;
        /// <summary>
        /// Resets nothing and reads nothing. The body only declares a success code and returns it,
        /// so a caller checking the result of construct on this class always gets TDR_NO_ERROR.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Encodes into a caller-owned array. size is handed to the TdrWriteBuf together with the
        /// array, usedSize receives the writer's used count, and cutVer is forwarded unchanged to
        /// the TdrWriteBuf overload of pack. A caller reads both buffer and usedSize back only
        /// after seeing TDR_NO_ERROR.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            // The null test comes first so that the short-circuiting || never calls GetLength on a
            // null array. For a one-dimensional byte array, GetLength(0) is its Length. For
            // example, size 2048 against a 1024-byte array returns
            // TDR_ERR_INVALID_BUFFER_PARAMETER before any writer exists. Only the upper bound of
            // size is checked here, so size 0 or a negative size with a non-empty array gets past
            // this test.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            // The array is passed by ref to the writer's constructor, so the writer works against
            // the caller's own variable rather than a separate copy of the reference.
            tsf4g_tdr_csharp.TdrWriteBuf hostBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            // All encoding happens in the TdrWriteBuf overload. Its error code becomes this
            // method's result without translation.
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref hostBuf, cutVer);
            // Output parameters are assigned only on success. On any error code, this method
            // leaves usedSize with whatever value the caller passed in.
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet) {
                // Takes the array reference back from the writer, so the caller ends up holding
                // whatever array the writer reports as its start. The caller does not just assume
                // the reference it passed in.
                buffer = hostBuf.getBeginPtr();
                // Converts the writer's used count with an explicit int cast. For example, 300
                // bytes written into a 1024-byte array with size 1024 gives usedSize 300, leaving
                // 724 bytes of the array unused.
                usedSize = (int)hostBuf.getUsedSize();
            }
            // Returns the writer's code in both cases, whether or not buffer and usedSize were
            // updated above.
            return iRet;
        }
    }
}
