/*
 * Feeds role updates through Game.Receive and reads the results from the StorageModule singleton.
 * One update adds weapon 21 and five of item 3001; a second raises the weapon's level and sends
 * the item's count as 0. A second test checks that FWeaponProp.DeepCopy keeps the resource ID but
 * gives the copy its own WeaponDetail.
 */
using System;
using System.Collections.Generic;
using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Core
{
    // The role's storage as the server's role updates keep it, once the role's data is in: the
    // login's, or with no server the offline data that the front end's UI loader makes.
    public class StorageTests
    {
        /// <summary>
        /// One weapon (resource 2001) and one prop item; the counts of 1 limit the receiver to
        /// index 0 of each array.
        /// </summary>
        static CSMsgBody RoleUpdate(int weaponId, short level, ushort itemResId, ushort itemCount)
        {
            CSMsgBody body = new CSMsgBody();
            body.stUpdateRoleData = new CSUpdateRoleData();
            body.stUpdateRoleData.iWeaponCount = 1;
            body.stUpdateRoleData.astWeapons[0] = new WeaponDetail();
            body.stUpdateRoleData.astWeapons[0].iId = weaponId;
            body.stUpdateRoleData.astWeapons[0].iResId = 2001;
            body.stUpdateRoleData.astWeapons[0].nLevel = level;
            body.stUpdateRoleData.iPropNum = 1;
            body.stUpdateRoleData.astPropItems[0] = new PropItem();
            body.stUpdateRoleData.astPropItems[0].wResID = itemResId;
            body.stUpdateRoleData.astPropItems[0].wNum = itemCount;
            return body;
        }

        [Fact]
        public void AWeaponFirstSentIsNewAndAnnouncedOnceAndAnItemCountOfNoneRemovesTheItem()
        {
            Game.Boot();
            GameObject frontEnd = new GameObject("UI Root");
            frontEnd.AddComponent<FFrontEndUILoader>();
            StorageModule storage = StorageModule.Instance;
            // The role's login data, here with nothing in it: what comes after it is new.
            storage.RefreshRoleEnterData(new CSRoleEnterData());
            List<int> announced = new List<int>();
            // Logs each weapon ID that onWeaponAdded reports; the second update of weapon 21 must
            // add nothing.
            Action<FWeaponProp> onAdded = delegate(FWeaponProp weapon) { announced.Add(weapon.gID); };
            storage.onWeaponAdded += onAdded;
            try
            {
                Game.Receive(tag_sc_Code.SC_UPDATEROLEDATA, RoleUpdate(21, 1, 3001, 5));
                Assert.True(storage.IsNewWeapon(21));
                Assert.Equal(5, storage.GetItemCount(3001));

                // The same weapon ID with level 2 updates the stored detail; a count of 0 removes
                // item 3001, so GetBaseItem returns null.
                Game.Receive(tag_sc_Code.SC_UPDATEROLEDATA, RoleUpdate(21, 2, 3001, 0));
                Assert.Equal(new[] { 21 }, announced);
                Assert.Equal(2, storage.GetWeaponInfo(21).weaponDetail.nLevel);
                Assert.Equal(0, storage.GetItemCount(3001));
                Assert.Null(storage.GetBaseItem(3001));
            }
            finally
            {
                // Unsubscribed in finally so the handler does not stay on the shared singleton
                // after the test.
                storage.onWeaponAdded -= onAdded;
                UnityEngine.Object.Destroy(frontEnd);
                // Unity destroys objects at the end of a frame, so a frame is run to finish the
                // destruction.
                PlayerLoop.RunFrame();
            }
        }

        [Fact]
        public void AWeaponsDeepCopyKeepsItsResIdAndHasItsOwnDetail()
        {
            WeaponDetail detail = new WeaponDetail();
            detail.iId = 21;
            detail.iResId = 2001;
            FWeaponProp weapon = new FWeaponProp();
            weapon.SetWeaponInfo(detail);
            FWeaponProp copy = (FWeaponProp)weapon.DeepCopy();
            // Raising the copy's level leaves the original's at 0, so the copy's detail is not
            // shared.
            copy.weaponDetail.nLevel = 5;
            Assert.Equal(2001, copy.resID);
            Assert.Equal(2001, copy.weaponDetail.iResId);
            Assert.Equal(0, weapon.weaponDetail.nLevel);
        }
    }
}
