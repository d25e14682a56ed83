// Stands in for the game server's account store: what the login's own requests read and keep (the uploaded settings, the offline events such as friend applications).
using System.Collections.Generic;
using protocol;

public partial class GuestAccount
{
    /// <summary>The settings the client uploaded last; empty until it does.</summary>
    public UsrSettingInfo Settings = new UsrSettingInfo();
    /// <summary>
    /// Events kept for the role while it was away (a friend application, type 1), oldest first;
    /// the first NotReadEvents of them from the end are unread.
    /// </summary>
    public List<CSOfflineEvent> OfflineEvents = new List<CSOfflineEvent>();
    public int NotReadEvents;
}
