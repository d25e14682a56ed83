/*
 * Plant-bomb button that stays hidden until the dispatcher fires the add key while the player
 * IsInBombArea, and hides again on the remove key. It listens from Awake until OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 点击安放炸弹
/// </summary>
public class FBuriedPVPBombBtn : MonoBehaviour, IEventListener
{
    private const uint AddPVPBombButton = 6044u;
    private const uint RemovePVPBombButton = 6045u;

    void Awake()
    {
        // Attaching before deactivating keeps the listener registered while the object is
        // inactive, which is how it gets shown later.
        AttachEvent();
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // An add event that arrives outside the bomb area leaves the button as it is.
        if (key == AddPVPBombButton && FPlayerController.Instance.IsInBombArea)
        {
            gameObject.SetActive(true);
        }
        if (key == RemovePVPBombButton)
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
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, AddPVPBombButton);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, RemovePVPBombButton);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, AddPVPBombButton);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, RemovePVPBombButton);
    }
}
