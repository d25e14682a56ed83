using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Light))]
public class WFX_LightFlicker : MonoBehaviour{
	/// <summary> The time (in seconds) between each light state change. </summary>
	public float time = (float)0.05; 

	private float timer;

	void Start (){
		// Each state lasts at least time seconds and at least one frame.
		timer = time;
		StartCoroutine("Flicker");
	}
	
	IEnumerator Flicker (){
		while(true){
			// Invert the light's enabled status.
			light.enabled = !(light.enabled);
			
			// Wait exclusively until time has been met.
			do{
				timer -= Time.deltaTime;
				yield return null;
			}while(timer>0);
			
			// Any leftover time is dropped on reset, so frame overshoot is not carried into the
			// next state.
			timer = time;
		}
	}
}
