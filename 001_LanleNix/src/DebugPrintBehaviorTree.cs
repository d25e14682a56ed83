/*
 * Records Time.time into startTime when the component starts; the other fields are inspector-set
 * options.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class DebugPrintBehaviorTree : MonoBehaviour
{
    public string saveFilePath = null;
    public bool saveToFile = false;
    private float startTime = 0;
    private bool once = true;

    void Start()
    {
        startTime = Time.time;
    }

    void Update()
    {

    }
}
