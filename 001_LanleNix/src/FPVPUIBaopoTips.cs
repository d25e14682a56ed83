/*
 * Flashes a two-second banner when the root event dispatcher fires either of two keys:
 * PROTECTIVE_SHIELD_ENABLE shows the myTeam child and hides enemyTeam, and
 * PROTECTIVE_SHIELD_DISABLE does the reverse. Awake hides the banner and attaches both keys,
 * OnDestroy detaches them, and each event activates the object and schedules Hide.
 */
using UnityEngine;

public class FPVPUIBaopoTips : MonoBehaviour , IEventListener
{
    private const uint PROTECTIVE_SHIELD_ENABLE = 6054u;
    private const uint PROTECTIVE_SHIELD_DISABLE = 6055u;

    public GameObject myTeam;

    public GameObject enemyTeam;

	// Use this for initialization
	void Awake () {
        // The banner starts hidden but registers in Awake rather than OnEnable, so deactivating it
        // does not detach the listener.
        gameObject.SetActive(false);
        AttachEvent();
	}

    void OnDestroy()
    {
        DetachEvent();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key == PROTECTIVE_SHIELD_ENABLE)
        {
            myTeam.SetActive(true);
            enemyTeam.SetActive(false);

            gameObject.SetActive(true);
            // Hide is invoked by name, so renaming that method leaves the banner on screen.
            Invoke("Hide",2.0f);
            return false;
        }
        else if (key == PROTECTIVE_SHIELD_DISABLE)
        {
            myTeam.SetActive(false);
            enemyTeam.SetActive(true);
            gameObject.SetActive(true);
            Invoke("Hide", 2.0f);
            return false;
        }
        return false;
    }


    public int GetListenerPriority(uint eventKey)
    { 
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, PROTECTIVE_SHIELD_ENABLE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, PROTECTIVE_SHIELD_DISABLE);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, PROTECTIVE_SHIELD_ENABLE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, PROTECTIVE_SHIELD_DISABLE);
    }
}
