/*
 * Holds the server's forbidden resource IDs in five lists split by type and answers membership
 * checks against them. HandleGameForbidReq sends the request, and the reply reaches
 * HandleGameForbidRsp through the handler registered in Start. That handler clears all five lists
 * and refills them from the response, so each Check method returns false until a reply has been
 * handled. Awake sets Instance and creates the lists, and OnDestroy clears Instance and
 * unregisters the handler.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class FForbidManager : MonoBehaviour
{
    private const ushort MSG_GAMEFORBID_REQ = (ushort)MsgID.MSGID_GAME_FORBID_REQ;
    private const ushort MSG_GAMEFORBID_RSP = (ushort)MsgID.MSGID_GAME_FORBID_RES;

    private static FForbidManager mInstance;

    public static FForbidManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    //Weapon
    private List<int> mForbidWeaponList;
    //Level
    private List<int> mForbidLevelList;
    //Task
    private List<int> mForbidTaskList;
    //Shop
    private List<int> mForbidShopList;
    // lan base skill
    private List<int> mForbidLansqList;
	
	/// <summary>
	/// Linear scan of the type-1 list, e.g. with [3, 7] stored it returns true for 7 and false for
	/// 5.
	/// </summary>
	public bool CheckWeaponForbid( int nResID)
	{
		for (int iIndex = 0; iIndex < mForbidWeaponList.Count; ++iIndex)
		{
			if( nResID == mForbidWeaponList[iIndex])
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Same scan over the type-2 list.
	/// </summary>
	public bool CheckLevelForbid( int nLevelID)
	{
		for (int iIndex = 0; iIndex < mForbidLevelList.Count; ++iIndex)
		{
			if( nLevelID == mForbidLevelList[iIndex])
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Same scan over the type-3 list.
	/// </summary>
	public bool CheckTaskForbid( int nTaskID )
	{
		for (int iIndex = 0; iIndex < mForbidTaskList.Count; ++iIndex)
		{
			if( nTaskID == mForbidTaskList[iIndex])
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Same scan over the type-4 list, matched by commodity ID.
	/// </summary>
	public bool CheckShopForbid( int nCommodityID )
	{
		for (int iIndex = 0; iIndex < mForbidShopList.Count; ++iIndex)
		{
			if( nCommodityID == mForbidShopList[iIndex])
			{
				return true;
			}
		}
		return false;
	}
    
    /// <summary>
    /// Same scan over the type-5 list.
    /// </summary>
    public bool CheckLansqForbid(int nResID)
    {
        for (int iIndex = 0; iIndex < mForbidLansqList.Count; ++iIndex)
        {
            if (nResID == mForbidLansqList[iIndex])
            {
                return true;
            }
        }
        return false;
    }

    #region FunctionCalls
    // Request the game forbidden state
    public void HandleGameForbidReq()
    {
        CSGameForbidReq pkg = new CSGameForbidReq();
        // chType is always sent as 0 here.
        pkg.chType = 0;
        // The reply is not handled by this call but by HandleGameForbidRsp, through the handler
        // registered in Start.
        FNetMsgManager.Instance.SendMsgToServer(MSG_GAMEFORBID_REQ, pkg, null, false, false, false);
    }
    #endregion

    private void Awake()
    {
        mInstance = this;
        mForbidWeaponList = new List<int>();
        mForbidLevelList = new List<int>();
        mForbidTaskList = new List<int>();
        mForbidShopList = new List<int>();
        mForbidLansqList = new List<int>();
    }

    private void Start()
    {
        // A reply that arrives before this component's Start is not handled here.
        AttachNetEvent();
    }

    private void OnDestroy()
    {
        mInstance = null;
        DetachNetEvent();
    }

    #region EventHandlers
    private void AttachNetEvent()
    {
        FNetMsgManager.Instance.RegisterMsgHandler(MSG_GAMEFORBID_RSP, new HandlePackage(HandleGameForbidRsp));
    }

    private void DetachNetEvent()
    {
        // A fresh delegate still matches the one registered in Start, because delegate equality
        // compares target and method.
        FNetMsgManager.Instance.UnRegisterMsgHandler(MSG_GAMEFORBID_RSP, new HandlePackage(HandleGameForbidRsp));
    }

    private bool HandleGameForbidRsp(ushort msgID, ref CSMsgBody pkg)
    {
        // Messages with any other ID are left unhandled and return false.
        if (msgID != MSG_GAMEFORBID_RSP)
        {
            return false;
        }
        CSGameForbidRes stGameForbidRes = pkg.stGameForbidResRsp;

        // A missing body returns before the clear, so the previous lists stay intact.
        if (null == stGameForbidRes)
        {
            FFileLogger.LogError("[FForbidManager]:HandleGameForbidRsp CSGameForbidRes is null.");
            return false;
        }

        //Clean all the local buffer
        mForbidWeaponList.Clear();
        mForbidLansqList.Clear();
        mForbidLevelList.Clear();
        mForbidShopList.Clear();
        mForbidTaskList.Clear();
        // Walks iForbidNum items of astRes, sorting types 1 to 5 into the weapon, level, task,
        // shop and Lansq lists, e.g. an item of type 4 with ID 1200 makes CheckShopForbid(1200)
        // true.
        for (int iIndex = 0; iIndex < stGameForbidRes.iForbidNum; iIndex++)
        {
            ForbidResItem resItem = stGameForbidRes.astRes[iIndex];
            switch (resItem.iResType)
            {
                case 1:
                    mForbidWeaponList.Add(resItem.iResId);
                    break;
                case 5:
                    mForbidLansqList.Add(resItem.iResId);
                    break;
                case 2:
                    mForbidLevelList.Add(resItem.iResId);
                    break;
                case 4:
                    mForbidShopList.Add(resItem.iResId);
                    break;
                case 3:
                    mForbidTaskList.Add(resItem.iResId);
                    break;
                default:
                    // Items of an unknown type are logged and dropped, but still get the general
                    // log line below.
                    FFileLogger.Log("[FForbidManager]:HandleGameForbidRsp ForbidResItem index = " + iIndex + " iResType = " + resItem.iResType + " is ERROR.");
                    break;
            }
            FFileLogger.Log("[FForbidManager]:HandleGameForbidRsp ForbidResItem index = " + iIndex + " type = " + resItem.iResType + " id=" + resItem.iResId);
        }
        return true;
    }
    #endregion
}
