/*
 * Builds text debug commands that start with "##", wraps each one in a CSGMC request and sends it
 * to the server, using FMatchMsgManager for "##pve" and "##pvp" commands and FNetMsgManager for
 * all others. A lazily created singleton makes the registrations when it is built: it attaches to
 * the root event dispatcher for FE_GMResponse and registers HandleGMRsp for MSGID_GM_RES. Because
 * of this, the first read of Instance is what wires up both listeners. Batch helpers such as
 * OnReqGMOperation and ReqGM_BeTheGod push fixed command lists through SendGMCmd one request at a
 * time. A role-data handler merges weapons and prop counts into StorageModule, and two native
 * imports report Mono heap figures.
 */
using System;
using protocol;
using tdrStruct;
using tsf4g_tdr_csharp;
using UnityEngine;

/// <summary>
/// Implementing IEventListener lets the root dispatcher call GetListenerPriority and OnFireEvent
/// for every key listed in eventKeyArray.
/// </summary>
public class FGMManager : IEventListener
{
    /// <summary>
    /// Both registrations run inside the constructor, so every new FGMManager makes these calls
    /// again, and not only the one stored by Instance.
    /// </summary>
    public FGMManager()
    {
        AttachEvent();
        AttachNetEvent();
    }

    /// <summary>
    /// Stays null until the first read of Instance, which creates the object and runs the
    /// registrations in the constructor.
    /// </summary>
    private static FGMManager m_pInstance = null;

    public static FGMManager Instance
    {
        // The null check and the assignment happen in one getter call, so the first caller pays
        // for construction and every later caller gets the same object.
        get
        {
            if (m_pInstance == null)
            {
                m_pInstance = new FGMManager();
            }

            return m_pInstance;
        }
    }

    /// <summary>
    /// SendGMCmd drops any command that doesn't begin with this prefix, with one exception: the
    /// exact text "clearlocaldata", which is handled on the client.
    /// </summary>
    public const string GMHead = "##";

    /// <summary>
    /// This prefix also begins with GMHead, so "##pve..." commands pass the prefix check first and
    /// are then sent through FMatchMsgManager instead of FNetMsgManager.
    /// </summary>
    public const string PveSrvGMHead = "##pve";

    /// <summary>
    /// The PvE prefix gets the same treatment. Any text that begins with "##pvp", including
    /// something like "##pvpx", goes to the match connection.
    /// </summary>
    public const string PvpSrvGMHead = "##pvp";

