/*
 * Plain holders for role battle health and skill cooldowns, drop limits, damage totals and
 * hired-friend data, filled through constructors or public fields.
 */
using protocol;
//战斗角色保存类
public class FEpdtRoleBattle {
    public int health;
    public int maxHealth;
    public ParallelAttrStateData skillCD;
    public FEpdtRoleBattle(int health, int maxHealth) {
        this.health = health;
        this.maxHealth = maxHealth;      
    }
    /// <summary>
    /// Each call replaces the single stored skillCD with data.
    /// </summary>
    public void SaveSkillCD(int id, ParallelAttrStateData data) {
        skillCD = data;
    }
}
//掉落上限类
public class FEpdtItemLimit {
    public int num;
    public FEpdtItemLimit(int num) {
        this.num = num;
    }
}
//角色战斗的统计类
public class FEpdtRoleReport {
    public int hurtHp;
    public FEpdtRoleReport(int hurt) {
        hurtHp = hurt;
    }
}
//雇佣好友类，用来存储TeamMemberDetail， FriendDetailRes
public class FEpdtHireFriend {
    public ulong gid;
    /// <summary>
    /// Starts as an empty instance, so it is non-null before any detail is assigned.
    /// </summary>
    public FriendDetailRes detail = new FriendDetailRes();
    public bool isHire;
    public TeamMemberDetail memberdetail = new TeamMemberDetail();
    public bool isBattle;
    public FEpdtHireFriend() {
    }
}
