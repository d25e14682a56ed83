/// <summary>
/// 有关交通工具的任务目标
/// </summary>
public class FTaskTargetVehicle : FTaskTarget
{
    /// <summary>
    /// A task target about vehicles, with no extra data.
    /// </summary>
    public FTaskTargetVehicle()
    { 
    }
}
