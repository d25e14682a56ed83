/// <summary>
/// 记录一个有关任务对象的事件对象
/// </summary>
using System;
using UnityEngine;

public class FTaskTarget
{
    /// <summary>
    /// The Unity object involved; param holds extra event data of any type.
    /// </summary>
    public UnityEngine.Object obj;
    public object param;

    public FTaskTarget()
    { 
         
    }
}
