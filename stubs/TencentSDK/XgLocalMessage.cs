// Stand-in for the XG push SDK's XgLocalMessage: the local notification that XGPush hands to the platform as JSON.
public class XgLocalMessage
{
}
