using UnityEngine;

public class FCustomLifeSpan : MonoBehaviour
{
	/// <summary> Default lifespan in seconds. </summary>
	public float lifeSpan = 5.0f;
	
	void Start()
	{
		Invoke("DoDespawn", lifeSpan);
	}
	
	/// <summary>
	/// Start runs only once, so a reused pooled object rearms its timer here.
	/// </summary>
	void OnSpawned()
    {		
		Invoke("DoDespawn", lifeSpan);
	}
	
	void DoDespawn()
    {
		//Despawn the object properly.
		FPoolUtils.Despawn(this.gameObject, EPoolType.Effect);
	}
}
