/*
 * When OnDied is called with this object as sender, it hands its spawn item to the level for
 * replenishment once, then removes this component whatever the sender was.
 */
using UnityEngine;

public class FTLRespawnTrigger : MonoBehaviour
{
    [HideInInspector]
    public FTaskLevel myLevel;
    [HideInInspector]
    public FTLSpawnItem mySpawnItem;
    [HideInInspector]
    public bool isTriggered;

    public virtual void OnDied(GameObject sender)
    {
        if (mySpawnItem != null && myLevel != null && !isTriggered && sender == gameObject)
        {
            myLevel.AddReplenishSpawnItem(mySpawnItem);
            isTriggered = true;
        }
        Destroy(this);
    }
}
