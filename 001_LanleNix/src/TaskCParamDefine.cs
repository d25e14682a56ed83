/// <summary>Whole-game counters of daily tasks.</summary>
public enum TaskCParamDefine
{
    WHOLE_GAME_GET_ITEM_COUNT = 101,
    WHOLE_GAME_USE_ITEM_COUNT = 102,
}
