using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Battle
{
    // An AI controller's state as its switches leave it.
    public class AIControllerTests
    {
        [Fact]
        public void AnAircraftSwitchedToDetectingIsInTheDetectingState()
        {
            GameObject aircraftObject = new GameObject("aircraft");
            aircraftObject.SetActive(false);
            FNetController_Aircraft aircraft = aircraftObject.AddComponent<FNetController_Aircraft>();

            aircraft.SwitchState(FAIController.EAIState.AIState_Detecting);
            Assert.Equal(FAIController.EAIState.AIState_Detecting, aircraft.myState);
            UnityEngine.Object.Destroy(aircraftObject);
        }
    }
}
