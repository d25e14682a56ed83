/*
 * Builds the lansquenet PK HUD panel and fills team slots as units join. Awake registers the panel
 * with the HUD, hides every slot and attaches the events in listenKeyList. It then chooses between
 * KOF labels and score labels and, outside select-PK mode, hands those labels to the PVP main
 * panel. OnFireEvent handles join events by putting each new unit into the next free slot of its
 * team. InitPawnInfo records that unit's character ID in usedLansInfoMapping, and a later join
 * with the same ID refreshes the same slot.
 */
using System;
using System.Collections.Generic;
using protocol;
using UnityEngine;

public class FInGameLansquenetPKPanel : MonoBehaviour,IEventListener {
	
	public UILabel KOFResetTime;
	public GameObject KOFPart;
	public FUISelectLansPanel selectLansPanel;
	public FUIPVPLansSkill skillPart;
	public UILabel resetTime;
	public UILabel OurScore;
	public UILabel EnemyScore;
	public UILabel WinScore;
	public UIGrid friendPartGrid;
	public UIGrid enemyPartGrid;
	public Transform ipadFriendLans3Place;
	public Transform ipadEnemyLans3Place;
	public FUIPVPLansquentInfo[] friendList;
	public FUIPVPLansquentInfo[] emenyList;
	/// <summary>
	/// Character IDs in join order; Count is also the index of the next free slot in the matching
	/// array.
	/// </summary>
	private List<int> activeFriendList= new List<int>();
	private List<int> activeEnemyList = new List<int>();
	/// <summary>
	/// Maps a character ID to the slot it occupies, so a repeat join refreshes that slot.
	/// </summary>
	private Dictionary<ushort, FUIPVPLansquentInfo> usedLansInfoMapping = new Dictionary<ushort, FUIPVPLansquentInfo>();
    /// <summary>
    /// AttachEvent and DetachEvent both loop over this array, so the keys registered and removed
    /// stay the same.
    /// </summary>
    private uint[] listenKeyList = new uint[] { GameLogicEventDefs.PLAYER_SHOW_UI,
                                         FEventDefine.PVPLansquentNewJoin, 
                                         FEventDefine.PVPLansquenetPKSelect,
                                         FEventDefine.PVPLansquenetPKRetain};

