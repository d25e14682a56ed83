/*
 * Shows the details of one team level: name, energy cost, description, recommended against current
 * combat and weapon power, a difficulty marker and a map preview. SetData reads the sub-level from
 * the section manager and fills each assigned label. The map prefab is found by scanning the team
 * level config for this level id in the slot that matches its difficulty. Loaded maps are cached
 * per level id under mapRoot, and only the current one is kept active.
 */
using System.Collections.Generic ;
using UnityEngine;
using tdrStruct;

public class FPVETeamLevelInfo : MonoBehaviour {
    public UILabel		levelName;
    public UILabel		eneryCost;
    public UILabel		levelDesc;

    public GameObject   mapRoot;
    public GameObject[] levelDifficults;    //0->简单，1->困难，2->噩梦，3->地狱
	public UILabel      recomFightPower;//推荐战力
	public UILabel      curFightPower;	//当前战力

    private GameObject curLevelMap;
    /// <summary>
    /// Map instances already loaded, keyed by level id. An entry is added only after a successful
    /// load, so a level that failed to load is tried again on the next call.
    /// </summary>
    private Dictionary<int , GameObject> dicLevelMap = new Dictionary<int , GameObject>() ;

    void Awake () {
        
	}

    void OnDestroy()
    {
        dicLevelMap.Clear();
    }

