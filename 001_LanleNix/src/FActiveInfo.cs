/*
 * Plain data classes that the loader fills from JSON through LitJson. They cover a redirect index,
 * a versioned activity index, a detail index with notice, activity and banner lists, and per-entry
 * text and image details. FActiveDetal also decides whether an entry can be displayed.
 */
using System.Collections.Generic;

public class FActiveRefIndex
{
    public string ServerName;
    public string RefIndexUrl;  //  跳转的cdn链接
}

public class FActiveIndex
{
    public string ServerName;
    public int Version;
    public List<FImgActiveDetal> ImgActiveDetal;
    public string ActiveDetalUrl;   //cdn
}

public class FActiveDetasIndex
{
	public FActiveDetal[] Notice;   //公告
	public FActiveDetal[] Active;   //活动和礼包
    public List<FImgActiveDetal> Banner;   //横幅
}

public class FActiveDetal
{
    /// <summary>
    /// Tag values 1 to 4 and Icon values 1 to 3 are separate ranges, so None and Gift share the
    /// number 1 without conflict.
    /// </summary>
    public const int None = 1;
    public const int LimitTime = 2;
    public const int Hot = 3;
    public const int New = 4;

    public const int Gift = 1;
    public const int Notice = 2;
    public const int Active = 3;

    public int Tag;           //(标记,1=无标记,2=限时,3=HOT,4=NEW)
    public int Icon;       //(ICON,1=礼包,2=公告,3=活动)
    public string Chapter;       //(角标文字，可不填)
    public string Title;       //(列表标题)
    public List<FImgActiveDetal> ImgActive;//(图片类活动列表)
    public List<FTxtActiveDetal> TxtActive;//(文本类活动列表)
    public string GotoUrl;       //(点击跳转URL)
    public string StartTime;     //(开始时间)
    public string EndTime;       //(结束时间)

    public bool IsTextActive()
    {
        return ((TxtActive != null) && (0 != TxtActive.Count));
    }

    public bool IsImgAcive()
    {
        return ((ImgActive != null) && (0 != ImgActive.Count));
    }

    public bool IsSupport()
    {
        // The Tag and Icon range checks apply only together with text content. Any entry with a
        // non-empty ImgActive list is supported regardless of Tag and Icon. For example, Tag 5
        // with images passes, while Tag 5 with only text fails.
        return ((Tag >= FActiveDetal.None) &&
            (Tag <= FActiveDetal.New) &&
            (Icon >= FActiveDetal.Gift) &&
            (Icon <= FActiveDetal.Active) &&
            IsTextActive()) || 
            IsImgAcive();
    }
}

public class FImgActiveDetal
{
    public string ImgUrl;
    public string ClickUrl;
    public float ShowTime;

    public string MD5;
    public string StartTime;  //(图片开始时间，可不填)
    public string EndTime;    //(图片结束时间，可不填)
}

public class FTxtActiveDetal
{
    public string SubTitle;   //(副标题)
    public int TitlePivot;  // 标题的位置
    public string Content;    //(内容)
    public int ContentPivot; // 内容的位置
}
