/*
 * Reports a GameObject's lifecycle callbacks through FDebug.Log, with per-frame Update messages
 * only when bTraceUpdate is set. FDebug.Log as shown discards its input, so nothing is recorded.
 */
using UnityEngine;
using protocol;

public class FDebugHelper : MonoBehaviour
{
    public bool bTraceUpdate;

    void Awake()
    {
        FDebug.Log(this.gameObject + " Awake!");
    }

	// Use this for initialization
	void Start () 
    {
        FDebug.Log(this.gameObject + " Start!");
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if (bTraceUpdate)
	    {
            FDebug.Log(this.gameObject + " Update!");
	    }
	}

    void OnEnable()
    {
        FDebug.Log(this.gameObject + " OnEnable!");
    }

    void OnDisable()
    {
        FDebug.Log(this.gameObject + " OnDisable!");
    }

    void OnDestroy()
    {
        FDebug.Log(this.gameObject + " OnDestroy!");
    }
}