    public void SetData(int levelId)
    {
        FSubLevel pStLevelDesc = FSectionMgr.Instance.GetSublevel(levelId);
        if (pStLevelDesc == null)
        {
            FFileLogger.LogError("ResSubLevelDesc is null in UpdateMapInfo FPVETeamEntrancepanel MapID is " + levelId);
            return;
        }

        if (levelName != null)
        {
            levelName.text = pStLevelDesc.name;
        }
        if (levelDesc != null)
        {
            levelDesc.text = pStLevelDesc.desc;
        }

        if (eneryCost)
        {
            eneryCost.text = pStLevelDesc.power.ToString();
        }

		if (recomFightPower)
		{
			// NGUI colour tags wrap the fire part, and [-] closes the colour opened just before
			// it.
			recomFightPower.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1107) ,
                pStLevelDesc.recommCombat.ToString()) + " + [ffd200]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1106) ,
                pStLevelDesc.recommFire.ToString()) + "[-]";


		}

		if (curFightPower != null)
		{
			int roleId = FRoleManager.Instance.GetActiveRoleGID() ;
			FTempRoleData roleInfo = FRoleManager.Instance.FindSingleRoleData(roleId) ;
            protocol.PlayListDetail ItemInfo = StorageModule.Instance.GetPlayerWeaponTakenInfo(roleId);

			// The role part replaces the label text and the weapon part appends with +=, so the
			// weapon value follows the role value on the same label. Each value gets one colour
			// tag when it meets the recommendation and another when it falls below.
			if (roleInfo != null)
			{
				if (roleInfo.attrCalculator.BattlePower >= pStLevelDesc.recommCombat)
				{
					curFightPower.text = "[64f724]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1107), roleInfo.attrCalculator.BattlePower.ToString()) + "[-] +";
				}
				else
				{
					curFightPower.text = "[ef441c]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1107), roleInfo.attrCalculator.BattlePower.ToString()) + "[-] +";
				}
			}

            if (ItemInfo != null)
            {
                FWeaponProp pWeaponProp = StorageModule.Instance.GetWeaponInfo(ItemInfo.iMainHandID);

                if (pWeaponProp != null)
                {
                    int fireValue = FWeaponUtil.Instance.GetWeaponBattlePower(pWeaponProp.weaponDetail);

                    if (fireValue >= pStLevelDesc.recommFire)
                    {
                        curFightPower.text += " [64f724]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1106), fireValue.ToString()) + "[-]";
                    }
                    else
                    {
                        curFightPower.text += " [ef441c]" + string.Format(FTableMgr.Instance.GetPopMsgStr(1106), fireValue.ToString()) + "[-]";
                    }
                }
            }
			
		}

        if (levelDifficults != null)
        {
            // All markers are hidden, then the one for the level's difficulty is shown. A
            // difficulty outside the four cases leaves them all hidden, and the array needs at
            // least four entries for the cases to index.
            for (int i = 0; i < levelDifficults.Length; i++)
            {
                levelDifficults[i].SetActive(false);
            }
            switch (pStLevelDesc.levelDiffulty)
            {
                case ELevelDIF.LEVEL_DIF_EASY:
                    levelDifficults[0].SetActive(true);
                    break;
                case ELevelDIF.LEVEL_DIF_COMM:
                    levelDifficults[1].SetActive(true);
                    break;
                case ELevelDIF.LEVEL_DIF_NIGHTMARE:
                    levelDifficults[2].SetActive(true);
                    break;
                case ELevelDIF.LEVEL_DIF_HELL:
                    levelDifficults[3].SetActive(true);
                    break;
            }
        }

        // The previous map is deactivated before the new one is looked up, so switching levels
        // leaves only the new map active.
        if (curLevelMap != null)
        {
            curLevelMap.SetActive(false);
        }

        curLevelMap = null;
        if (dicLevelMap.ContainsKey(levelId))
        {
            curLevelMap = dicLevelMap[levelId];
        }
        else
        {
            ResPVETeamLevelCfg pStLevelCfg = null;
            string strMapPrefab = null;
            // The difficulty value minus one selects the slot in astDifficults, so a value of 2
            // reads slot 1. The scan does not stop at a match, so when several records match, the
            // prefab of the last one is used.
            int iHardIndex = (int)pStLevelDesc.levelDiffulty - 1;
            RecordTable<ResPVETeamLevelCfg> pTab = FTableMgr.Instance.pveTeamLevelCfg;
            for (int i = 0; i < pTab.Count; i++)
            {
                pStLevelCfg = pTab.GetRecord(i);
                if (pStLevelCfg != null)
                {
                    if (iHardIndex < pStLevelCfg.iDifficultCnt && 
                        pStLevelCfg.astDifficults[iHardIndex].iLevelId == levelId)
                    {
                        strMapPrefab = FTableMgr.BytesToString(ref pStLevelCfg.astDifficults[iHardIndex].szMapPrefab);
                    }
                }
            }

            if (strMapPrefab != null)
            {
                GameObject goMap = LoadMap(strMapPrefab , "PVETeamMap" + levelId);
                if (goMap != null)
                {
                    dicLevelMap.Add(levelId , goMap);
                    curLevelMap = goMap;
                }
            }
        }

        if (curLevelMap != null)
        {
            // The level id is passed to the map component on every call, including for cached
            // maps.
            FPVETeamLevelMap pMap = curLevelMap.GetComponent<FPVETeamLevelMap>();
            if (pMap != null)
                pMap.LevelId = levelId;

            curLevelMap.SetActive(true);
        }
    }

    /// <summary>
    /// Unloads unused assets, loads the prefab and reads req.asset right after Load returns; a
    /// missing asset is logged and null is returned. The copy is parented under mapRoot with unit
    /// scale and zero position, and it keeps the prefab's own rotation.
    /// </summary>
    GameObject LoadMap(string path , string name)
    {
        FGameRoot.UnloadUnusedAssets();
        FLoadReq req = FResourceMgr.CreateLoadReq(path);
        FResourceMgr.Instance.Load(req, false);
        if (req == null || req.asset == null)
        {
            FFileLogger.Log("[FPVETeamLevelInfo]::LoadMap invalid prefab Path:" + path);
            return null;
        }
        GameObject prefab = req.asset as GameObject;
        GameObject go = Instantiate(prefab);
        go.name = name;

        go.transform.parent = mapRoot.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = prefab.transform.localEulerAngles;
        return go;
    }
}
