/*
 * Static NGUI helpers for item and role icons, tips popups, position tweens, sounds and grids of
 * cloned objects. They draw on FTableMgr tables, StorageModule, FResourceMgr and FDefaultValues.
 * Both SetItemIcon overloads also switch a limited-time marker on or off through SetXianShiFlag,
 * using the item rev table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using tdrStruct;

public class FUICommon : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    //设置物品道具图标
    public static void SetItemIcon(int resid, UISprite sprite, int revId = 0, GameObject xianShiGo = null)
    {
        // Fallback sprite name kept when resid has no local item description.
        string iconName = "item_iconnull";
        ResItemInfo res = StorageModule.Instance.GetLocalItemDescByResID(resid);
        if (res != null)
        {
            iconName = FTableMgr.BytesToString(ref res.szAtlasSpriteName); // 图片地址
        }

        // The sprite keeps its old name when the name is empty, yet the limited-time marker is
        // still updated even with a null sprite.
        if (!String.IsNullOrEmpty(iconName) && sprite != null)
        {
            sprite.spriteName = iconName;
        }

        // 限时
        SetXianShiFlag(revId, xianShiGo);
    }
	//设置物品道具图标
	public static void SetItemIcon(int resid,UITexture texture,int revId = 0,GameObject xianShiGo = null)
	{
        if (null == texture)
        {
            return;
        }
		// The texture is hidden while it is being set; when the item is missing, an empty Texture
		// replaces the old image before it is shown again.
		texture.enabled = false;
		ResItemInfo res = FTableMgr.Instance.itemDescTable.FindRecord(resid);
		if(res == null)
		{
			texture.mainTexture = new Texture();
			texture.enabled = true;
			return;
		}		
		// With an empty small-icon path the texture keeps its previous image.
		if(!String.IsNullOrEmpty(res.szSmallIconPath) )
		{
			FResourceMgr.Instance.LoadTexture(texture,res.szSmallIconPath);
		}

        // 限时
        SetXianShiFlag(revId, xianShiGo);

        texture.enabled = true;
	}
        private static void SetXianShiFlag(int revId, GameObject xianShiGo)
        {
            if (null == xianShiGo)
            {
                return;
            }
            // A missing rev record hides the marker, the same as a lease time of 0.
            tdrStruct.ResItemRevInfo revRes = FTableMgr.Instance.itemIDRevTable.FindRecord(revId);
            if (null == revRes)
            {
                xianShiGo.SetActive(false);
            }
            else
            {
                xianShiGo.SetActive(0 == revRes.iLeaseTime ? false : true);    //0表明永久，1表明限时
            }
        }
	//直接设置物品道具图标
	public static void SetItemIconByPath(UITexture texture,string iconPath)
	{
        if (null == texture)
        {
            return;
        }
		texture.enabled = false;
		if(!String.IsNullOrEmpty(iconPath) && texture != null)
		{
			FResourceMgr.Instance.LoadTexture(texture,iconPath);
		}
		texture.enabled = true;
	}
	
	//设置物品道具图标
	public static void SetItemIconByName(UITexture texture,string iconName)
	{
		if(texture && !String.IsNullOrEmpty(iconName))
		{
			texture.mainTexture = null;
			// mainTexture is cleared first so the old icon is not shown while the new one loads;
			// nothing changes when texture or iconName is missing.
			string str = FDefaultValues.Instance.GetString("DefaultIconPath") + iconName;
			FResourceMgr.Instance.LoadTexture(texture,str);
		}
	}
	
	//设置主角图标(pic_role_icon1)
	public static void SetMainRoleIcon(int resid,UITexture tex)
	{
		ResLansquenetBase res = FTableMgr.Instance.lansquenetBaseTable.FindRecord(resid);
		// The unknown-teammate icon path is used when resid has no lansquenet record.
		string str = FDefaultValues.Instance.GetString("TeammateIconUnknown");
		if(res != null)
		{
			str = FTableMgr.BytesToString(ref res.szBodyPath);
		}
		FResourceMgr.Instance.LoadTexture(tex,str);
	}
	
	//设置载具图标
	public static void SetVehicleIcon(int resid,UITexture tex)
	{
		if(tex == null)
			return ;
		
		tex.mainTexture = null;		
		string path = FDefaultValues.Instance.GetString("VehiclesIconUnknown");
		FLoadReq loadReq = FResourceMgr.CreateLoadReq(path, ELoadResType.Default);
		FResourceMgr.Instance.Load(loadReq, false);
		// tex stays cleared when the load yields no asset or one that is not a Texture.
		if (loadReq != null && loadReq.asset != null)
		{
			tex.mainTexture = loadReq.asset as Texture;
		}
	}
	
	//获得child1
	public static GameObject GetChild(GameObject object1,string childstr)
	{
		// childstr may be a path relative to object1, and object1 itself must not be null.
		Transform trans = object1.transform.FindChild(childstr);
		if(trans == null)
		{
			return null;
		}
		return trans.gameObject;
	}
	
	//显示提示
	public static void ShowTips(int index)
	{
		string msgstr = FTableMgr.Instance.GetPopMsgStr(index);
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, msgstr, 2f);
	}
	
	public static TweenPosition MoveToWorldtype(Transform trans,Vector3 srcpos,Vector3 targetpos, float t)
	{
		// An existing TweenPosition is reused rather than adding another; worldSpace is set before
		// Begin so srcpos and targetpos are both world positions.
		TweenPosition tweenPosition = trans.gameObject.GetComponent<TweenPosition>();
		if (tweenPosition == null)
		{
			tweenPosition = trans.gameObject.AddComponent<TweenPosition>();
		}
		tweenPosition.worldSpace = true;
		trans.position = srcpos;
		TweenPosition.Begin(trans.gameObject, t, targetpos);
		return tweenPosition;
	}
	
	public static Vector3 GetwordPosToObjectLocal(Transform src, Vector3 pos)
	{
		// Applies src's full inverse transform, so rotation and scale are undone along with
		// position.
		return src.worldToLocalMatrix.MultiplyPoint(pos);
	}
	
	//播放声音
	public static void PlaySoundByPath(string path)
	{
		AudioClip audio = null;
		FLoadReq loadReq = FResourceMgr.CreateLoadReq(path, ELoadResType.Default);
		FResourceMgr.Instance.Load(loadReq, false);
		if (loadReq != null && loadReq.asset != null)
		{
			audio = (loadReq.asset as AudioClip);
		}
		NGUITools.PlaySound(audio);
	}
	
	public static void LoadUITexture(string path, UITexture tex)
	{
        if (tex == null)
        {
            return;
        }
		if(String.IsNullOrEmpty(path))
		{
			return;
		}
		FResourceMgr.Instance.LoadTexture(tex,path);
		// Turning the object off and on runs its OnDisable and OnEnable, which refreshes the
		// UITexture after the new texture is set.
		tex.gameObject.SetActive(false);
		tex.gameObject.SetActive(true);
	}
	
	public static void SetDefaultHeadIcon(UITexture tex)
	{
        if (tex == null)
        {
            return;
        }
        tex.mainTexture = MSDKUserMgr.Instance.GetDefaultIcon();
	} 
     public static List<GameObject> CreateGameObjectList(GameObject template, GameObject father, float startx, float deltax, float starty, float deltay, int numx, int numy)
    {
        // Returns null rather than an empty list when template or father is missing; numx or numy
        // at or below zero gives an empty list.
        if (template == null || father == null)
            return null; 

        List<GameObject> listobject = new List<GameObject>();

        // Rows form the outer loop, so names are numbered row by row: with numx 3, row 1 column 2
        // is named Objec5 and has x = startx + 2*deltax. Positions are set in world space with z
        // 0, after parenting.
        for (int j = 0; j < numy; j++)
        {
            float posy = starty + j * deltay;
            for (int i = 0; i < numx; i++)
            {
                float posx = startx + i * deltax;
                GameObject caidanright = GameObject.Instantiate(template);
                caidanright.name = "Objec" + (j * numx + i).ToString();
                caidanright.transform.parent = father.transform;
                caidanright.transform.position = new Vector3(posx , posy , 0);
                caidanright.transform.localScale = new Vector3(1,1,1);
                listobject.Add(caidanright);
            }
        }

        return listobject;
    }
}
