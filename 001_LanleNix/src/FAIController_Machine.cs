/// <summary>
/// Keeps a machine enemy out of hiding: a switch to hiding or to the current state returns 1
/// unchanged, and every other state goes to the base controller.
/// </summary>
public class FAIController_Machine : FAIController
{
    public override System.Single SwitchState(FAIController.EAIState newState)
    {

        if (newState == myState)
        {
            return 1.0f;
        }

        switch (newState)
        {
            case FAIController.EAIState.AIState_Hiding:
                break;
            default:
                return base.SwitchState(newState);
        }
        return 1.0f;
    }
}