    //全部解锁
    string[] GMBeTheGod = { "##unlockall", "##unlockplaylist", "##addres gem 500000", "##addres gold 500000", "##giveitem 3011 9999", "##giveitem 3021 9999", "##giveitem 3031 9999", "##giveitem 3041 9999", "##giveitem 3131 9999", "##giveitem 3051 9999", "##giveitem 3052 9999", "##giveitem 3053 9999", "##giveitem 3061 9999", "##giveitem 3062 9999", "##giveitem 3063 9999", "##giveitem 3071 9999", "##giveitem 3072 9999", "##giveitem 3073 9999", "##giveitem 3081 9999", "##giveitem 3091 9999", "##giveitem 3101 9999", "##giveitem 3111 9999", "##giveitem 3121 9999", "##giveitem 3141 9999", "##giveitem 3142 9999", "##giveitem 3051 9999", "##giveitem 3052 9999", "##giveitem 3053 9999", "##giveitem 3061 9999", "##giveitem 3062 9999", "##giveitem 3063 9999", "##giveitem 3071 9999", "##giveitem 3072 9999", "##giveitem 3073 9999", "##giveitem 4011 9999", "##giveitem 4012 9999", "##giveitem 4013 9999", "##giveitem 4014 9999", "##giveitem 4015 9999", "##giveitem 4016 9999", "##giveitem 4017 9999", "##giveitem 4018 9999", "##giveitem 4019 9999", "##giveitem 4020 9999", "##giveitem 4021 9999", "##giveitem 4022 9999", "##giveitem 4023 9999", "##giveitem 4024 9999", "##giveitem 4025 9999", "##giveitem 4026 9999", "##giveitem 4027 9999", "##giveitem 4028 9999", "##giveitem 4029 9999", "##giveitem 4030 9999", "##giveitem 4031 9999", "##giveitem 4032 9999", "##giveitem 4033 9999", "##giveitem 4034 9999", "##giveitem 4035 9999", "##giveitem 4036 9999", "##giveitem 4037 9999", "##giveitem 4038 9999", "##giveitem 4039 9999", "##giveitem 4040 9999", "##giveitem 4041 9999", "##giveitem 4042 9999", "##giveitem 4043 9999", "##giveitem 4044 9999", "##giveitem 4045 9999", "##giveitem 4046 9999", "##giveitem 4047 9999", "##giveitem 4048 9999", "##giveitem 4049 9999", "##giveitem 4050 9999", "##giveitem 4051 9999", "##giveitem 4052 9999", "##giveitem 4053 9999", "##giveitem 4054 9999", "##giveitem 4055 9999", "##giveitem 4056 9999", "##giveitem 4057 9999", "##giveitem 4058 9999", "##giveitem 4059 9999", "##giveitem 4060 9999", "##giveitem 4061 9999", "##giveitem 4062 9999", "##giveitem 4063 9999", "##giveitem 4064 9999", "##giveitem 4065 9999", "##giveitem 4066 9999", "##giveitem 4077 9999", "##giveitem 4078 9999", "##giveitem 4079 9999", "##giveitem 4080 9999", "##giveitem 4081 9999", "##giveitem 4082 9999", "##giveitem 4083 9999", "##giveitem 4084 9999", "##giveitem 4085 9999", "##giveitem 4086 9999", "##giveitem 4087 9999", "##giveitem 4088 9999", "##giveitem 4089 9999", "##giveitem 4090 9999", "##giveitem 4091 9999", "##giveitem 4092 9999", "##giveitem 4093 9999", "##giveitem 4094 9999", "##giveitem 4095 9999", "##giveitem 4096 9999", "##giveitem 4097 9999", "##giveitem 4098 9999", "##giveitem 4099 9999", "##giveitem 4100 9999", "##giveitem 4101 9999", "##giveitem 4102 9999", "##giveitem 4103 9999", "##giveitem 4104 9999", "##giveitem 4105 9999", "##giveitem 4106 9999", "##giveitem 4107 9999", "##giveitem 4108 9999", "##giveitem 4109 9999", "##giveitem 4110 9999", "##giveitem 4111 9999", "##giveitem 4112 9999", "##giveitem 4113 9999", "##giveitem 4114 9999", "##giveitem 4115 9999", "##giveitem 4116 9999", "##giveitem 4127 9999", "##giveitem 4128 9999", "##giveitem 4129 9999", "##giveitem 4130 9999", "##giveitem 4131 9999", "##giveitem 4132 9999", "##giveitem 4133 9999", "##giveitem 4134 9999", "##giveitem 4135 9999", "##giveitem 4136 9999", "##giveitem 4137 9999", "##giveitem 4138 9999", "##giveitem 4139 9999", "##giveitem 4140 9999", "##giveitem 4141 9999", "##giveitem 4142 9999", "##giveitem 4143 9999", "##giveitem 4144 9999", "##giveitem 4145 9999", "##giveitem 4146 9999", "##giveitem 4147 9999", "##giveitem 4148 9999", "##giveitem 4149 9999", "##giveitem 4150 9999", "##giveitem 4151 9999", "##giveitem 4152 9999", "##giveitem 4153 9999", "##giveitem 4154 9999", "##giveitem 4155 9999", "##giveitem 4156 9999", "##giveitem 4157 9999", "##giveitem 4158 9999", "##giveitem 4159 9999", "##giveitem 4160 9999", "##giveitem 4161 9999", "##giveitem 4162 9999", "##giveitem 4163 9999", "##giveitem 4164 9999", "##giveitem 4165 9999", "##giveitem 4166 9999", "##giveitem 4177 9999", "##giveitem 4178 9999", "##giveitem 4179 9999", "##giveitem 4180 9999", "##giveitem 4181 9999", "##giveitem 4182 9999", "##giveitem 4183 9999", "##giveitem 4184 9999", "##giveitem 4185 9999", "##giveitem 4186 9999", "##giveitem 4187 9999", "##giveitem 4188 9999", "##giveitem 4189 9999", "##giveitem 4190 9999", "##giveitem 4191 9999", "##giveitem 4192 9999", "##giveitem 4193 9999", "##giveitem 4194 9999", "##giveitem 4195 9999", "##giveitem 4196 9999", "##giveitem 4197 9999", "##giveitem 4198 9999", "##giveitem 4199 9999", "##giveitem 4200 9999", "##giveitem 4201 9999", "##giveitem 4202 9999", "##giveitem 4203 9999", "##giveitem 4204 9999", "##giveitem 4205 9999", "##giveitem 4206 9999", "##giveitem 4207 9999", "##giveitem 4208 9999", "##giveitem 4209 9999", "##giveitem 4210 9999", "##giveitem 4211 9999", "##giveitem 4212 9999", "##giveitem 4213 9999", "##giveitem 4214 9999", "##giveitem 4215 9999", "##giveitem 4216 9999", "##giveitem 5011 9999", "##giveitem 5012 9999", "##giveitem 5013 9999", "##giveitem 5014 9999", "##giveitem 5015 9999", "##giveitem 5021 9999", "##giveitem 5022 9999", "##giveitem 5023 9999", "##giveitem 5024 9999", "##giveitem 5025 9999", "##giveitem 5031 9999", "##giveitem 5032 9999", "##giveitem 5033 9999", "##giveitem 5034 9999", "##giveitem 5035 9999", "##giveitem 5041 9999", "##giveitem 5042 9999", "##giveitem 5043 9999", "##giveitem 5044 9999", "##giveitem 5045 9999", "##giveitem 5051 9999", "##giveitem 5052 9999", "##giveitem 5053 9999", "##giveitem 5054 9999", "##giveitem 5055 9999", "##giveitem 5061 9999", "##giveitem 5062 9999", "##giveitem 5063 9999", "##giveitem 5064 9999", "##giveitem 5065 9999", "##giveitem 5071 9999", "##giveitem 5072 9999", "##giveitem 5073 9999", "##giveitem 5074 9999", "##giveitem 5075 9999", "##giveitem 5081 9999", "##giveitem 5082 9999", "##giveitem 5083 9999", "##giveitem 5084 9999", "##giveitem 5085 9999", "##giveitem 5091 9999", "##giveitem 5092 9999", "##giveitem 5093 9999", "##giveitem 5094 9999", "##giveitem 5095 9999", "##giveitem 5101 9999", "##giveitem 5102 9999", "##giveitem 5103 9999", "##giveitem 5104 9999", "##giveitem 5105 9999", "##giveitem 5111 9999", "##giveitem 5112 9999", "##giveitem 5113 9999", "##giveitem 5114 9999", "##giveitem 5115 9999", "##giveitem 5121 9999", "##giveitem 5122 9999", "##giveitem 5123 9999", "##giveitem 5124 9999", "##giveitem 5125 9999", "##giveitem 5131 9999", "##giveitem 5132 9999", "##giveitem 5133 9999", "##giveitem 5134 9999", "##giveitem 5135 9999", "##giveitem 5141 9999", "##giveitem 5142 9999", "##giveitem 5143 9999", "##giveitem 5144 9999", "##giveitem 5145 9999", "##giveitem 5151 9999", "##giveitem 5152 9999", "##giveitem 5153 9999", "##giveitem 5154 9999", "##giveitem 5155 9999", "##giveitem 5161 9999", "##giveitem 5162 9999", "##giveitem 5163 9999", "##giveitem 5164 9999", "##giveitem 5165 9999", "##giveitem 5171 9999", "##giveitem 5172 9999", "##giveitem 5173 9999", "##giveitem 5174 9999", "##giveitem 5175 9999", "##giveitem 5181 9999", "##giveitem 5182 9999", "##giveitem 5183 9999", "##giveitem 5184 9999", "##giveitem 5185 9999", "##giveitem 5191 9999", "##giveitem 5192 9999", "##giveitem 5193 9999", "##giveitem 5194 9999", "##giveitem 5195 9999", "##giveitem 5201 9999", "##giveitem 5202 9999", "##giveitem 5203 9999", "##giveitem 5204 9999", "##giveitem 5205 9999", "##giveitem 5211 9999", "##giveitem 5212 9999", "##giveitem 5213 9999", "##giveitem 5221 9999", "##giveitem 5222 9999", "##giveitem 5223 9999", "##giveitem 5224 9999", "##giveitem 5225 9999", "##giveitem 5231 9999", "##giveitem 5232 9999", "##giveitem 5233 9999", "##giveitem 5234 9999", "##giveitem 5235 9999", "##giveitem 5241 9999", "##giveitem 5242 9999", "##giveitem 5243 9999", "##giveitem 5244 9999", "##giveitem 5245 9999", "##giveitem 5251 9999", "##giveitem 5252 9999", "##giveitem 5253 9999", "##giveitem 5254 9999", "##giveitem 5255 9999", "##giveitem 5261 9999", "##giveitem 5262 9999", "##giveitem 5263 9999", "##giveitem 5264 9999", "##giveitem 5265 9999", "##giveitem 5271 9999", "##giveitem 5272 9999", "##giveitem 5273 9999", "##giveitem 5274 9999", "##giveitem 5275 9999", "##giveitem 5281 9999", "##giveitem 5282 9999", "##giveitem 5283 9999", "##giveitem 5284 9999", "##giveitem 5285 9999", "##giveitem 5291 9999", "##giveitem 5292 9999", "##giveitem 5293 9999", "##giveitem 5294 9999", "##giveitem 5295 9999", "##giveitem 8011 9999", "##giveitem 8012 9999", "##giveitem 8013 9999", "##giveitem 8014 9999", "##giveitem 8015 9999", "##giveitem 8021 9999", "##giveitem 8022 9999", "##giveitem 8023 9999", "##giveitem 8024 9999", "##giveitem 8025 9999", "##giveitem 8031 9999", "##giveitem 8032 9999", "##giveitem 8033 9999", "##giveitem 8034 9999", "##giveitem 8035 9999", "##giveitem 8041 9999", "##giveitem 8042 9999", "##giveitem 8043 9999", "##giveitem 8044 9999", "##giveitem 8045 9999", "##giveitem 8051 9999", "##giveitem 8052 9999", "##giveitem 8053 9999", "##giveitem 8054 9999", "##giveitem 8055 9999", "##addmail 标题 正文 2 201001 1 1019", "##addmail 标题 正文 2 201002 1 1019", "##addmail 标题 正文 2 202001 1 1019", "##addmail 标题 正文 2 202002 1 1019", "##addmail 标题 正文 2 202003 1 1019", "##addmail 标题 正文 2 203001 1 1019", "##addmail 标题 正文 2 203002 1 1019", "##addmail 标题 正文 2 203003 1 1019", "##addmail 标题 正文 2 204001 1 1019", "##addmail 标题 正文 2 204002 1 1019", "##addmail 标题 正文 2 205003 1 1019", "##addmail 标题 正文 2 205004 1 1019", "##addmail 标题 正文 2 205005 1 1019", "##giveweapon 101002 60", "##giveweapon 101005 60", "##giveweapon 101011 60", "##giveweapon 101018 60", "##giveweapon 101020 60", "##giveweapon 102007 60", "##giveweapon 102011 60", "##giveweapon 102016 60", "##giveweapon 103003 60", "##giveweapon 103006 60", "##giveweapon 103007 60", "##giveweapon 103015 60", "##giveweapon 104013 60", "##giveweapon 104016 60", "##giveweapon 104017 60" };

