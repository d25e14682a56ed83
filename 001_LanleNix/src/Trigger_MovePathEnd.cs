/*
 * Trigger that tells the receiver's AI controller its move path has ended. It returns the
 * controller's answer, or true when there is none.
 */
using UnityEngine;

public class Trigger_MovePathEnd : TriggerBase
{

    public override bool OnTrigger (GameObject receiver, GameObject sender)
    {

        if (receiver != null)
        {
            FAIController aiController = receiver.GetComponent<FAIController>();
            if (aiController != null)
            {
                return aiController.OnMovePathEnd(sender);
            }
        }
        return true;
    }
}
