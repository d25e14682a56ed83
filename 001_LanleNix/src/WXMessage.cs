/// <summary>
/// Base type for share-message payloads serialized with LitJson. The image, link and video
/// subclasses write the int of their fixed WXMsgType under Key_type, then their own fields. Image
/// writes a URL and size, link writes an image URL and target URL, and video writes an image URL,
/// media URL and size.
/// </summary>
public abstract class WXMessage
{
    /// <summary>
    /// Static and writable, so changing it renames the type key in every message's JSON.
    /// </summary>
    public static string Key_type = "msgType";
    public WXMsgType msgType;

    protected WXMessage()
    {

    }

    public abstract string ToJsonString();
}

/// <summary>
/// 微信文本消息
/// <remarks>
/// 微信分享文本消息。
/// </remarks>
/// </summary>
public class WXTextMsg : WXMessage
{
    public WXTextMsg()
    {
    }

    public override string ToJsonString()
    {
        return null;
    }
}

/// <summary>
/// 微信图片消息
/// <remarks>
/// 微信分享图片消息
/// </remarks>
/// </summary>
public class WXImageMsg : WXMessage
{
    public string imgUrl;
    public int imgWidth;
    public int imgHeight;

    public WXImageMsg()
    {

    }

    public WXImageMsg(string url, int width, int height)
    {
        imgUrl = url;
        imgWidth = width;
        imgHeight = height;
    }

    public override string ToJsonString()
    {
        LitJson.JsonData jsonData = new LitJson.JsonData();
        // The enum is cast to int so the JSON carries a number. The size fields imgWidth and
        // imgHeight go out under the keys "width" and "height".
        jsonData[Key_type] = (LitJson.JsonData)(int)WXMsgType.Image;
        jsonData["imgUrl"] = (LitJson.JsonData)this.imgUrl;
        jsonData["width"] = (LitJson.JsonData)this.imgWidth;
        jsonData["height"] = (LitJson.JsonData)this.imgHeight;

        return jsonData.ToJson();
    }
}

/// <summary>
/// 微信链接消息
/// <remarks>
/// 微信分享链接消息
/// </remarks>
/// </summary>
public class WXLinkMsg : WXMessage
{
    public string imgUrl;
    public string targetUrl;

    public WXLinkMsg()
    {

    }

    public WXLinkMsg(string imageUrl, string targetJumpUrl)
    {
        this.imgUrl = imageUrl;
        this.targetUrl = targetJumpUrl;
    }

    public override string ToJsonString()
    {
        LitJson.JsonData jsonData = new LitJson.JsonData();
        // Only the two URLs follow the type key.
        jsonData[Key_type] = (LitJson.JsonData)(int)WXMsgType.Link;
        jsonData["imgUrl"] = (LitJson.JsonData)imgUrl;
        jsonData["targetUrl"] = (LitJson.JsonData)targetUrl;

        return jsonData.ToJson();
    }
}

/// <summary>
/// 微信视频消息
/// <remarks>
/// 微信分享视频消息
/// </remarks>
/// </summary>
public class WXVideoMsg : WXMessage
{
    

    public string imgUrl;
    public string mediaUrl;
    public int width;
    public int height;

    public WXVideoMsg()
    {
        
    }

    public WXVideoMsg(string imageUrl, string videoUrl, int videoWidth, int videoHeight)
    {
        
        imgUrl = imageUrl;
        mediaUrl = videoUrl;
        width = videoWidth;
        height = videoHeight;
    }

    public override string ToJsonString()
    {
        LitJson.JsonData jsonData = new LitJson.JsonData();
        // The video uses the same "width" and "height" keys as the image message, plus mediaUrl
        // for the video itself.
        jsonData[Key_type] = (LitJson.JsonData)(int)WXMsgType.Video;

        jsonData["imgUrl"] = (LitJson.JsonData)imgUrl;
        jsonData["mediaUrl"] = (LitJson.JsonData)mediaUrl;
        jsonData["width"] = (LitJson.JsonData)width;
        jsonData["height"] = (LitJson.JsonData)height;

        return jsonData.ToJson();
    }
}