    /// <summary>
    /// AttachEvent and DetachEvent both loop over this array. A key added here is attached and
    /// detached automatically, but it also needs a case in OnFireEvent before it does anything.
    /// </summary>
    private uint[] eventKeyArray = new uint[]
    {
        FEventDefine.FE_GMResponse,
    };

    /// <summary>
    /// Does nothing; all registration already happened in the constructor.
    /// </summary>
    public void Init()
    {
    }

    /// <summary>
    /// 监听事件
    /// </summary>
    public void AttachEvent()
    {
        // Each key is attached separately, with this instance as the listener.
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    /// <summary>
    /// Registers HandleGMRsp as the handler for GM response messages from the main network manager.
    /// </summary>
    public void AttachNetEvent()
    {
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)MsgID.MSGID_GM_RES, HandleGMRsp);
    }

    /// <summary>
    /// 取消监听事件
    /// </summary>
    public virtual void DetachEvent()
    {
        // Only removes the dispatcher listeners; the network handler registered in AttachNetEvent
        // stays registered after this runs.
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }

    /// <summary>
    /// Returns the same priority, 0, for every key.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// The FE_GMResponse case is empty, so the method does no work for any key and returns false
    /// for every event.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        uint k = key;
        switch (k)
        {
            case FEventDefine.FE_GMResponse:
                {
                    break;
                }

        }
        return false;
    }

    /// <summary>
    /// Sends fourteen fixed commands in this order, each as its own request. None of them starts
    /// with "##pve" or "##pvp", so all of them go through FNetMsgManager.
    /// </summary>
    public void OnReqGMOperation()
    {
        FDebug.Log("[FGMManager]::OnReqGMOperation");
        SendGMCmd("##giveitem 101001 1");
        SendGMCmd("##giveitem 101002 1");
        SendGMCmd("##giveitem 101003 1");
        SendGMCmd("##giveitem 101004 1");
        // The same item id is sent three times with different amounts (50, 10, 2), which makes
        // three separate server requests.
        SendGMCmd("##giveitem 3051 50");
        SendGMCmd("##giveitem 3051 10");
        SendGMCmd("##giveitem 3051 2");
        SendGMCmd("##giveitem 5061 5");
        SendGMCmd("##giveitem 5071 2");
        SendGMCmd("##giveitem 5081 5");
        SendGMCmd("##giveitem 5091 2");
        SendGMCmd("##giveitem 5101 5");
        SendGMCmd("##giveitem 5111 2");
        SendGMCmd("##addres gold 1000000");
    }

    /// <summary>
    /// The checks run in a fixed order: null or empty input is ignored, then the local-only
    /// "clearlocaldata" command, then the "##" prefix test, then the choice of connection. For
    /// example, "giveitem 1" is dropped, "##giveitem 3051 50" goes to FNetMsgManager, and "##pvp x"
    /// goes to FMatchMsgManager.
    /// </summary>
    public void SendGMCmd(string cmd)
    {

        if (string.IsNullOrEmpty(cmd))
        {
            return;
        }

        // string.Equals here is an exact, case-sensitive ordinal match, so "##clearlocaldata" does
        // not take this branch; it passes the prefix check and is sent to the server like any
        // other command.
        if (cmd.Equals("clearlocaldata"))
        {
            // Wipes every PlayerPrefs key on this device and returns at once, so no request is
            // built or sent for this command.
            PlayerPrefs.DeleteAll();
            return;
        }

        if (string.IsNullOrEmpty(cmd) || !cmd.StartsWith(GMHead))
        {
            return;
        }

        CSGMC req = new CSGMC();
        if (req == null)
        {
            return;
        }

        // The whole command string, prefix included, is converted by FTableMgr.StringToBytes into
        // the request's byte field.
        req.szGMStr = FTableMgr.StringToBytes(cmd);

        // The PvP and PvE prefixes are tested before the general case. Any "##" command that
        // doesn't match either of them falls through to the main connection.
        if (cmd.StartsWith(PvpSrvGMHead) || cmd.StartsWith(PveSrvGMHead))
        {
            FMatchMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_GM_REQ, req);
        }
        else
        {
            FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_GM_REQ, req);
        }
    }

    /// <summary>
    /// Logs the message id and returns true without reading anything from pkg.
    /// </summary>
    protected bool HandleGMRsp(ushort msgID, ref CSMsgBody pkg)
    {
        FDebug.Log("[FGMManager]::HandleGMRsp msgID = " + msgID);

        return true;
    }

    /// <summary>
    /// Returns false when the message id isn't MSGID_UPDATE_ROLE_DATA or the payload is null.
    /// Otherwise it returns true, even when some props are skipped.
    /// </summary>
    protected bool HandleUpdateRoleDataRsp(ushort msgID, ref CSMsgBody pkg)
    {
        if (msgID != (ushort)MsgID.MSGID_UPDATE_ROLE_DATA)
        {
            return false;
        }

        FDebug.Log("[FGMManager]::HandleUpdateRoleDataRsp msgID = " + msgID);
        CSUpdateRoleData data = pkg.stUpdateRoleData;
        if (data == null)
        {
            return false;
        }

        FWeaponProp weapon = null;
        // Only the first iWeaponCount entries of astWeapons are read. Each one becomes a fresh
        // FWeaponProp that is handed to StorageModule.ModifyWeaponInfo.
        for (int i = 0; i < data.iWeaponCount; i++)
        {
            weapon = new FWeaponProp();
            weapon.SetWeaponInfo(data.astWeapons[i]);
            StorageModule.Instance.ModifyWeaponInfo(weapon);
        }

        {
            // These locals are reused on every pass of the prop loop and are reassigned before
            // they are read.
            FBaseProp propItem = null;
            ResItemInfo itemInfo = null;
            int type = -1;
            int resID = 0;
            // Reads the first iPropNum entries of astPropItems. Each entry's resID picks its item
            // description, and that description's iType picks the storage category.
            for (int i = 0; i < data.iPropNum; i++)
            {
                resID = data.astPropItems[i].wResID;
                // An id with no record in itemDescTable is logged and skipped, and the rest of the
                // entries are still processed.
                itemInfo = FTableMgr.Instance.itemDescTable.FindRecord(resID);
                if (itemInfo == null)
                {
                    FDebug.Log("[FGMManager]::HandleUpdateRoleDataRsp itemInfo is null! resID = " + resID);
                    continue;
                }

                type = itemInfo.iType;
                // Only fragment, extract and consumable types are stored. Any other type falls to
                // the default case and is ignored without a log.
                switch (type)
                {
                    case (int)EPropType.EPT_FRAGMENT:
                        {
                            // Prop counts are merged, not replaced. If a fragment is already
                            // stored with count 3 and wNum is 5, the stored count becomes 8. If no
                            // fragment is stored yet, a new one starts at wNum and is registered
                            // through ModifyFragileInfo.
                            propItem = StorageModule.Instance.GetFragileInfo(resID);
                            if (propItem == null)
                            {
                                propItem = new FFragileProp();
                                propItem.count = data.astPropItems[i].wNum;
                                propItem.resID = resID;
                                StorageModule.Instance.ModifyFragileInfo((FFragileProp)propItem);
                            }
                            else
                            {
                                // Adds to the object returned by GetFragileInfo directly; no
                                // Modify call follows in this branch.
                                propItem.count += data.astPropItems[i].wNum;
                            }
                        }
                        break;
                    case (int)EPropType.EPT_EXTRACT:
                        {
                            // Extract-type props use the material store with the same pattern:
                            // create and register on first sight, otherwise add wNum to the
                            // existing count.
                            propItem = StorageModule.Instance.GetMaterialInfo(resID);
                            if (propItem == null)
                            {
                                propItem = new FMaterialProp();
                                propItem.count = data.astPropItems[i].wNum;
                                propItem.resID = resID;
                                StorageModule.Instance.ModifyMaterialInfo((FMaterialProp)propItem);
                            }
                            else
                            {
                                propItem.count += data.astPropItems[i].wNum;
                            }
                        }
                        break;
                    case (int)EPropType.EPT_CONSUM:
                        {
                            // Consumables follow the same create-or-add pattern against the
                            // consume store.
                            propItem = StorageModule.Instance.GetConsumeInfo(resID);
                            if (propItem == null)
                            {
                                propItem = new FConsumeProp();
                                propItem.count = data.astPropItems[i].wNum;
                                propItem.resID = resID;
                                StorageModule.Instance.ModifyConsumeInfo((FConsumeProp)propItem);
                            }
                            else
                            {
                                propItem.count += data.astPropItems[i].wNum;
                            }
                        }
                        break;
                    default:
                        break;
                }
                
            }
        }
        return true;
    }

    /// <summary>
    /// The first request sets the active role's level. For example, a GID of 1234 produces
    /// "##setlevelbygid 1234 70". After that, every entry of GMBeTheGod is sent in array order.
    /// </summary>
    public void ReqGM_BeTheGod()
    {
        string process = "##setlevelbygid ";  
        // The GID is appended as decimal text, followed by the fixed level argument " 70".
        int gid = FRoleManager.Instance.GetActiveRoleGID();
        process += gid;
        process += " 70";
        Instance.SendGMCmd(process);

        // This client-side flag is set right after the first request is handed off. It does not
        // wait for a server reply, and HandleGMRsp never reads one.
        FGlobalMiscData.Instance.isUnlockLevel = true;

        //解锁全部
        for (int i = 0; i < GMBeTheGod.Length; i++)
        {
            // Each array entry is a separate call to SendGMCmd, so every entry passes the same
            // checks and connection choice as a single command.
            Instance.SendGMCmd(GMBeTheGod[i]);
        }
    }

    /// <summary>
    /// 获取mono已使用的内存
    /// </summary>
    [System.Runtime.InteropServices.DllImport("mono", EntryPoint = "mono_gc_get_used_size")]
    public static extern Int64 mono_gc_get_used_size();

    /// <summary>
    /// Calls the native mono_gc_get_used_size export from the "mono" library. If that library or
    /// export can't be loaded at runtime, the P/Invoke call throws instead of returning a value.
    /// </summary>
    public Int64 MonoGcGetUsedSize()
    {
        return FGMManager.mono_gc_get_used_size();
    }

    /// <summary>
    /// 获取mono堆大小
    /// </summary>
    [System.Runtime.InteropServices.DllImport("mono", EntryPoint = "mono_gc_get_heap_size")]
    public static extern Int64 mono_gc_get_heap_size();

    /// <summary>
    /// Returns the Mono heap size through the native mono_gc_get_heap_size import, with the same
    /// runtime loading requirement as the used-size wrapper.
    /// </summary>
    public Int64 MonoGcGetHeapSize()
    {
        return FGMManager.mono_gc_get_heap_size();
    }
}