    void Awake()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD._lansPKPanel = this;
        }
        foreach (var friend in friendList)
        {
            friend.gameObject.SetActive(false);
        }
        foreach (var em in emenyList)
        {
            em.gameObject.SetActive(false);
        }
        AttachEvent();
       
        if (selectLansPanel != null)
        {
            selectLansPanel.gameObject.SetActive(false);
        }
        if (skillPart != null)
        {
            skillPart.gameObject.SetActive(true);
        }
        // Outside select-PK mode the panel shows either the KOF timer or the score and timer
        // labels, and passes them to the main panel so it updates them.
        if (!FPVPManger.Instance.IsSelectLansPK())
        {
            if (FPVPManger.Instance.IsLansquenetKOF())
            {
				OurScore.gameObject.SetActive(false);
				EnemyScore.gameObject.SetActive(false);
				WinScore.gameObject.SetActive(false);
				resetTime.gameObject.SetActive(false);
            }
            else
            {
				KOFResetTime.gameObject.SetActive(false);
            }
            // pvpMainPanel must already exist when Awake runs; otherwise the labels are not handed
            // over and only a log is written.
            FPVPMainPanel mainPanel = FPlayerController.Instance.myHUD.pvpMainPanel;
            if (mainPanel != null)
            {
                mainPanel.normalPVPScorePart.SetActive(false);
                if (FPVPManger.Instance.IsLansquenetKOF())
                {
                    mainPanel.timeText = KOFResetTime;
                }
                else
                {
                    mainPanel.timeText = resetTime;
                }
                mainPanel.WinScore = WinScore;
                mainPanel.OurScore = OurScore;
                mainPanel.EnemyScore = EnemyScore;
            }
            else
            {
                FDebug.LogForDebug("pvpMainPanel is null! make sure, pvpMainPanel must create before FInGameLansquenentPKPanel!!");
            }
        }
        else
        {
			// In select-PK mode the KOF section is hidden and the main panel keeps its own labels.
			if(KOFPart != null)
				KOFPart.SetActive(false);
        }
    }

    void Start()
    {
        if (Utility.IsIpadScreen())
        {
            // A count of 0 takes the under-three branch, so the start layout is only two per line.
            InitIpadDisplay(friendPartGrid, friendList, 0, ipadFriendLans3Place, true);
            InitIpadDisplay(enemyPartGrid, emenyList, 0, ipadEnemyLans3Place, false);
        }
    }

    /// <summary>
    /// Below three active units the grid just lays out two per line. Otherwise one slot (Second for
    /// friends, Fourth for enemies) is moved under team3Place at its origin before the grid
    /// repositions.
    /// </summary>
    private void InitIpadDisplay(UIGrid grid, FUIPVPLansquentInfo[] list,int activeLansCount, Transform team3Place, bool isFriend)
    {
        if (activeLansCount < 3)
        {
            grid.maxPerLine = 2;
            grid.Reposition();
        }
        else
        {
            if (isFriend)
            {
                list[(int)LansInd.Second].transform.parent = team3Place;
                list[(int)LansInd.Second].transform.localPosition = Vector3.zero;
            }
            else
            {
                list[(int)LansInd.Fourth].transform.parent = team3Place;
                list[(int)LansInd.Fourth].transform.localPosition = Vector3.zero;
            }
            grid.maxPerLine = 2;
            grid.Reposition();
        }
    }

    private void OnDestroy()
    {
        DetachEvent();
        if (FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD._lansPKPanel = null;
        }
    }

    /// <summary>
    /// Returns false for every key. The active check runs before the switch, so every key,
    /// PLAYER_SHOW_UI included, is dropped while the object is inactive.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (!gameObject.activeSelf)
        {
            FDebug.LogWarning("Don't solve msg when gameObject disbled!");
            return false;
        }
        switch (key)
        {
            case FEventDefine.PVPLansquentNewJoin:
                FRefinablePawn newJoinLans = param1 as FRefinablePawn;
                CSMatchPlayerData createInfo = param2 as CSMatchPlayerData;
                // The ID comes from createInfo when present, else from the pawn; 0 stays if
                // neither is given.
                ushort charId = 0;
                if (createInfo != null)
                {
                    charId = createInfo.wCharacterId;
                }
                else if (newJoinLans != null)
                {
                    charId = newJoinLans.GetID();
                }
                // A pawn whose ID already has a slot refreshes that slot with the live pawn
                // instead of taking a new one.
                if (newJoinLans != null && usedLansInfoMapping.ContainsKey(charId))
                {
                    usedLansInfoMapping[charId].InitLanquenetInfo(newJoinLans,newJoinLans.GetResId(),true);
                }
                else if (newJoinLans != null)
                {
                    // A new pawn takes a slot only when serverNotifyData exists, since its
                    // resource ID comes from there.
                    if (newJoinLans.serverNotifyData != null)
                    {
						if(FHUD.IsLocalPlayerFriend(newJoinLans.teamNum))
						{
                            InitPawnInfo(newJoinLans,friendList, activeFriendList,newJoinLans.serverNotifyData.GetResId(), newJoinLans.GetID());
                        }
                        else
                        {
                            InitPawnInfo(newJoinLans, emenyList, activeEnemyList, newJoinLans.serverNotifyData.GetResId(), newJoinLans.GetID());
                        }
                    }
                    else {
                        FDebug.LogForDebug("pawn=" + newJoinLans + ",pawnid=" + newJoinLans.GetID() + " 's serverNotifyData is nul!");
                    }
                }
                else if (createInfo != null)
                {
                    int resId = 0;
                    // A positive chIsLansquenet takes the resource ID from the carried lansquenet,
                    // otherwise from the role info.
                    if (createInfo.chIsLansquenet > 0)
                    {
                        resId = createInfo.stCarriedLansquenets.iResId;
                    }
                    else
                    {
                        resId = createInfo.stRoleInfo.iResId;
                    }
                    if (FHUD.IsLocalPlayerFriend(createInfo.iTeamNum))
                    {
                        InitPawnInfo(null,friendList, activeFriendList, resId,createInfo.wCharacterId);
                        // The iPad layout is redone only from the fifth unit on, e.g. at count 5
                        // the count is at least 3, so a slot is moved.
                        if (activeFriendList.Count >= 5 && Utility.IsIpadScreen())
                        {
                            InitIpadDisplay(friendPartGrid, friendList, activeFriendList.Count, ipadFriendLans3Place, true);
                        }
                    }
                    else
                    {
                        InitPawnInfo(null ,emenyList, activeEnemyList, resId,createInfo.wCharacterId);
                        if (activeEnemyList.Count >= 5 && Utility.IsIpadScreen())
                        {
                            InitIpadDisplay(enemyPartGrid, emenyList, activeEnemyList.Count, ipadEnemyLans3Place, false);
                        }
                    }
                }
                else
                {
                    FDebug.LogForDebug("param1=" + param1 + ", is not FRefinablePawn!,param2=" + param2);
                }
                break;
            case FEventDefine.PVPLansquenetPKSelect:
                PopupSelectLansquenetPanel();
                break;
            case FEventDefine.PVPLansquenetPKRetain:
                HideSelectLansquenetPanel();
                break;
            case GameLogicEventDefs.PLAYER_SHOW_UI:
                PlayerShowUIEvent show = param1 as PlayerShowUIEvent;
                if (show != null)
                {
                    gameObject.SetActive(show.showUI);
                }
                break;
        }
        return false;
    }

    private void PopupSelectLansquenetPanel()
    {
        if (selectLansPanel != null)
        {
            selectLansPanel.gameObject.SetActive(true);
            selectLansPanel.RefreshChosenEffect();
        }
    }
    private void HideSelectLansquenetPanel()
    {
        if (selectLansPanel != null)
        {
            selectLansPanel.gameObject.SetActive(false);
        }
    }
    private void InitPawnInfo(FPawn pawn,FUIPVPLansquentInfo[] infoList, List<int> activeList, int resId, ushort charId)
    {
        // Full team: Count equal to Length means every slot is taken, so the unit is logged and
        // skipped.
        if (activeList.Count >= infoList.Length)
        {
            FDebug.LogForDebug("InitPawnInfo failed, activeList.Count=" + activeList.Count+",infoList.Length="+infoList.Length+", pawn="+pawn);
            return;
        }
        infoList[activeList.Count].gameObject.SetActive(true);
        infoList[activeList.Count].InitLanquenetInfo(pawn,resId,false);
        // Dictionary.Add throws on a key already present, so charId must not already have a slot.
        usedLansInfoMapping.Add(charId, infoList[activeList.Count]);
        activeList.Add(charId);
    }


    public void AttachEvent()
    {
        for (var i = 0; i < listenKeyList.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, listenKeyList[i]);
        }
    }

    public void DetachEvent()
    {
        for (var i = 0; i < listenKeyList.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, listenKeyList[i]);
        }
    }

    /// <summary>
    /// Every key gets priority 0.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
}
