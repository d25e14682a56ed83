/*
 * Shows one story dialogue line on screen: the spoken text, the speaker's name and a portrait
 * texture, all read from a StorySpeakCfg record. ShowTipsInfo fills the widgets and, when an audio
 * time is given, types the text out with a typewriter effect. ShutdownTypewriterEffect removes
 * that effect and shows the full text at once, using the text ShowTipsInfo stored. StoryInfo pairs
 * an avatar sprite name with a line of text.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryInfo
{
    public string spriteName; //播放头像
    public string info;//剧情信息

    public StoryInfo(string spriteName, string info)
    {
        this.spriteName = spriteName;
        this.info = info;
    }
}
public class FStoryTipsInfo : MonoBehaviour {

    public enum EStoryHeadIcon
    {
        FSTICON_NONE =0,
        FSTICON_PLAYER ,
        FSTICON_ZHIHUIGUAN ,
        FSTICON_XIAOSHIMEI,
        FSTICON_ZHILANG,
    }

    public UITexture SpritePlayerIcon;
    public UILabel LabelTitle;
    public UILabel LabelTipsInfo;
    public Dictionary<string, Texture> RoleTexList = new Dictionary<string, Texture>();

    private string mCurLabelContext;

	void Awake () {
	}
    /// <summary>
    /// Unloads every texture held in RoleTexList when the object is destroyed, then empties the
    /// dictionary.
    /// </summary>
    void OnDestroy()
    {
        foreach (var item in RoleTexList)
        {
            Resources.UnloadAsset(item.Value);
        }
        RoleTexList.Clear();
    }
	void Start () {
	}
	
    public void ShowTipsInfo(tdrStruct.StorySpeakCfg nowSpeakcfg, float audioTime = -1)
    {
        mCurLabelContext = FTableMgr.BytesToString(ref nowSpeakcfg.szContent);
        if (LabelTipsInfo)
        { 
            LabelTipsInfo.text = mCurLabelContext;
            //  如果有打字机
            TypewriterEffect tw;
            tw = LabelTipsInfo.GetComponent<TypewriterEffect>();
            // Any typewriter left from the previous line is removed before the new text is shown.
            if (tw != null)
            {
                GameObject.Destroy(tw);
            }
        }

        // audioTime only works as a switch here. Any positive value, with non-empty text, adds a
        // new typewriter at 10 characters per second, and the default of -1 shows the text at
        // once.
        if (mCurLabelContext.Length > 0 && audioTime > 0 && LabelTipsInfo != null)
        {
            TypewriterEffect mTW = LabelTipsInfo.gameObject.AddComponent<TypewriterEffect>();
            if (mTW != null)
            {
                mTW.charsPerSecond = 10;
            }
        }

        if (SpritePlayerIcon)
        {
            // The portrait path is the MainRoleIconImg setting, a slash, then the texture name
            // from the record. If loading gives no asset, the previous texture stays.
            string sUpdateFilePath = FDefaultValues.Instance.GetString("MainRoleIconImg") + "/" + FTableMgr.BytesToString(ref nowSpeakcfg.szTexname);
            FLoadReq Req = FResourceMgr.CreateLoadReq(sUpdateFilePath, ELoadResType.Default, null, null);
            FResourceMgr.Instance.Load(Req, false);
            if (Req != null && Req.asset != null)
            {
                SpritePlayerIcon.mainTexture = Req.asset as Texture;
            }
            // Turning the widget off and on again makes NGUI run its disable and enable handling,
            // so the newly assigned texture is drawn.
            SpritePlayerIcon.enabled = false;
            SpritePlayerIcon.enabled = true;
        }
        if (LabelTitle)
        {
            LabelTitle.text = FTableMgr.BytesToString(ref nowSpeakcfg.szName);
        }
    }

    public void ShopNextTipsButton()
    {
    }

    public void ShutdownTypewriterEffect()
    {
        if (LabelTipsInfo)
        {
            //  如果有打字机
            TypewriterEffect tw;
            tw = LabelTipsInfo.GetComponent<TypewriterEffect>();
            if (tw != null)
            {
                GameObject.Destroy(tw);
            }
            // Puts back the whole line stored by ShowTipsInfo, so the reader sees all the text at
            // once.
            LabelTipsInfo.text = mCurLabelContext;
        }
    }

}
