/*
 * Shows a rank-up popup from one rank to another. The old rank appears as icon and text sprites,
 * and the new rank as an icon plus a localized label with rank-specific gradient and outline
 * colors. Awake registers the popup with the front-end HUD and hides it, and the continue click
 * hands control to the pop-up UI manager.
 */
using protocol;
using tdrStruct;
using UnityEngine;

public class FUIPvpRankUp : MonoBehaviour
{
    public UISprite fromRankSprite;
    public UISprite fromRankLabel;
    public UISprite toRankSprite;
    public UILabel toRankLabel;
    public GameObject clickObject;
    
    void Awake()
    {
        FFrontEndHUD.Instance.PVPRankUp = this;
        this.gameObject.SetActive(false);
        UIEventListener.Get(this.clickObject).onClick = OnBtnContinueClick;
    }

    void Start()
    {
        
    }
    
    public void SetInfo(int fromrank, int toRank)
    {
        // Sprite names append the rank to a fixed prefix: rank 3 gives "Icon_DuanWei_03" and
        // "T_TXT_duanwei_03".
        this.fromRankSprite.spriteName = "Icon_DuanWei_0" + fromrank;
        this.fromRankLabel.spriteName = "T_TXT_duanwei_0" + fromrank;
        this.toRankSprite.spriteName = "Icon_DuanWei_0" + toRank;
        // The new rank gets a text label rather than a sprite, colored by SetRankLabelColor for
        // the same rank.
        this.toRankLabel.text = GetRankDesc(toRank);
        this.SetRankLabelColor(toRank);
    }

    string GetRankDesc(int toRank)
    {
        // Ranks 1 to 6 map to pop message ids 107 to 112, so rank 4 gives message 110; any other
        // rank, such as 0, uses the rank 1 text, id 107.
        switch(toRank)
        {
            case 1:
                return FTableMgr.Instance.GetPopMsgStr(107);
            case 2:
                return FTableMgr.Instance.GetPopMsgStr(108);
            case 3:
                return FTableMgr.Instance.GetPopMsgStr(109);
            case 4:
                return FTableMgr.Instance.GetPopMsgStr(110);
            case 5:
                return FTableMgr.Instance.GetPopMsgStr(111);
            case 6:
                return FTableMgr.Instance.GetPopMsgStr(112);
            default:
                return FTableMgr.Instance.GetPopMsgStr(107);     
        }
    }

    void SetRankLabelColor(int toRank)
    {
        // Ranks outside 1 to 6 set no colors, so the label keeps the colors it had before.
        switch(toRank)
        {
            case 1:
                this.toRankLabel.gradientBottom = new Color(0.352f, 0.356f, 0.227f);
                this.toRankLabel.gradientTop = new Color(0.827f, 0.843f, 0.529f);
                this.toRankLabel.effectColor = new Color(0.082f, 0.068f, 0.068f, 0.592f);
                break;
            case 2:
                this.toRankLabel.gradientBottom = new Color(0.298f, 0.325f, 0.364f);
                this.toRankLabel.gradientTop = new Color(0.769f, 0.906f, 0.976f);
                this.toRankLabel.effectColor = new Color(0.082f, 0.068f, 0.068f, 0.592f);
                break;
            case 3:
                this.toRankLabel.gradientBottom = new Color(0.972f, 0.65f, 0.0f);
                this.toRankLabel.gradientTop = new Color(0.992f, 0.996f, 0.18f);
                this.toRankLabel.effectColor = new Color(0.082f, 0.068f, 0.068f, 0.592f);
                break;
            case 4:
                this.toRankLabel.gradientBottom = new Color(0.655f, 0.8f, 0.921f);
                this.toRankLabel.gradientTop = new Color(0.913f, 0.96f, 0.996f);
                this.toRankLabel.effectColor = new Color(0.082f, 0.068f, 0.068f, 0.592f);
                break;
            case 5:
                this.toRankLabel.gradientBottom = new Color(0.176f, 0.62f, 0.996f);
                this.toRankLabel.gradientTop = new Color(0.894f, 0.996f, 0.996f);
                this.toRankLabel.effectColor = new Color(0.027f, 0.18f, 0.408f, 0.592f);
                break;
            case 6:
                this.toRankLabel.gradientBottom = new Color(0.99f, 0.764f, 0.0f);
                this.toRankLabel.gradientTop = new Color(0.996f, 0.996f, 0.808f);
                this.toRankLabel.effectColor = new Color(0.352f, 0.196f, 0.0f, 0.592f);
                break;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        // The HUD reference is cleared only when the HUD still exists.
        if(FFrontEndHUD.Instance != null)
            FFrontEndHUD.Instance.PVPRankUp = null;
    }

    void OnBtnContinueClick(GameObject btn)
    {
        // The continue click does not hide this popup itself; it only calls the pop-up UI
        // manager's Update.
        FGameRoot.Instance.popUIMgr.Update();
    }
}
