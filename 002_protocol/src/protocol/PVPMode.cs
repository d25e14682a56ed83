/*
 * PVP modes. The first four take their values from the matching RoomType members, and the guild
 * and barrack modes are fixed at 10 to 12.
 */
namespace protocol
{
    public enum PVPMode
    {
        PVPMode_1V1 = (int)RoomType.RoomType_1V1,
        PVPMode_2V2 = (int)RoomType.RoomType_2V2,
        PVPMode_3V3 = (int)RoomType.RoomType_FreeMove_3V3,
        PVPMode_4V4 = (int)RoomType.RoomType_4V4,
        PVPMode_1V1_GUILD = 10,
        PVPMode_2V2_GUILD = 11,
        PVPMode_BARRACK = 12,
    }
}
