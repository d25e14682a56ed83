/*
 * Holds PVP server entries plus a room-type flag and two index fields.
 */
using System.Collections.Generic;
using protocol;

public class ServerDataList
{
    public List<PvpSvrInfo> infoList;
    public SupportRoomTypeFlag ServerType;
    public int startIndex;
    public int typeindex;//为了解决没有数据后 拖动界面问题 需要记录最后一个有数据的分区下标
}
