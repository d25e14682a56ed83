/*
 * Converts a level built from scene objects (the spawn points, routes, attack positions and spawn
 * point groups, plus the spawn waves of an FTaskLevel) into a flat binary record stream through
 * BinaryWriter. It also reads that stream back into the plain s* data classes. Scene references
 * are stored as array indexes, found by linear search in arrays that an sHeadInfo shares with the
 * input. Every variable-length list is padded to a fixed slot count, so all records of one kind
 * have the same size. Sections go routes, attack points, spawn points, groups, then waves, and
 * load_level_data expects the sHeadInfo header in front of them; save_level_data returns that
 * header but does not write it.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class FTaskLevelData
{  
    /// <summary>
    /// File header, plus the scene arrays that the index lookups search during saving. Only the ten
    /// Int32 fields from version to is_dynamic_spawn are serialized, so a loaded header has null
    /// arrays.
    /// </summary>
    public class sHeadInfo
    {
        public int version;
        /// <summary>
        /// save_level_data leaves this and is_dynamic_spawn at 0; only a caller can set them.
        /// </summary>
        public int total_data_size;
        public int spawn_point_num;
        public int spawn_wave_item_num;
        public int route_num;
        public int attack_point_num;
        public int spawn_point_group_num;
        public int max_spawn_item_num;
        public int max_route_node_num;
        public int is_dynamic_spawn;
        public FSpawnPoint[] spawn_points;
        public FRoute[] routes;
        public FAttackPoint[] attack_points;
        public FSpawnPointGroup[] spawn_point_groups;
        /// <summary>
        /// During saving, the size of one record of each kind is appended here and failure messages
        /// are put in front, so the newest error reads first.
        /// </summary>
        public string error_info = String.Empty;
        public string save_file_path = String.Empty;

        // 通过出生点场景对象找到对象的索引号
        public int get_spawn_point_idx(GameObject sp)
        {
            // Linear search by reference: the first match wins, and -1 means the object is not in
            // the array. The save methods write that -1 as it is.
            for (int i = 0; i < spawn_points.Length; i++)
            {
                // Compares the component's GameObject, so callers pass a GameObject, not the
                // FSpawnPoint itself.
                if (spawn_points[i].gameObject == sp)
                    return i;
            }

            return -1;
        }

        // 通过出生点组场景对象找到对象的索引号
        public int get_spawn_point_group_idx(FSpawnPointGroup spGroup)
        {
            for (int i = 0; i < spawn_point_groups.Length; i++)
            {
                if (spawn_point_groups[i] == spGroup)
                    return i;
            }

            return -1;
        }

        // 通过路径场景对象找到对象的索引号
        public int get_route_idx(GameObject route)
        {
            for (int i = 0; i < routes.Length; i++)
            {
                // Also matches on GameObject; save_spawn_point passes path.gameObject here.
                if (routes[i].gameObject == route)
                    return i;
            }

            return -1;
        }


        public int get_attack_point_idx(FAttackPoint attackPoint)
        {
            for (int i = 0; i < attack_points.Length; i++)
            {
                if (attack_points[i] == attackPoint)
                    return i;
            }

            return -1;
        }


        // 开始写一个文件
        public void write(System.IO.BinaryWriter writer)
        {
            // Ten Int32 values, 40 bytes. The order differs from the field declarations: both max_
            // counts come before spawn_point_group_num, and read must keep exactly this order.
            writer.Write(version);
            writer.Write(total_data_size);
            writer.Write(spawn_point_num);
            writer.Write(spawn_wave_item_num);
            writer.Write(route_num);
            writer.Write(attack_point_num);
            writer.Write(max_spawn_item_num);
            writer.Write(max_route_node_num);
            writer.Write(spawn_point_group_num);
            writer.Write(is_dynamic_spawn);
        }

        // 开始读一个文件
        public void read(System.IO.BinaryReader reader)
        {
            // Mirrors write field for field; reordering either side shifts every later value.
            version = reader.ReadInt32();
            total_data_size = reader.ReadInt32();
            spawn_point_num = reader.ReadInt32();
            spawn_wave_item_num = reader.ReadInt32();
            route_num = reader.ReadInt32();
            attack_point_num = reader.ReadInt32();
            max_spawn_item_num = reader.ReadInt32();
            max_route_node_num = reader.ReadInt32();
            spawn_point_group_num = reader.ReadInt32();
            is_dynamic_spawn = reader.ReadInt32();
        }
    }

    /// <summary>
    /// point_num is the stored waypoint count, while a loaded points array always has
    /// MAX_ROUTE_NODE_NUM entries, with zero vectors after the real ones.
    /// </summary>
    public class sRoute
    {
        public int point_num;
        public Vector3[] points;
    }

    public class sAttackPoint
    {
        public Vector3 p;
        public Quaternion q;
        public int attack_pose_type;
    }

    /// <summary>
    /// When loaded, attack_point_idxs always has MAX_SPAWN_ATTACK_POINT_NUM entries, with -1 in
    /// empty or unresolved slots.
    /// </summary>
    public class sSpawnPoint
    {
        public Vector3 position;
        public Quaternion rotation;
        public int route_idx;
        public int[] attack_point_idxs;
    }

    /// <summary>
    /// spawnPoints holds indexes into the spawn point array, always MAX_SPAWN_GROUP_POINT_NUM of
    /// them, padded with -1; spawnPointNum is the stored real count.
    /// </summary>
    public class sSpawnPointGroup
    {
        public int spawnPointNum;
        public int[] spawnPoints;
    }

    /// <summary>
    /// spawn_point_id and spawn_point_group_id are array indexes resolved at save time, -1 when not
    /// found; is_auto_respawn is stored as 0 or 1.
    /// </summary>
    public class sSpawnItemData
    {
        public float delay_spawn_interval;
        public int spawn_point_id;
        public int pawn_type;
        public int npc_res_id;
        public int is_auto_respawn;
        public int max_respawn_count;
        public int dead_trigger_event_id;
        public int listen_event_id;
        public int user_tag;
        public int spawn_point_group_id;
        public int npc_pool_id;
    }

    /// <summary>
    /// Flags arrive as 0/1 ints. spawn_items always has MAX_SPAWN_ITEM_NUM entries, of which
    /// spawn_item_num are real.
    /// </summary>
    public class sSpawnWaveItemData
    {
        public int inc_level;
        public int is_check_finish;
        public int active_type;
        public int kill_all_before_cur_wave;
        public int max_alive_bot_in_scene;
        public int max_repeate_count;
        public float wave_delay_time;
        public int event_id;
        public int max_replenish_count;
        public int spawn_item_num;
        public sSpawnItemData[] spawn_items;
        public int spawn_queue_type;
        public int event_id_wave_start;
        public int notify_player_move_wave_start;
        public float delay_time_player_move_wave_start;
        public int event_id_wave_finish;
        public int notify_player_move_wave_finish;
        public float delay_time_player_move_wave_finish;
        public int event_id_wave_all_died;
        public int notify_player_move_wave_all_died;
        public float delay_time_player_move_wave_all_died;
        public int event_id_all_died;
        public int notify_player_move_all_died;
        public float delay_time_player_move_all_died;
    }

    /// <summary>
    /// The in_ fields are read only by the save path and the out_ fields are filled only by
    /// load_level_data.
    /// </summary>
    public class sLevelData
    {
        public FTaskLevel in_level;
        public FSpawnPoint[] in_spawn_points;
        public FRoute[] in_routes;
        public FAIAttackPosition[] in_attack_points;
        public FSpawnPointGroup[] in_spawn_point_groups;

        public sHeadInfo out_head;
        public sSpawnPoint[] out_spawn_points;
        public sSpawnWaveItemData[] out_spawn_wave_items;
        public sRoute[] out_routes;
        public sAttackPoint[] out_attack_points;
        public sSpawnPointGroup[] out_spawn_point_groups;
    }


    // 得到地形关卡编辑器中的地图版本号，用于保存数据时校验。关卡编辑器和c#代码的这个值应该要一致。
    public static int MAP_VERSION = 1004;
    /// <summary>
    /// These slot counts fix the record sizes. The loader uses these statics, not the max_ values
    /// stored in the header, so changing one makes earlier files unreadable. The last two are not
    /// recorded in the header at all.
    /// </summary>
    public static int MAX_SPAWN_ITEM_NUM = 16;
    public static int MAX_ROUTE_NODE_NUM = 10;
    public static int MAX_SPAWN_ATTACK_POINT_NUM = 20;
    public static int MAX_SPAWN_GROUP_POINT_NUM = 10;

    // 试写首条路径、首个出兵信息和首个出生点，把写出的数据长度放入version，始终返回false

    public bool get_map_version(ref sLevelData level_data, out int version)
    {
        version = -1;

        // The stream serves only to measure the written length and is not kept.
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream, System.Text.Encoding.Default);

        // The head shares the input arrays so that the index lookups inside the save methods
        // resolve.
        sHeadInfo head = new sHeadInfo();
        head.spawn_points = level_data.in_spawn_points;
        head.routes = level_data.in_routes;
        head.attack_points = level_data.in_attack_points;
        head.spawn_point_groups = level_data.in_spawn_point_groups;

        if (level_data.in_routes.Length > 0)
        {
            if (!save_route(writer, ref level_data.in_routes[0], ref head))
            {
                return false;
            }
        }

        if (level_data.in_level.spawnWaves.Length > 0)
        {
            // The per-item size computed by save_spawn_wave_item is discarded here.
            long size = 0;

            if (!save_spawn_wave_item(writer, ref level_data.in_level.spawnWaves[0], ref head, ref size))
                return false;
        }


        if (level_data.in_spawn_points.Length > 0)
        {
            if (!save_spawn_point(writer, ref level_data.in_spawn_points[0], ref head))
            {
                return false;
            }
        }

        // The length is the sum of at most one route, one wave and one spawn point record; attack
        // points and groups are not written.
        version = (int)stream.Length;

        return false;
    }

    public bool load_level_data(BinaryReader reader, out sLevelData level_data)
    {
        level_data = new sLevelData();

        level_data.out_spawn_points = null;
        level_data.out_spawn_wave_items = null;

        sHeadInfo head = new sHeadInfo();
        // The header comes first; BinaryReader throws EndOfStreamException if the stream ends
        // early.
        head.read(reader);

        // On mismatch nothing past the header is read and out_head stays null.
        if (head.version != MAP_VERSION)
        {
            FDebug.LogForDebug(String.Format("map version not match,({0}, {1})", head.version, MAP_VERSION));
            return false;
        }

        // Header counts size each array, and the section order must match save_level_data: routes,
        // attack points, spawn points, groups, waves.
        level_data.out_routes = new sRoute[head.route_num];
        for (int i = 0; i < head.route_num; i++)
        {
            // Every load_* method returns true, so results are not checked.
            load_route(reader, out level_data.out_routes[i]);
        }


        level_data.out_attack_points = new sAttackPoint[head.attack_point_num];
        for (int i = 0; i < head.attack_point_num; i++)
        {
            load_attack_point(reader, out level_data.out_attack_points[i]);
        }


        level_data.out_spawn_points = new sSpawnPoint[head.spawn_point_num];
        for (int i = 0; i < head.spawn_point_num; i++)
        {
            load_spawn_point(reader, out level_data.out_spawn_points[i]);      
        }


        level_data.out_spawn_point_groups = new sSpawnPointGroup[head.spawn_point_group_num];
        for (int i = 0; i < head.spawn_point_group_num; i++)
        {
            load_spawn_point_group(reader, out level_data.out_spawn_point_groups[i]);
        }


        level_data.out_spawn_wave_items = new sSpawnWaveItemData[head.spawn_wave_item_num];
        for (int i = 0; i < head.spawn_wave_item_num; i++)
        {
            load_spawn_wave_item(reader, out level_data.out_spawn_wave_items[i]);
        }

        // The header carries only the ints read from the file; its scene arrays are null.
        level_data.out_head = head;
        return true;
    }

    // 保存地图文件
    public bool save_level_data(BinaryWriter writer, ref sLevelData level_data, out sHeadInfo head)
    {
        // The header is built but not written here; the loader expects it in front of the sections
        // that follow.
        head = new sHeadInfo();
        head.version = MAP_VERSION;
        // A null input array counts as 0 and its section is skipped, which loads as an empty
        // array.
        head.spawn_point_num = level_data.in_spawn_points != null ? level_data.in_spawn_points.Length : 0;
        head.spawn_wave_item_num = level_data.in_level.spawnWaves != null ? level_data.in_level.spawnWaves.Length : 0;
        head.route_num = level_data.in_routes != null ? level_data.in_routes.Length : 0;
        head.attack_point_num = level_data.in_attack_points != null ? level_data.in_attack_points.Length : 0;
        head.spawn_point_group_num = level_data.in_spawn_point_groups != null ? level_data.in_spawn_point_groups.Length : 0;
        head.max_spawn_item_num = MAX_SPAWN_ITEM_NUM;
        head.max_route_node_num = MAX_ROUTE_NODE_NUM;

        // These must be set before any section, since every record resolves its references through
        // them.
        head.spawn_points = level_data.in_spawn_points;
        head.routes = level_data.in_routes;
        head.attack_points = level_data.in_attack_points;
        head.spawn_point_groups = level_data.in_spawn_point_groups;

        long size_start = 0;
        long size_end = 0;

        // save routes
        if (level_data.in_routes != null && level_data.in_routes.Length > 0)
        {
            // Positions bracket the section to get a per-record size. Example: 3 routes of 124
            // bytes move the position by 372, and "sRoute:124" is appended.
            size_start = writer.BaseStream.Position;
            for (int i = 0; i < level_data.in_routes.Length; i++)
            {
                if (!save_route(writer, ref level_data.in_routes[i], ref head))
                {
                    // The section message goes in front of whatever detail the nested save added.
                    head.error_info = String.Format("导出第{0}条路径出错\n", i) + head.error_info;
                    return false;
                }
            }

            size_end = writer.BaseStream.Position;
            head.error_info += String.Format("\nsRoute:{0}", ((size_end - size_start) / level_data.in_routes.Length));
        }

        // save attack points
        if (level_data.in_attack_points != null && level_data.in_attack_points.Length > 0)
        {
            size_start = writer.BaseStream.Position;
            for (int i = 0; i < level_data.in_attack_points.Length; i++)
            {
                // Stamps each attack point's scene object with an FAttackPointID whose ID is its
                // array index, adding the component when absent, so saving modifies the scene.
                FAttackPointID pid = level_data.in_attack_points[i].gameObject.GetComponent<FAttackPointID>();

                if (pid == null)
                {
                    pid = level_data.in_attack_points[i].gameObject.AddComponent<FAttackPointID>();
                }

                pid.ID = i;

                if (!save_attack_point(writer, ref level_data.in_attack_points[i], ref head))
                {
                    // Unlike the other sections, this replaces error_info instead of prefixing it.
                    head.error_info = String.Format("导出第{0}个攻击点出错, name={1}\n", i, level_data.in_attack_points[i].gameObject.name);
                    return false;
                }
            }

            size_end = writer.BaseStream.Position;
            head.error_info += String.Format("\nsAttackPoint:{0}", ((size_end - size_start) / level_data.in_attack_points.Length));
        }

        // save spawn points
        if (level_data.in_spawn_points != null && level_data.in_spawn_points.Length > 0)
        {
            size_start = writer.BaseStream.Position;
            for (int i = 0; i < level_data.in_spawn_points.Length; i++)
            {
                if (!save_spawn_point(writer, ref level_data.in_spawn_points[i], ref head))
                {
                    head.error_info = String.Format("导出第{0}个出生点出错\n", i)+head.error_info;
                    return false;
                }
            }

            size_end = writer.BaseStream.Position;
            head.error_info += String.Format("\nsSpawnPoint:{0}", ((size_end - size_start) / level_data.in_spawn_points.Length));
        }

        // save spawn points groups
        if (level_data.in_spawn_point_groups != null && level_data.in_spawn_point_groups.Length > 0)
        {
            size_start = writer.BaseStream.Position;
            for (int i = 0; i < level_data.in_spawn_point_groups.Length; i++)
            {
                if (!save_spawn_point_group(writer, ref level_data.in_spawn_point_groups[i], ref head))
                {
                    head.error_info = String.Format("导出第{0}个出生点组出错\n", i)+head.error_info;
                    return false;
                }
            }

            size_end = writer.BaseStream.Position;
            head.error_info += String.Format("\nsSpawnPointGroup:{0}", ((size_end - size_start) / level_data.in_spawn_point_groups.Length));
        }

        // save spawn wave items
        if (level_data.in_level.spawnWaves != null && level_data.in_level.spawnWaves.Length > 0)
        {
            size_start = writer.BaseStream.Position;

            // Each wave overwrites this, so the reported value comes from the last wave.
            long spawnItemSize = 0;
            for (Int32 i = 0; i < level_data.in_level.spawnWaves.Length; i++)
            {
                if (!save_spawn_wave_item(writer, ref level_data.in_level.spawnWaves[i], ref head, ref spawnItemSize))
                {
                    head.error_info = String.Format("导出第{0}个出兵信息出错\n", i)+head.error_info;
                    return false;
                }
            }

            head.error_info += String.Format("\nsSpawnItemData:{0}", spawnItemSize);

            size_end = writer.BaseStream.Position;
            // Average bytes per wave record, item slots and trailing event fields included.
            head.error_info += String.Format("\nsSpawnWaveItemData:{0}", ((size_end - size_start) / level_data.in_level.spawnWaves.Length));
        }

        return true;
    }

    /// <summary>
    /// Writes position (12 bytes), rotation (16), route index (4), then 20 attack-point index
    /// slots, 112 bytes in all.
    /// </summary>
    private bool save_spawn_point(BinaryWriter writer, ref FSpawnPoint spawn_point, ref sHeadInfo head)
    {
        save_vector(writer, spawn_point.transform.position);
        save_quaternion(writer, spawn_point.transform.rotation);

        // Stays -1 when there is no path or the path is not in head.routes.
        int routeIdx = -1;
        if (spawn_point.path != null)
        {
            routeIdx = head.get_route_idx(spawn_point.path.gameObject);
        }

        writer.Write(routeIdx);

        // Always 20 slots. Example: 3 attack points give 3 indexes, then 17 × -1; attack points
        // past the twentieth are not written.
        for (int i = 0; i < MAX_SPAWN_ATTACK_POINT_NUM; i++)
        {
            if (i < spawn_point.attackPoints.Length)
            {
                int attackPointIdx = head.get_attack_point_idx(spawn_point.attackPoints[i]);
                writer.Write(attackPointIdx);
            }
            else
            {
                writer.Write(-1);
            }
        }

        return true;
    }


    // 读取出生点
    private bool load_spawn_point(BinaryReader reader, out sSpawnPoint spawn_point)
    {
        // No count is stored for attack points, so -1 marks an empty slot, and also an attack
        // point that was not found.
        spawn_point = new sSpawnPoint();
        load_vector(reader, out spawn_point.position);
        load_quaternion(reader, out spawn_point.rotation);
        spawn_point.route_idx = reader.ReadInt32();
        spawn_point.attack_point_idxs = new int[MAX_SPAWN_ATTACK_POINT_NUM];
        for (int i = 0; i < MAX_SPAWN_ATTACK_POINT_NUM; i++)
        {
            spawn_point.attack_point_idxs[i] = reader.ReadInt32();
        }

        return true;
    }


    // 保存出生点组
    private bool save_spawn_point_group(BinaryWriter writer, ref FSpawnPointGroup spawn_point_group, ref sHeadInfo head)
    {
        // Writes the real count even above MAX_SPAWN_GROUP_POINT_NUM, then 10 slots. Example: 3
        // points give 3, their indexes, then 7 × -1, 44 bytes.
        writer.Write(spawn_point_group.spawnPoints.Length);
        for (int i = 0; i < MAX_SPAWN_GROUP_POINT_NUM; i++)
        {
            if (i < spawn_point_group.spawnPoints.Length)
            {             
                // Despite the variable name, this is an index into head.spawn_points.
                int attackPointIdx = head.get_spawn_point_idx(spawn_point_group.spawnPoints[i]);
                writer.Write(attackPointIdx);
            }
            else
            {
                writer.Write(-1);
            }
        }

        return true;
    }

    // 读取出生点组
    private bool load_spawn_point_group(BinaryReader reader, out sSpawnPointGroup spawn_point_group)
    {
        spawn_point_group = new sSpawnPointGroup();
        // The stored count can exceed the 10 slots read, since the writer does not clamp it.
        spawn_point_group.spawnPointNum = reader.ReadInt32();
        spawn_point_group.spawnPoints = new int[MAX_SPAWN_GROUP_POINT_NUM];
        for (int i = 0; i < MAX_SPAWN_GROUP_POINT_NUM; i++)
        {
            spawn_point_group.spawnPoints[i] = reader.ReadInt32();
        }

        return true;
    }

    // 保存路径
    private bool save_route(BinaryWriter writer, ref FRoute route, ref sHeadInfo head)
    {
        //在写入路径上的航点之前, 写入路径的航点数目

        
        writer.Write(route.waypoints.Length);
        // The count written above is the real length even beyond MAX_ROUTE_NODE_NUM, while only
        // the first ten positions are stored. Example: 2 waypoints give count 2, two positions and
        // eight zero vectors, 124 bytes.
        Vector3 overflowPoint = Vector3.zero;
        for (int i = 0; i < MAX_ROUTE_NODE_NUM; i++)
        {
            if (i < route.waypoints.Length)
            {
                save_vector(writer, route.waypoints[i].transform.position);
            }
            else
            {
                //这里补全机制的原因在于
                //  我们的航点编辑器设计：
                //	当一条路径上，航点数大于2个，而且所有航点不会共线（在3D空间），那么，我们认为这条路径，是折线路径。
	            //  当一条路径上，航点数目等于2个，那么，我们认为这条路径，是直线路径。
                //  所以，目前d导出机制做了一个补全检查，就是当一条路径上默认最多可以有10个航点，当前航点数量不够10个时，程序会补全到10个
                save_vector(writer, overflowPoint);
            }
        }

        return true;
    }


    // 读取单条路径
    private bool load_route(BinaryReader reader, out sRoute route)
    {
        route = new sRoute();
        // point_num is the only way to tell real points from padding, because a zero padding
        // vector looks the same as a real waypoint at the origin.
        route.point_num = reader.ReadInt32();
        route.points = new Vector3[MAX_ROUTE_NODE_NUM];
        for (int i = 0; i < MAX_ROUTE_NODE_NUM; i++)
        {
            load_vector(reader, out route.points[i]);
        }

        return true;
    }


    // 保存攻击点
    private bool save_attack_point(BinaryWriter writer, ref FAIAttackPosition attack_point, ref sHeadInfo head)
    {
        // 32 bytes: position, rotation, and the pose type cast to Int32.
        save_vector(writer, attack_point.transform.position);
        save_quaternion(writer, attack_point.transform.rotation);
        writer.Write((int)attack_point.attackPoseType);
        return true;
    }


    // 读取攻击点
    private bool load_attack_point(BinaryReader reader, out sAttackPoint ap)
    {
        ap = new sAttackPoint();
        load_vector(reader, out ap.p);
        load_quaternion(reader, out ap.q);
        ap.attack_pose_type = reader.ReadInt32();

        return true;
    }

    // 保存一条兵的刷新信息
    private bool save_spawn_wave_item(BinaryWriter writer, ref FTLSpawnWaveItem spawn_wave_item, ref sHeadInfo head, ref long spawnItemSize)
    {
        // This field order is the contract with load_spawn_wave_item. Bools become 1 or 0 as
        // Int32, and the reader expects 4-byte ints and floats in these positions.
        writer.Write(spawn_wave_item.incLevel);
        writer.Write(spawn_wave_item.isCheckFinish ? 1 : 0);
        writer.Write((Int32)spawn_wave_item.activeType);
        writer.Write(spawn_wave_item.killAllBeforeCurrentWave ? 1 : 0);
        writer.Write(spawn_wave_item.checkMaxAliveBotInScene);
        writer.Write(spawn_wave_item.maxRepeatCount);
        writer.Write(spawn_wave_item.waveDelay);
        writer.Write(spawn_wave_item.eventID);
        writer.Write(spawn_wave_item.maxReplenishCount);

        // Padding slots are serialized from this freshly constructed item, so they carry its
        // default values, with references resolved through the same lookups.
        FTLSpawnItem empty_spawn_item = new FTLSpawnItem();
        // The real count is written even above MAX_SPAWN_ITEM_NUM; only the first 16 items are
        // saved.
        writer.Write(spawn_wave_item.spawnItems.Length);
        long start = writer.BaseStream.Position;
        for (int i = 0; i < MAX_SPAWN_ITEM_NUM; i++)
        {
            if (i < spawn_wave_item.spawnItems.Length)
            {
                if (!save_spawn_item(writer, ref spawn_wave_item.spawnItems[i], ref head))
                {
                    head.error_info = String.Format("第{0}个出兵模板导出错误\n", i)+head.error_info;
                    return false;
                }
            }
            else
            {
                // Its result is ignored for padding slots.
                save_spawn_item(writer, ref empty_spawn_item, ref head);
            }   
        }

        long end = writer.BaseStream.Position;
        // Size of one item slot. Example: 640 bytes over 16 slots gives 40, which is one float and
        // nine Int32 values as load_spawn_item reads them.
        spawnItemSize = (end - start)/ MAX_SPAWN_ITEM_NUM;

        // The queue mode and the four event groups come after the whole item block.
        writer.Write((Int32)spawn_wave_item.spawnQueueMode);

        writer.Write(spawn_wave_item.eventIDOnWaveStart);
        writer.Write(spawn_wave_item.notifyPlayerMoveOnWaveStart ? 1 : 0);
        writer.Write(spawn_wave_item.notifyPlayerMoveOnWaveStartDeleyTime);

        writer.Write(spawn_wave_item.eventIDOnWaveFinish);
        writer.Write(spawn_wave_item.notifyPlayerMoveOnWaveFinish ? 1 : 0);
        writer.Write(spawn_wave_item.notifyPlayerMoveOnWaveFinishDeleyTime);

        writer.Write(spawn_wave_item.eventIDOnWaveAllDied);
        writer.Write(spawn_wave_item.notifyPlayerMoveOnWaveAllDied ? 1 : 0);
        writer.Write(spawn_wave_item.notifyPlayerMoveOnWaveAllDiedDeleyTime);

        writer.Write(spawn_wave_item.eventIDOnAllDied);
        writer.Write(spawn_wave_item.notifyPlayerMoveOnAllDied ? 1 : 0);
        writer.Write(spawn_wave_item.notifyPlayerMoveOnAllDiedDeleyTime);
 
        return true;
    }


    // 读取一条兵的出兵信息
    private bool load_spawn_wave_item(BinaryReader reader, out sSpawnWaveItemData spawn_wave_item)
    {
        spawn_wave_item = new sSpawnWaveItemData();
        spawn_wave_item.inc_level = reader.ReadInt32();
        spawn_wave_item.is_check_finish = reader.ReadInt32();
        spawn_wave_item.active_type = reader.ReadInt32();
        spawn_wave_item.kill_all_before_cur_wave = reader.ReadInt32();
        spawn_wave_item.max_alive_bot_in_scene = reader.ReadInt32();
        spawn_wave_item.max_repeate_count = reader.ReadInt32();
        spawn_wave_item.wave_delay_time = reader.ReadSingle();
        spawn_wave_item.event_id = reader.ReadInt32();
        spawn_wave_item.max_replenish_count = reader.ReadInt32();

        // spawn_item_num is the real count, but all 16 slots are read, so later entries hold the
        // padding values.
        spawn_wave_item.spawn_item_num = reader.ReadInt32();
        spawn_wave_item.spawn_items = new sSpawnItemData[MAX_SPAWN_ITEM_NUM];
        for (int i = 0; i < MAX_SPAWN_ITEM_NUM; i++)
        {
            load_spawn_item(reader, out spawn_wave_item.spawn_items[i]);
        }

        spawn_wave_item.spawn_queue_type = reader.ReadInt32();

        spawn_wave_item.event_id_wave_start = reader.ReadInt32();
        spawn_wave_item.notify_player_move_wave_start = reader.ReadInt32();
        spawn_wave_item.delay_time_player_move_wave_start = reader.ReadSingle();

        spawn_wave_item.event_id_wave_finish = reader.ReadInt32();
        spawn_wave_item.notify_player_move_wave_finish = reader.ReadInt32();
        spawn_wave_item.delay_time_player_move_wave_finish = reader.ReadSingle();

        spawn_wave_item.event_id_wave_all_died = reader.ReadInt32();
        spawn_wave_item.notify_player_move_wave_all_died = reader.ReadInt32();
        spawn_wave_item.delay_time_player_move_wave_all_died = reader.ReadSingle();

        spawn_wave_item.event_id_all_died = reader.ReadInt32();
        spawn_wave_item.notify_player_move_all_died = reader.ReadInt32();
        spawn_wave_item.delay_time_player_move_all_died = reader.ReadSingle();

        return true;
    }

    // 保存一个出兵描述项
    private bool save_spawn_item(BinaryWriter writer, ref FTLSpawnItem spawn_item, ref sHeadInfo head)
    {
        // One float then nine Int32 values, in the order load_spawn_item reads them.
        writer.Write(spawn_item.delaySpawnInterval);
        // -1 when spawnPos is not in head.spawn_points.
        int idx = head.get_spawn_point_idx(spawn_item.spawnPos);
        writer.Write(idx);		//出生点id
        writer.Write((Int32)spawn_item.pawnType);		//小兵类型
        writer.Write(spawn_item.npcResId);		//兵的本地模型编号
        writer.Write(spawn_item.autoRespawn? 1 : 0);		//死后自动复活
        writer.Write(spawn_item.maxRespawnCount);		//最大可复活次数
        writer.Write(spawn_item.deadTriggerEvent);		//死亡后，需要触发event的event编号
		writer.Write(spawn_item.userTag); //出兵模板的用户自定义的标签
        // -1 when the group is not in head.spawn_point_groups.
        int idxGroup = head.get_spawn_point_group_idx(spawn_item.spawnPointGroup);
        writer.Write(idxGroup);//出生点组索引
        writer.Write(spawn_item.npcPoolId);//npc池ID
        return true;
    }


    // 读取一个出兵描述项
    private bool load_spawn_item(BinaryReader reader, out sSpawnItemData spawn_item)
    {
        // Field order must match save_spawn_item exactly, or every later field shifts.
        spawn_item = new sSpawnItemData();
        spawn_item.delay_spawn_interval = reader.ReadSingle();
        spawn_item.spawn_point_id = reader.ReadInt32();
        spawn_item.pawn_type = reader.ReadInt32();
        spawn_item.npc_res_id = reader.ReadInt32();
        spawn_item.is_auto_respawn = reader.ReadInt32();
        spawn_item.max_respawn_count = reader.ReadInt32();
        spawn_item.dead_trigger_event_id = reader.ReadInt32();
        spawn_item.user_tag = reader.ReadInt32();
        spawn_item.spawn_point_group_id = reader.ReadInt32();
        spawn_item.npc_pool_id = reader.ReadInt32();

        return true;
    }


    /// <summary>
    /// Three floats, x, y, z, 12 bytes; load_vector reads them in the same order.
    /// </summary>
    private void save_vector(BinaryWriter writer, Vector3 v)
    {
        writer.Write(v.x);
        writer.Write(v.y);
        writer.Write(v.z);
    }

    private void load_vector(BinaryReader reader, out Vector3 v)
    {
        v = new Vector3();
        v.x = reader.ReadSingle();
        v.y = reader.ReadSingle();
        v.z = reader.ReadSingle();
    }

    /// <summary>
    /// Stored as x, y, z, w, 16 bytes; load_quaternion must use the same order.
    /// </summary>
    private void save_quaternion(BinaryWriter writer, Quaternion q)
    {
        writer.Write(q.x);
        writer.Write(q.y);
        writer.Write(q.z);
        writer.Write(q.w);
    }

    private void load_quaternion(BinaryReader reader, out Quaternion q)
    {
        q = new Quaternion();
	    q.x = reader.ReadSingle();
        q.y = reader.ReadSingle();
        q.z = reader.ReadSingle();
        q.w = reader.ReadSingle();
    }
}
