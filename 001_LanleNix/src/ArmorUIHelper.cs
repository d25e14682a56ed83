/*
 * Static helpers for the armor list UI. One loads an icon into a UITexture, and one turns an
 * ArmorInfo into a buy-button state. One maps an item level to a color, and one formats the time
 * left before an expiry against the server clock. Apart from two fixed colors they hold no state,
 * so they can be called in any order.
 */
using UnityEngine;

public static class ArmorUIHelper
{
    /// <summary>
    /// Color takes components from 0 to 1, so these byte-like values are given as Color32 and
    /// converted: 0x29 gives about 0.16.
    /// </summary>
    private static Color GreenColor = new Color32(0x29, 0xff, 0x00, 0xff);
    private static Color BuleColor = new Color32(0x00, 0x3c, 0x05, 0xff);

    static public void LoadTexture(UITexture texture, string path)
    {
        // A null or empty path clears the texture and returns at once, with no error logged and no
        // change to the object's active state.
        if (string.IsNullOrEmpty(path))
        {
            texture.mainTexture = null;
            return;
        }
        var req = FResourceMgr.CreateLoadReq(path, ELoadResType.Default, null, null);
        FResourceMgr.Instance.Load(req, false);
        // The object is hidden while the texture is swapped and shown again on both the success
        // and the failure branch. A failed load leaves it visible with no texture and logs the
        // path.
        texture.gameObject.SetActive(false);
        if (req != null && req.asset != null)
            texture.mainTexture = req.asset as Texture;
        else
        {
            texture.mainTexture = null;
            FDebug.LogError("load texture=" + path + " failed");
        }
        texture.gameObject.SetActive(true);
    }

    public static BuyBtnState GetCurBuyBtnState(ArmorInfo armorInfo)
    {
        // Worked cases: on sale and unlimited gives Bought if owned, else Buy. On sale with a time
        // limit gives Relet if owned, else Rent. Off sale gives Bought when unlimited, whatever
        // UserHave says, and NotSell otherwise.
        if (armorInfo.OnSell)  //上架
        {
            if (armorInfo.IsUnlimitedTime)  //没有时限
            {
                if (armorInfo.UserHave)
                {
                    return BuyBtnState.Bought;  //已购买
                }
                return BuyBtnState.Buy;  //未购买
            }
            else
            {
                if (armorInfo.UserHave)
                {
                    return BuyBtnState.Relet;  //可续租
                }
                return BuyBtnState.Rent;  //可租借
            }
        }
        else
        {
            if (armorInfo.IsUnlimitedTime)  //没有时限
            {
                return BuyBtnState.Bought;  // 已购买
            }
            return BuyBtnState.NotSell;  //未上架
        }
    }

    public static Color GetColorByLevel(int level)
    {
        switch (level)
        {
            case 1:
                return Color.white;
            case 2:
                return GreenColor;
            case 3:
                return BuleColor;
            // Any level other than 2 or 3, including 0 and negatives, falls back to white like
            // level 1.
            default:
                return Color.white;
        }
    }

    public static string GetExpireTimeCountDown(uint expireTime)
    {
        uint nowTime = FGlobalPlayerData.Instance.NowServerTime;

        // Checking this first keeps the unsigned subtraction below from wrapping to a huge value
        // when the expiry is now or already past.
        if (expireTime <= nowTime)
        {
            return FTableMgr.Instance.GetPopMsgStr(647);
        }

        var diff = expireTime - nowTime;
        uint oneday = 24 * 60 * 60;
        // Example: a gap of 90061 seconds is 1 day, and (90061 - 86400) / 3600 = 1 hour, so
        // message 903 gets (1, 1). Leftover minutes are dropped.
        if (diff >= oneday)
        {
            int day = (int)(diff / oneday);
            int hour = (int)((diff - oneday * day) / 60 / 60);
            return string.Format(FTableMgr.Instance.GetPopMsgStr(903), day, hour);
        }

        uint onehour = oneday / 24;
        // Under a day, 3725 seconds gives 1 hour and (3725 - 3600) / 60 = 2 minutes.
        if (diff >= onehour)
        {
            int hour = (int)(diff / onehour);
            int min = (int)((diff - onehour * hour) / 60);
            return string.Format(FTableMgr.Instance.GetPopMsgStr(904), hour, min);
        }

        uint oneminute = onehour / 60;
        // Under an hour only whole minutes are shown, so 59 seconds yields 0.
        return string.Format(FTableMgr.Instance.GetPopMsgStr(905), diff / oneminute);
    }
}
