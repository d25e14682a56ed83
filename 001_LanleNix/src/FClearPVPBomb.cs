/*
 * Defuse button wired like the plant button. It is hidden from Awake, shown when its add key fires
 * while the player IsInBombArea, hidden on its remove key, and detached in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 拆弹按钮
/// </summary>
public class FClearPVPBomb : MonoBehaviour, IEventListener
{
    private const uint AddPVPClearBombButton = 6046u;
    private const uint RemovePVPClearBombButton = 6047u;

    void Awake()
    {
        // Registration happens while the object is still active, so events still reach it after it
        // is hidden.
        AttachEvent();
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // The area check applies only to showing; the remove key hides the button regardless.
        if (key == AddPVPClearBombButton && FPlayerController.Instance.IsInBombArea)
        {
            gameObject.SetActive(true);
        }
        if (key == RemovePVPClearBombButton)
        {
            gameObject.SetActive(false);
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, AddPVPClearBombButton);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, RemovePVPClearBombButton);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, AddPVPClearBombButton);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, RemovePVPClearBombButton);
    }
}
