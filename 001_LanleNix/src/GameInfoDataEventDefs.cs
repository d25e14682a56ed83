/// <summary>
/// Declares thirty-seven uint event identifiers for game-data changes such as currencies, levels,
/// weapons and vehicles, numbered without gaps from 3800 to 3836. Being const, each value is copied
/// into calling code at compile time, so renumbering one means rebuilding everything that uses it.
/// The values can also serve as switch case labels.
/// </summary>
public class GameInfoDataEventDefs {
    public const uint RACE_DISTANCE_CHANGE = 3800u;
    public const uint HERO_BLOOD_CHANGE = 3801u;

    public const uint PAUSE_STATE_CHANGE = 3802u;
    public const uint THEME_ID_CHANGE = 3803u;
    public const uint GOLD_NUM_CHANED = 3804u;
    public const uint DIAMOND_NUM_CHANED = 3805u;
    public const uint ENERGY_NUM_CHANED = 3806u;

    public const uint EXP_NUM_CHANGED = 3807u;
    
    /// <summary>
    /// From 3808 to 3816 the player and lansquenet identifiers are mixed in one run rather than
    /// grouped by subject, so a numeric range does not pick out either one.
    /// </summary>
    public const uint PLAYER_REFINE_LEVEL_CHANED = 3808u;
    public const uint LANSQUENET_REFINE_LEVEL_CHANED = 3809u;
    public const uint PLAYER_LEVEL_CHANED = 3810u;
    public const uint LANSQUENET_LEVEL_CHANED = 3811u;
    public const uint LANSQUENET_EXP_CHANED = 3812u;
    public const uint LANSQUENET_REST_POINT = 3813u;
    public const uint PLAYER_REST_POINT = 3814u;
    public const uint BATTLE_POWER_CHANGE = 3815u;
    public const uint LANSQUENET_QUALITY_CHANED = 3816u;

    public const uint ACTIVE_LANSQUENET_CHANED = 3817u;
    
    public const uint WEAPON_LEVELUP_CHANGED = 3818u;
    public const uint WEAPON_QUALITYUP_CHANGED = 3819u;
    public const uint WEAPON_WIDGET_CHANGED = 3820u;
    public const uint WEAPON_CONSUMEINFO_CHANGED = 3821u;

    public const uint VEHICLE_DATA_CHANGED = 3822u;
    //vip level 
    public const uint VIP_LEVEL_CHANGE_EVENT = 3823u;

    //vehicle level 
    public const uint VEHICLE_LEVEL_UP = 3824u;

    //new pvp money
    public const uint PVPMONEY_NUM_CHANGED = 3825u;
    /// <summary>
    /// This continues directly after PVPMONEY_NUM_CHANGED at 3825, so the run stays gap-free.
    /// </summary>
    public const uint CHLGMONEY_NUM_CHANGED = 3826u;
    public const uint WEAPON_DECOMPOSE_LEARN_CHANGE = 3827u;
    public const uint WEAPON_DECOMPOSE_CHANGE = 3828u;
	public const uint WEAPON_COMPOSE_CHANGE = 3829u;
    public const uint OTHER_EXCHANGE_CHANGE = 3830u;

    public const uint GUILDMONEY_NUM_CHANGED = 3831u;
    public const uint WEAPON_AVATAR_BIND = 3832u;

    public const uint WEAPON_BATCH_DECOMPOSE_CHANGE = 3833u;

    public const uint OTHER_EXCHANGE_DAILYINFO_CHANGE = 3834u;
    /// <summary>
    /// 3835 is the second-highest value. A new identifier appended after 3836 would take 3837,
    /// which stays below 4900, the next value used, in LodCtrlEventDefs.
    /// </summary>
    public const uint OTHER_EXCHANGE_TABLEDATA_CHANGE = 3835u;

    //修改外观信息
    public const uint LAN_SUBSCHEME_CHANGE = 3836u;
}
