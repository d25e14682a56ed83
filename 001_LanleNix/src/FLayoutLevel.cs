//-----------------------------
//@FrameLayout ----按钮UI的布局
//@FLayoutLevel
//@date: 2015/12/3
//@desc: 移除一些UIWidget，AspectRatio等东西，快速布局
//-----------------------------
using UnityEngine;

public class FLayoutLevel : MonoBehaviour 
{
    public UISprite btnReturn;
    public UISprite btnHome;
    public UISprite dlgDown;
    public GameObject levelTitle;
    public GameObject btnPrevChapter;
    public GameObject btnNextChapter;
    public GameObject levelMap;
    public GameObject levelInfo;
    public GameObject btnStart;

	// Use this for initialization
	void Start () 
    {
        // Widths grow first: with offsetSpriteW = 100, dlgDown gains 100, and btnReturn and
        // btnHome gain 50 each (truncated to int). Elements on the left half then move left and
        // those on the right move right, each by half of offsetW, relative to where they already
        // are.
        float spriteW = FLayoutConst.offsetSpriteW;
        if (dlgDown != null)
        {
            dlgDown.width += (int)spriteW;
        }
        spriteW *= 0.5f;
        if (btnReturn != null)
        {
            btnReturn.width += (int)spriteW;
        }
        if (btnHome != null)
        {
            btnHome.width += (int)spriteW;
        }

        float h = FLayoutConst.offsetH;
        float w = FLayoutConst.offsetW * 0.5f;
        //左移
        if (btnPrevChapter != null)
        {
            FLayoutConst.Translate(btnPrevChapter.transform, -w, 0f);
        }
        if (levelMap != null)
        {
            FLayoutConst.Translate(levelMap.transform, -w, 0);
        }
        //右移
        if (levelInfo != null)
        {
            FLayoutConst.Translate(levelInfo.transform, w, 0);
        }
        if (btnStart != null)
        {
            FLayoutConst.Translate(btnStart.transform, w, 0);
        }
        if (btnNextChapter != null)
        {
            FLayoutConst.Translate(btnNextChapter.transform, w, 0f);
        }

        // btnReturn moves left by three quarters of offsetW and btnHome by a quarter, and both
        // rise by offsetH like the title: offsetW 100 and offsetH 40 give (-75, +40) and (-25,
        // +40). w is halved only after btnReturn has used it.
        float expandW = w * 0.5f;
        if (btnReturn != null)
        {
            FLayoutConst.Translate(btnReturn.transform, -(w + expandW), h);
        }
        w = w * 0.5f;
        if (btnHome != null)
        {
            FLayoutConst.Translate(btnHome.transform, -w, h);
        }

        //上移
        if(levelTitle != null)
        {
            FLayoutConst.Translate(levelTitle.transform, 0f, h);
        }
    }	
}
