/// <summary>QQ share tags, in the order QQMsgTagHelper names them.</summary>
public enum QQMsgTag
{
    SendHeart = 2,
}
