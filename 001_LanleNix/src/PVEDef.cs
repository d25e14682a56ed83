public enum EThrowBallPhase
{
    PHASE_NONE,
    PHASE_LIFT,     //抬手
    PHASE_GATHER,   //蓄力
    PHASE_THROW,    //投掷
    PHASE_END,
}

/// <summary>
/// 毒罐阶段
/// </summary>
public enum EPoisonBallStage
{
    None,
    Spawn,      //重生到达场景底部，等待发射，出现红色警告，旋转起来
    Alive,      //已发射，在空中飞行中
    Dead,       //目标剩余大于0，毒罐没有到达最高点就坠落
    /// <summary>
    /// Max is 4, one past Dead; new stages go above it.
    /// </summary>
    Max
}

public enum EPoisonousWaterPhase
{
    PHASE_NONE,     
    PHASE_PRE,     //世界金色，恶劣环境准备开始
    PHASE_ATTACK, //世界开始红色，恶劣环境正式开始
}
