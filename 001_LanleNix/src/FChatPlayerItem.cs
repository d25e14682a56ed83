/*
 * One row in the private-player list. SetData stores the player and labels the row with its name,
 * or with its id when the name is null. Clicking the row makes that player the private chat
 * target, shows the same label in the chat panel and hides the pop box.
 */
using UnityEngine;

public class FChatPlayerItem : MonoBehaviour
{
    public UILabel label;
    public UIEventListener eventListener;

    [HideInInspector]
    public FChatPlayer player;

    void Awake()
    {
        eventListener.onClick = OnItemClick;
    }

    public void SetData(FChatPlayer player)
    {
        this.player = player;
        // A null player is still stored, so a later click does nothing and the label keeps its old
        // text.
        if (player == null) return;

        if (player.name != null)
        {
            label.text = player.name;
        }
        else
        {
            label.text = player.id.ToString();
        }
    }

    private void OnItemClick(GameObject btn)
    {
        if (player == null) return;

        // The target id is set even when no chat panel exists; only the label update and hiding
        // are skipped then.
        FGameRoot.Instance.chatMgr.privateChatId = player.id;
        if (FFrontEndHUD.Instance._chatPanel)
        {
            if (player.name != null)
            {
                FFrontEndHUD.Instance._chatPanel.privatePlaber.text = player.name;
            }
            else
            {
                FFrontEndHUD.Instance._chatPanel.privatePlaber.text = player.id.ToString();
            }

            FFrontEndHUD.Instance._chatPanel.chatPopBox.Hide();
        }
    }
}
