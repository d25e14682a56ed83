/*
 * A group tab in the detail panel: SetChnGroupInfo stores the group and shows its name. A click
 * pages the detail panel, reached through FFrontEndHUD, to that group's channels and switches it
 * to the channel-list view.
 */
using UnityEngine;

public class FChnGroupItem : MonoBehaviour
{
    public UILabel chnGroupName;
    cchnGroup chnGroup = new cchnGroup();

    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = OnTogBottomButton;
    }

    public void SetChnGroupInfo(cchnGroup info)
    {
        chnGroup = info;
        chnGroupName.text = chnGroup.name;
    }

    public void OnTogBottomButton(GameObject go)
    {
        if (FFrontEndHUD.Instance.channelPanel != null && FFrontEndHUD.Instance.channelPanel.chnDetailPanel != null)
        {
            // Uses the id last stored by SetChnGroupInfo, a 1-based page number.
            FFrontEndHUD.Instance.channelPanel.chnDetailPanel.RefreshChannels(chnGroup.id);
            FFrontEndHUD.Instance.channelPanel.chnDetailPanel.myChannelGo.SetActive(false);
            FFrontEndHUD.Instance.channelPanel.chnDetailPanel.channelsGo.SetActive(true);
        }
    }
}
