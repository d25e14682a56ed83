/*
 * Serializable inspector records: a named behavior parameter holding a type tag and one value slot
 * per supported type, and an exclusion entry that pairs an event type with a time window.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

using tdrStruct;

//标记可用于Create fkEvent_Idle类型的行为
[System.Serializable]
public class fkBehaviorParamDef
{
    //以下是需要自定义的信息
    public string mVariableName;
    public fkBehaviorParamType mParamType;
    public bool mCheckParamValid = true;

    public int mIntValue;
    public float mFloatValue;
    public Vector3 mVector3Value;
    public GameObject mGameObjectValue;
    public fkEventDelegate mEventMethodCallValue;
}

[System.Serializable]
public class fkExcludeEventDef
{
    public fkEventType eventType;
    public float excludeTime;//表示在本fkEvent相关事件执行完毕之后excludetime秒内，不得抢占本fkEvent对象
}
