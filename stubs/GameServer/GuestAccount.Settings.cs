// Stands in for the game server's account store: the role's switch word (the settings' notification and viewing switches and the tutorials' marks).
public partial class GuestAccount
{
    /// <summary>
    /// One bit a switch (the protocol's CS_SWITCH_*), the viewing (observe) ban among them; all
    /// clear for a new role.
    /// </summary>
    public ulong Switches;
}
