/// <summary>
/// Base type for share buttons that serialize themselves to JSON with LitJson. Each subclass writes
/// the int value of its own fixed WXButtonType under the shared Key_type key, followed by its
/// string fields. The app button writes a name and message, the rank button two names, a title and
/// a message, and the web button a name and a URL.
/// </summary>
public abstract class WXButton
{
    /// <summary>
    /// Static and writable, so changing it renames the type key in every button's JSON.
    /// </summary>
    public static string Key_type = "btnType";
    public WXButtonType btnType;

    protected WXButton()
    {

    }

    public abstract string ToJsonString();
}

/// <summary>
/// 调用微信分享按钮
/// </summary>
/// <remarks>
/// 显示微信分享按钮
/// </remarks>
public class WXAppButton : WXButton
{
    public string btnName; //按钮名称
    public string btnMsg; //分享消息，为空则不分享。

    public WXAppButton()
    {

    }

    public WXAppButton(string buttonName, string buttonMsg)
    {
        this.btnName = buttonName;
        this.btnMsg = buttonMsg;
    }

    public override string ToJsonString()
    {
        LitJson.JsonData jsonData = new LitJson.JsonData();
        // The enum is cast to int so that the JSON holds a number, giving output like
        // {"btnType":n,"btnName":...,"btnMsg":...}.
        jsonData[Key_type] = (LitJson.JsonData)(int)WXButtonType.WXButtonType_App;
        jsonData["btnName"] = (LitJson.JsonData)this.btnName;
        jsonData["btnMsg"] = (LitJson.JsonData)this.btnMsg;

        return jsonData.ToJson();
    }
}

/// <summary>
/// 显示微信分享排行榜按钮
/// </summary>
/// <remarks>
/// 显示微信分享排行榜按钮
/// </remarks>
public class WXRankButton : WXButton
{
    public string btnName1; // 按钮1名称
    public string btnName2; // 按钮2名称
    public string btnTitle; // 微信分享，消息抬头
    public string btnMsg; //微信分享消息，

    public WXRankButton()
    {

    }

    public WXRankButton(string buttonName1, string buttonName2, string title, string buttonMsg)
    {
        this.btnName1 = buttonName1;
        this.btnName2 = buttonName2;
        this.btnTitle = title;
        this.btnMsg = buttonMsg;
    }

    public override string ToJsonString()
    {
        LitJson.JsonData jsonData = new LitJson.JsonData();
        // Writes the rank type constant, then all four strings under keys that match the field
        // names.
        jsonData[Key_type] = (LitJson.JsonData)(int)WXButtonType.WXButtonType_Rank;
        jsonData["btnName1"] = (LitJson.JsonData)this.btnName1;
        jsonData["btnName2"] = (LitJson.JsonData)this.btnName2;
        jsonData["btnTitle"] = (LitJson.JsonData)this.btnTitle;
        jsonData["btnMsg"] = (LitJson.JsonData)this.btnMsg;

        return jsonData.ToJson();
    }
}

/// <summary>
/// 显示微信分享按钮，点击跳转网页
/// </summary>
/// <remarks>
/// 显示微信分享按钮，点击跳转网页
/// </remarks>
public class WXWebButton : WXButton
{
    public string btnName;
    public string btnUrl;

    public WXWebButton()
    {

    }

    public WXWebButton(string buttonName, string buttonUrl)
    {
        this.btnName = buttonName;
        this.btnUrl = buttonUrl;
    }

    public override string ToJsonString()
    {
        LitJson.JsonData jsonData = new LitJson.JsonData();
        // The web button sends btnUrl in place of a message.
        jsonData[Key_type] = (LitJson.JsonData)(int)WXButtonType.WXButtonType_Url;
        jsonData["btnName"] = (LitJson.JsonData)this.btnName;
        jsonData["btnUrl"] = (LitJson.JsonData)this.btnUrl;

        return jsonData.ToJson();
    }
}
