/*
 * A Unity MonoBehaviour whose instance initialization method has an empty body.
 */
using SimpleJSON;
using UnityEngine;

public class CalsariaMgr : MonoBehaviour
{
	public void InstanceInit()
	{

	}

}
