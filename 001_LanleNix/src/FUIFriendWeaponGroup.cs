/*
 * Shows a weapon group panel whose content depends on a numeric show type. Type 1 fills both the
 * main and off-hand slots from storage entry 0. Type 2 fills only the main slot from entry 1 and
 * shows the skill tips, and any other type shows only the recruit object. Every call first hides
 * all four children and then enables only the ones for the chosen type, so nothing from a previous
 * type stays visible. When the type or id changes, the panel slides in from off-screen left to its
 * design position.
 */
using protocol;
using tdrStruct;
using UnityEngine;

// 好友行侠的武器组
public class FUIFriendWeaponGroup : MonoBehaviour
{
    /// <summary>
    /// Both slots are optional; every use checks them with Unity's implicit bool, so an unassigned
    /// slot is skipped.
    /// </summary>
    public FUIFriendWeaponSlot MainWeaponInfo;
    public FUIFriendWeaponSlot SubWeaponInfo;
    public GameObject SkillInfoTips;
    public GameObject RecruitFriendmate;

    /// <summary>
    /// Only its x is read, as the panel width for the off-screen start: e.g. screen 1280 and
    /// SizePanel.x 400 give -640 - 200 = -840.
    /// </summary>
    public Vector2 SizePanel;

    /// <summary>
    /// Last type and id passed to ShowWeaponGroupInfo, compared on the next call to decide whether
    /// to replay the slide-in. Both start at 0, so a first call with type 0 and id 0 does not
    /// animate.
    /// </summary>
    int mCurShowType;
    int mCurShowID;
    /// <summary>
    /// Target of the slide-in tween; only its y and z are reused for the start point.
    /// </summary>
    public Vector3 mDesignLocalPos;

    void Start()
    {
        if (MainWeaponInfo)
        {
            MainWeaponInfo.gameObject.SetActive(true);
        }
        if (SubWeaponInfo)
        {
            SubWeaponInfo.gameObject.SetActive(true);
        }
        if (SkillInfoTips)
        {
            SkillInfoTips.SetActive(false);
        }
        if (RecruitFriendmate)
        {
            RecruitFriendmate.SetActive(false);
        }
    }

    public void ShowWeaponGroupInfo(int type, int id)
    {
        if (MainWeaponInfo)
        {
            MainWeaponInfo.gameObject.SetActive(false);
        }
        if (SubWeaponInfo)
        {
            SubWeaponInfo.gameObject.SetActive(false);
        }
        if (SkillInfoTips)
        {
            SkillInfoTips.SetActive(false);
        }
        if (RecruitFriendmate)
        {
            RecruitFriendmate.SetActive(false);
        }
        if (type == 1)
        {
            PlayListDetail detail = StorageModule.Instance.GetPlayerWeaponTakenInfo(0);
            // If storage returns null, neither slot is re-enabled, so the panel stays empty for
            // this type.
            if (detail != null)
            {                
                if (MainWeaponInfo)
                {
                    MainWeaponInfo.gameObject.SetActive(true);
                    MainWeaponInfo.SetWeaponInfo(detail.iMainHandID);
                }
                if (SubWeaponInfo)
                {
                    SubWeaponInfo.gameObject.SetActive(true);
                    SubWeaponInfo.SetWeaponInfo(detail.iOffHandID);
                }
            }
        }
        else if (type == 2)
        {
            PlayListDetail listDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(1);
            if (listDetail != null)
            {
                if (MainWeaponInfo)
                {
                    MainWeaponInfo.gameObject.SetActive(true);
                    MainWeaponInfo.SetWeaponInfo(listDetail.iMainHandID);
                }
            }
            if (SkillInfoTips)
            {
                SkillInfoTips.SetActive(true);
            }
        }
        else
        {
            if (RecruitFriendmate)
            {
                RecruitFriendmate.SetActive(true);
            }
        }

        // The condition reduces to "type or id differs from the last call"; repeating the same
        // pair refreshes content without restarting the slide.
        if ((type == mCurShowType && id != mCurShowID) || type != mCurShowType)
        {
            transform.localPosition = new Vector3(-Screen.width / 2 - SizePanel.x / 2, mDesignLocalPos.y, mDesignLocalPos.z);
            // Tweens over 0.4 seconds from the off-screen point just set to the design position.
            TweenPosition ani = TweenPosition.Begin(this.gameObject, 0.4f, mDesignLocalPos);
            if (ani)
            {
                ani.method = UITweener.Method.EaseInOut;
            }
        }

        mCurShowType = type;
        mCurShowID = id;
    }
}
