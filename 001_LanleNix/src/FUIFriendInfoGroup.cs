/*
 * Shows one of three info views for a team member (main player for type 1, friend for type 2,
 * recruit view for any other type) and slides the whole group in from the right whenever the
 * requested type or id differs from the last one. Start leaves only the main-player view visible.
 * ShowFriendGroupInfo hides every view before enabling one, then stores the type and id in
 * mCurShowType and mCurShowID so that repeating the same pair skips the slide. The vehicle view is
 * hidden in both methods and never shown here.
 */
using UnityEngine;

public class FUIFriendInfoGroup : MonoBehaviour
{
    public FUIFriendmateInfo UIFriendmateInfo = null;
    public FUIFriendmateInfo UIMainPlayerInfo = null;
    public FUIFriendmateInfo UIVechicleInfo = null;
    public GameObject UIRecruitInfo = null;
    /// <summary>
    /// 整个面板的大小
    /// </summary>
    public Vector2 SizePanel;

    //人物面板位置信息
    public Vector3 mDesignLocalPos;
    int mCurShowType = 0;
    int mCurShowID = 0;
    // Use this for initialization
    void Start()
    {
        if (UIMainPlayerInfo)
        {
            UIMainPlayerInfo.gameObject.SetActive(true);
        }
        if(UIFriendmateInfo)
        {
            UIFriendmateInfo.gameObject.SetActive(false);
        }
        if (UIVechicleInfo)
        {
            UIVechicleInfo.gameObject.SetActive(false);
        }
        if (UIRecruitInfo)
        {
            UIRecruitInfo.SetActive(false);
        }
    }

    public void ShowFriendGroupInfo(int type,int id)
    {
        if (UIMainPlayerInfo)
        {
            UIMainPlayerInfo.gameObject.SetActive(false);
        }
        if (UIFriendmateInfo)
        {
            UIFriendmateInfo.gameObject.SetActive(false);
        }
        if (UIVechicleInfo)
        {
            UIVechicleInfo.gameObject.SetActive(false);
        }
        if (UIRecruitInfo)
        {
            UIRecruitInfo.SetActive(false);
        }

        // Type 1 ignores id and passes 0, type 2 forwards id, and every other value, including 0
        // and 3, shows only the recruit object.
        if (type == 1)
        {
            if (UIMainPlayerInfo)
            {
                UIMainPlayerInfo.gameObject.SetActive(true);
                UIMainPlayerInfo.SetFriendmateInfo(type, 0, 0);
            }
        }
        else if (type == 2)
        {
            if (UIFriendmateInfo)
            {
                UIFriendmateInfo.gameObject.SetActive(true);
                UIFriendmateInfo.SetFriendmateInfo(type, 0, id);
            }
        }
        else
        {
            if (UIRecruitInfo)
            {
                UIRecruitInfo.SetActive(true);
            }
        }


        // The test reduces to "type or id changed". Both fields start at 0, so a first call of (1,
        // 5) slides and an immediate repeat of (1, 5) does not. With Screen.width 1280 and
        // SizePanel.x 600, the start x is 640 + 300 = 940, and the group eases back to
        // mDesignLocalPos over 0.4 s.
        if ((type == mCurShowType && id != mCurShowID) || type != mCurShowType)
        {
            transform.localPosition = new Vector3(Screen.width / 2 + SizePanel.x / 2, mDesignLocalPos.y, mDesignLocalPos.z);
            TweenPosition tweenTarget = TweenPosition.Begin(gameObject, 0.4f, mDesignLocalPos);
            if (tweenTarget)
            {
                tweenTarget.method = UITweener.Method.EaseInOut;
            }
        }
        mCurShowType = type;
        mCurShowID = id;
    }

}
