/*
 * Displays weapon icons on two NGUI sprites, m_img when bMain is true and m_img1 otherwise, by
 * wrapping each incoming texture in a runtime atlas that holds one sprite covering the whole
 * texture. Start registers the component as the HUD's weaponIcon and calls the pawn's weapon
 * manager handler with true and then false. The UpdateBulletData listener is attached in Awake and
 * removed in OnDestroy.
 */
using UnityEngine;

public class FImageLoader : MonoBehaviour, IEventListener {
    public UISprite m_img;
    public UISprite m_img1;

    UIAtlas m_uiAtlas;
    UIAtlas m_uiAtlas1;

    void Awake()
    {
        AttachEvent();
    }

    void Start()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.weaponIcon = this;
        }

        // This line is not inside the null check above, so it checks for a missing
        // FPlayerController on its own.
        FPawn player = FPlayerController.Instance != null ? FPlayerController.Instance.MyPawn : null;
        if (player != null)
        {
            player.weaponManager.WeaponChangeUIHandler(true);
            player.weaponManager.WeaponChangeUIHandler(false);
        }
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    public void ImageLoad(Texture2D tex = null, bool bMain = false)
    {
        // 是否显示副武器icon
        if (tex == null) {
            // A null texture hides only the secondary sprite; the main sprite keeps its current
            // image.
            if (!bMain) {
                m_img1.enabled = false;
            }
            return;
        }
        
        // Parsed as (bMain and main name matches) or (not bMain and secondary name matches). A
        // match skips the rebuild and only re-enables a hidden secondary sprite.
        if (bMain && tex.name == m_img.spriteName || !bMain && tex.name == m_img1.spriteName)
        {
            if (!bMain && !m_img1.enabled)
            {
                m_img1.enabled = true;
            }
            //图片相同，不用继续
            return;
        }

        if (bMain)
        {
            // The atlas and its material are created once and reused. The main atlas lives on this
            // GameObject and the secondary one on m_img1's GameObject.
            if (m_uiAtlas == null)
            {
                Material mat;
                Shader sh = Shader.Find("Unlit/Transparent Colored");
                mat = new Material(sh);
                m_uiAtlas = gameObject.AddComponent<UIAtlas>();
                m_uiAtlas.spriteMaterial = mat;
            }
            m_uiAtlas.spriteMaterial.mainTexture = tex;
            UISpriteData usd = new UISpriteData();
            usd.name = tex.name;
            // One sprite covers the whole texture: a 128x64 texture gives a sprite rect at 0,0 of
            // size 128x64.
            usd.SetRect(0, 0, tex.width, tex.height);
            m_uiAtlas.spriteList.Clear();
            m_uiAtlas.spriteList.Add(usd);
            // Clearing the atlas and name first means the final assignments differ from the
            // current values, even when the same atlas object is reused.
            m_img.atlas = null;
            m_img.spriteName = string.Empty;
            m_img.atlas = m_uiAtlas;
            m_img.spriteName = tex.name;
            m_img.enabled = false;
            m_img.enabled = true;
        }
        else
        {
            if (m_uiAtlas1 == null)
            {
                Material mat;
                Shader sh = Shader.Find("Unlit/Transparent Colored");
                mat = new Material(sh);
                m_uiAtlas1 = m_img1.gameObject.AddComponent<UIAtlas>();
                m_uiAtlas1.spriteMaterial = mat;
            }
            m_uiAtlas1.spriteMaterial.mainTexture = tex;
            UISpriteData usd = new UISpriteData();
            usd.name = tex.name;
            usd.SetRect(0, 0, tex.width, tex.height);
            m_uiAtlas1.spriteList.Clear();
            m_uiAtlas1.spriteList.Add(usd);
            m_img1.atlas = null;
            m_img1.spriteName = string.Empty;
            m_img1.atlas = m_uiAtlas1;
            m_img1.spriteName = tex.name;
            m_img1.enabled = false;
            m_img1.enabled = true;
        }
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.UpdateBulletData);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UpdateBulletData);
    }
}
