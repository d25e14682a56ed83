/*
 * Plain data holder for a received invite, with fields for a friend id, room type, team and room
 * info, server ids and display values; it has no methods.
 */
using System;

public class FReceiveInviteData
{
	public UInt64 friendId;
    public protocol.RoomType roomtype;
    public bool isRoomType;
    public protocol.TmpTeamInfo teamInfo;
    public Byte[] roompvpSvr;
    public UInt64 roomId;
    public Int32 svrId;
    public protocol.RoomInfo roominfo;
    public Int32 sourceType;
    public Byte[] szName;
    public Byte[] szHeadImgUrl;
    public Byte bGameVip;
    public Int32 dwCombatPower;
    public Int32 dwFirePower;
    public Int32 titleID;
}
