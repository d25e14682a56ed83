/// <summary>
/// The kinds of guild log line the guild test adds.
/// </summary>
public enum GuildLogViewOpType
{
    Log_Op_Create = 0,
    Log_Op_AddMember,
    Log_Op_GiveAdmin,
    Log_Op_CancelAdmin,
    Log_Op_SwitchLeader,
    Log_Op_Setingslogon,
    Log_Op_SettingIcon,
    Log_Op_SettingJoin,
    Log_Op_SettingLevel,
}
