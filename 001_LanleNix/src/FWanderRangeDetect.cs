/*
 * Every detectCycle seconds, measures the distance to the object tagged Player. Within
 * detectRange, it has this object's wander-melee AI notify its group and then start a group
 * attack.
 */
using UnityEngine;

public class FWanderRangeDetect : MonoBehaviour
{
    public float detectRange = 10.0f;
    public float detectCycle = 2.0f;

    GameObject player;              // 主角位置
    FAIController_WanderMelee aiController;
    float currCycleStart;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindWithTag("Player");
        aiController = GetComponent<FAIController_WanderMelee>();
        // The missing player is only logged; Update still reads player's position.
        if ( !player ) FDebug.Log("can not find Player");
        currCycleStart = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - currCycleStart > detectCycle)
        {
            Vector3 dis = player.transform.position - transform.position;
            if ( dis.magnitude < detectRange && aiController != null )
            {
                aiController.NotifyGroupAttack();
                aiController.GroupAttack();
            }
            // The cycle restarts whether or not the player was in range, so with the default 2.0
            // the check runs roughly every 2 seconds.
            currCycleStart = Time.time;
        }

    }
}
