/*
 * Replays every assigned tween forward from its beginning when a panel opens and reverses them
 * when it closes. Null entries are skipped, but the array itself must be assigned.
 */
using UnityEngine;

public class FUITweenPlay : MonoBehaviour {

    /// <summary>
    /// 界面打开时需要执行动画的tween组件集合
    /// </summary>
    public UITweener[] UITweens;
    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// 界面打开调用
    /// </summary>
    public void PlayEnter()
    {
        for (int i = 0; i < UITweens.Length; i++)
        {
            if(UITweens[i] != null)
            {
                UITweens[i].ResetToBeginning();
                UITweens[i].PlayForward();
            }
        }
    }

    /// <summary>
    /// 界面关闭调用
    /// </summary>
    public void PlayOut()
    {
        for (int i = 0; i < UITweens.Length; i++)
        {
            if (UITweens[i] != null)
            {
                UITweens[i].PlayReverse();
            }
        }
    }
}
