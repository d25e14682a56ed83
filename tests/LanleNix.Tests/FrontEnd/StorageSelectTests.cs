/*
 * FillStorage feeds a role's weapons and a play list through Game.Receive. OpenSelection then sets
 * the selection panel's mode for the main role and swaps the state manager's top screen to the
 * selection state. The tests check which weapons each mode lists and in what order. They also
 * check how the screen history brings back the storage screen's parameter and saved view.
 */
using protocol;
using tdrStruct;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.FrontEnd
{
    // The storage selection screen, opened as the storage screen's buttons open it: the mode it is
    // set to chooses which of the role's weapons it lists, and leaving it goes back to the screen
    // it came from.
    public class StorageSelectTests
    {
        /// <summary>
        /// Weapon resource ids; the type table swapped in by the first test gives each its tab.
        /// </summary>
        const int Rifle = 2001;
        const int Sniper = 2002;

        // The role's weapons as the server sends them (id, type, quality, locked, lease end) and the
        // play list putting weapon 14 in the main role's hand.
        static void FillStorage()
        {
            // The role's login data, here with nothing in it: other tests leave their weapons behind.
            StorageModule.Instance.RefreshRoleEnterData(new CSRoleEnterData());
            // Per weapon: 11 free rifle quality 3, 12 free sniper 6, 13 locked rifle 9, 14 sniper
            // 2 held in hand, 15 rifle 4 with a lease end, 16 of a type no table row gives.
            int[][] weapons =
            {
                new[] { 11, Rifle, 3, 0, 0 }, new[] { 12, Sniper, 6, 0, 0 }, new[] { 13, Rifle, 9, 1, 0 },
                new[] { 14, Sniper, 2, 0, 0 }, new[] { 15, Rifle, 4, 0, 1900000000 }, new[] { 16, 9999, 1, 0, 0 }
            };
            CSMsgBody update = new CSMsgBody();
            update.stUpdateRoleData = new CSUpdateRoleData();
            update.stUpdateRoleData.iWeaponCount = weapons.Length;
            for (int i = 0; i < weapons.Length; i++)
            {
                WeaponDetail weapon = new WeaponDetail();
                weapon.iId = weapons[i][0];
                weapon.iResId = weapons[i][1];
                weapon.bQuality = (byte)weapons[i][2];
                weapon.nLevel = 1;
                weapon.chIsLock = (sbyte)weapons[i][3];
                weapon.dwExpireTime = (uint)weapons[i][4];
                update.stUpdateRoleData.astWeapons[i] = weapon;
            }
            Game.Receive(tag_sc_Code.SC_UPDATEROLEDATA, update);

            CSMsgBody playList = new CSMsgBody();
            playList.stAddPlayListRsp = new CSAddPlayListRsp();
            playList.stAddPlayListRsp.iPlayListCount = 1;
            playList.stAddPlayListRsp.astPlayList[0] = new PlayListDetail();
            // The main role's id, so weapon 14 is held by the role the selection is opened for.
            playList.stAddPlayListRsp.astPlayList[0].iRoleID = StorageModule.Instance.GetMainRoleGID();
            playList.stAddPlayListRsp.astPlayList[0].iMainHandID = 14;
            Game.Receive(tag_sc_Code.SC_ADD_PLAYLIST, playList);
        }

        static void OpenSelection(StorageSelectMode mode)
        {
            // The mode and role are set on the panel before the state change, so the selection
            // screen opens already in that mode.
            FFrontEndHUD.Instance.uiStorageSelectPane.SetSelectModeConfig(mode, StorageModule.Instance.GetMainRoleGID());
            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageSelectState));
        }

        [Fact]
        public void BatchSaleListsTheFreeWeaponsLowestFirstAndReplacingAlsoTheLockedAndLeasedHighestFirst()
        {
            FTableMgr tables = Game.Boot().tableMgr;
            RecordTable<ResWeaponType> shipped = tables.weaponTypeTable;
            // Fields at offset 0 (id) and 264: 1 puts rifles in the Weapon_ChongFeng tab and 2
            // puts snipers in Weapon_JuJi, as the asserts below show.
            tables.weaponTypeTable = Game.Table<ResWeaponType>(new object[] { 0, Rifle, 264, 1 }, new object[] { 0, Sniper, 264, 2 });
            GameObject scene = FrontEndScene.Open();
            try
            {
                FillStorage();
                FUIStorageSelectPanel panel = FFrontEndHUD.Instance.uiStorageSelectPane;

                OpenSelection(StorageSelectMode.Weapon_BatchSale);
                // Batch sale leaves out locked 13, leased 15, held 14 and 16 with no type row, and
                // lists by rising quality: 11 (3), then 12 (6).
                Assert.Equal(new[] { 11, 12 }, panel.GetWeaponListByType(FUIStorageSelectPanel.WeaponTabType.Weapon_All));
                Assert.Equal(new[] { 11 }, panel.GetWeaponListByType(FUIStorageSelectPanel.WeaponTabType.Weapon_ChongFeng));
                Assert.Equal(new[] { 12 }, panel.GetWeaponListByType(FUIStorageSelectPanel.WeaponTabType.Weapon_JuJi));
                Assert.Equal("(2/300)", panel.NumLabel.text);

                OpenSelection(StorageSelectMode.Weapon_Replace);
                // Replacing also takes the locked and leased weapons, by falling quality: 13 (9),
                // 12 (6), 15 (4), 11 (3); 14 and 16 stay out.
                Assert.Equal(new[] { 13, 12, 15, 11 }, panel.GetWeaponListByType(FUIStorageSelectPanel.WeaponTabType.Weapon_All));
            }
            finally
            {
                tables.weaponTypeTable = shipped;
                FrontEndScene.Close(scene);
            }
        }

        [Fact]
        public void LeavingTheSelectionGoesBackToTheStorageScreenWithTheParameterItWasOpenedWith()
        {
            GameObject scene = FrontEndScene.Open();
            try
            {
                FFEStateManager states = FFEStateManager.Instance;
                FUIStorageSelectPanel panel = FFrontEndHUD.Instance.uiStorageSelectPane;
                StorageStatePare weapons = new StorageStatePare();
                // The storage screen is entered with a parameter object, which is checked by
                // reference once the screen comes back.
                states.ReplaceState(typeof(FFEStorageState), weapons);
                OpenSelection(StorageSelectMode.Weapon_BatchSale);
                Assert.True(panel.gameObject.activeSelf);
                Assert.Equal(typeof(FFEStorageState), states.GetPrevState());

                // The first return is expected to leave the selection screen current; only the
                // second return below goes back.
                panel.OnReturn();
                PlayerLoop.RunFrames(30);
                Assert.Equal(typeof(FFEStorageSelectState), states.GetCurrentStateType());

                panel.OnReturn();
                PlayerLoop.RunFrames(30);
                Assert.Equal(typeof(FFEStorageState), states.GetCurrentStateType());
                // This is the same parameter object the storage screen was first entered with, and
                // the selection screen is gone from the history.
                Assert.Same(weapons, states.GetCurrentState().paramEnter);
                Assert.False(panel.gameObject.activeSelf);
                Assert.False(states.CheckIsExist(typeof(FFEStorageSelectState)));
            }
            finally
            {
                FrontEndScene.Close(scene);
            }
        }

        [Fact]
        public void ATopScreenReplacedInPlaceLeavesTheScreenBelowTheViewItSaved()
        {
            GameObject scene = FrontEndScene.Open();
            try
            {
                FFEStateManager states = FFEStateManager.Instance;
                // Left for the selection, the storage screen saves its view in its history entry.
                states.ReplaceState(typeof(FFEStorageState), new StorageStatePare());
                OpenSelection(StorageSelectMode.Weapon_BatchSale);
                // The top screen swapped for another in its place, as the store's tabs swap it.
                states.RemoveTopRecordState();
                OpenSelection(StorageSelectMode.Weapon_Replace);

                // Exiting with a fresh parameter still finds the storage screen's saved
                // FStateData.
                states.ExitState(null, new StorageStatePare());
                Assert.Equal(typeof(FFEStorageState), states.GetCurrentStateType());
                Assert.IsType<FFEStorageState.FStateData>(states.LoadCurStateData());
            }
            finally
            {
                FrontEndScene.Close(scene);
            }
        }
    }
}
