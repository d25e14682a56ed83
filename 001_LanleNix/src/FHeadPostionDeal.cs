/*
 * Each frame, when headtransform's height above ActorTransform falls outside m_Miny to m_Maxy, it
 * is snapped to 0.3 above the actor, and x and z are kept.
 */
using UnityEngine;

public class FHeadPostionDeal : MonoBehaviour
{
    public Transform headtransform;
    public Transform ActorTransform;
    public float m_Miny = 0.1f;
    public float m_Maxy = 0.7f;
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (headtransform == null || ActorTransform == null)
            return;
        float distY = headtransform.position.y - ActorTransform.position.y;
        // Both bounds are inclusive. With the defaults, a gap of 0.9 is above 0.7, so the head is
        // reset to actor y + 0.3.
        if (distY > m_Maxy || distY < m_Miny)
        {
            Vector3 newpos = headtransform.position;
            newpos.y = ActorTransform.position.y + 0.3f;
            headtransform.position = newpos;
        }
	}
}
