/*
 * Test driver that steps through a list of scripted responses. Each time an entry's interval
 * elapses, it sets that response's event flag timer on every object tagged Bot. It then either
 * repeats the entry or moves on to the next one, and stops after the last entry.
 */
using System;
using UnityEngine;

[Serializable]
public class FTestOrder
{
    /// <summary>
    /// Seconds to wait between consecutive sends of this entry.
    /// </summary>
    public float sendOrderTimeInterval;
    public FAIController.EAIResponsePlayer orderActionType;
    /// <summary>
    /// A positive value gives repeatCount + 1 sends before advancing. A value of zero or less
    /// repeats the entry forever.
    /// </summary>
    public int repeatCount;
}

public class FTestAIRsp : MonoBehaviour
{
    public FTestOrder[] testOrders;

    int curTestOrderIndex = 0;
    int curTestOrderRepeatCount = 0;
    float lastOrderTime = 0f;
    bool isFinishAllOrder = false;

    void Start()
    {
        lastOrderTime = Time.time;
    }

    void Update()
    {
        // testOrders must not be empty, because index 0 is read on the first frame.
        if (!isFinishAllOrder && (Time.time - lastOrderTime) > testOrders[curTestOrderIndex].sendOrderTimeInterval)
        {
            GameObject[] botObjs = GameObject.FindGameObjectsWithTag("Bot");
            for (int i = 0; i < botObjs.Length; i++)
            {
                FAIController ai = botObjs[i].GetComponent<FAIController>();
                // Indexes the controller's timer array by the response type's integer value. Every
                // Bot-tagged object must carry an FAIController.
                EventFlagTimer timer = ai.eventFlagTimers[(int)testOrders[curTestOrderIndex].orderActionType];
                if (timer != null)
                {
                    timer.FlagValue = true;
                    // A very long duration keeps the flag set for practically the whole test.
                    timer.Duration = 999999f;
                }
                FDebug.LogError("######Send Test Order: " + testOrders[curTestOrderIndex].orderActionType.ToString());
            }

            lastOrderTime = Time.time;
            int repeatCount = testOrders[curTestOrderIndex].repeatCount;
            // With repeatCount 2, counts 0 and 1 only increment, and on the third send the count
            // is 2, so the index advances.
            if (repeatCount > 0 && curTestOrderRepeatCount >= repeatCount)
            {
                curTestOrderIndex++;
                curTestOrderRepeatCount = 0;
            }
            else
            {
                curTestOrderRepeatCount++;
            }

            if (curTestOrderIndex >= testOrders.Length)
            {
                isFinishAllOrder = true;
            }
        }
    }
}
