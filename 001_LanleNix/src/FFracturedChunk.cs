/*
 * Handles one breakable piece of a fractured object. It counts down a damage threshold and a hit
 * threshold, and breaks once both reach zero. On breaking it makes the owning FFracturedObject
 * show its chunk model and record the chunk id, spawns an effect, plays a sound through the
 * parent's audio, breaks the chunks it supports, then destroys itself. SetOwner binds the owner
 * and scales the damage threshold.
 */
using UnityEngine;

public class FFracturedChunk : MonoBehaviour
{
    public GameObject[] supportedByChunks;          // 这个chunk解体时，这些chunk也会一起解体
    public GameObject brokenEffectTemplate;         // 爆炸时播放的特效    
    public AudioClip brokenSound;                   // 爆炸时播放的音效
    public string brokenSoundEvent;                 // 爆炸时播放的音效    
    public int brokenNeedDamage = 100;              // 必须达到一定的对其这部分碎块造成的伤害
    public int brokenNeedHitCount = 1;              //      或者达到一定的对其这部分碎块造成的“攻击”次数
    public float brokenSoundVolume = 1.0f;          // 爆炸声的音量
    public int chunkId;                             // 碎片编号

    private FFracturedObject parentObj;             // 保存所属的完整物体的引用方便通知他。
    private FPawn killer;
    private bool bBroken;

    private void Start()
    {
    }
    void OnDestroy()
    {
        ClearSounds();
    }

    // 清空AudioClip的引用
    private void ClearSounds()
    {
        Resources.UnloadAsset(brokenSound);
        brokenSound = null;
    }

    // 设置碎片的健康度
    public void SetOwner(FFracturedObject obj, float healthFactor)
    {
        parentObj = obj;
        // Scales the threshold, truncating toward zero: the default 100 with healthFactor 0.5
        // becomes 50.
        brokenNeedDamage = (int)(brokenNeedDamage * healthFactor);
    }

    public void TakeDamage(FPawn instigatedBy, int damage, Vector3 hitPosition)
    {
        if ( FSystemSetting.IsIgnoreAllDamage())
        {
            return;
        }

        killer = instigatedBy;

        brokenNeedDamage -= damage;
        brokenNeedHitCount--;

        // Both thresholds must be reached. With 100 damage and 1 hit needed, one 60-damage hit
        // leaves 40 and 0, so nothing breaks. A second 60-damage hit leaves -20 and -1, and the
        // chunk breaks.
        if (brokenNeedDamage <= 0 && brokenNeedHitCount <= 0)
        {
            DoDestruct(hitPosition);
        }
    }

    public void DoDestruct(bool bServerNotifyDied = false)
    {
        DoDestruct(transform.position, bServerNotifyDied);
    }

    // 执行解体操作
    private void DoDestruct(Vector3 hitPosition, bool bServerNotifyDied = false)
    {
        // In team games only a call with bServerNotifyDied set breaks the chunk, so local damage
        // alone stops here.
        if ( FGlobalMiscData.Instance.IsTeamGame() && !bServerNotifyDied )
        {
            return;
        }

        if (bBroken)
        {
            return;
        }
        // Set before anything else is notified, so a chain through supportedByChunks that leads
        // back here returns at the check above.
        bBroken = true;

        if (parentObj != null)
        {
            parentObj.HideIntactModel();
            parentObj.OnChunkBroken(chunkId);
        }

        // 显示一个爆炸效果
        if (brokenEffectTemplate != null)
        {
            FPoolUtils.Spawn(brokenEffectTemplate, hitPosition, Quaternion.Euler(Vector3.up), EPoolType.Default);
        }

        if (brokenSound != null && FGlobalMiscData.IsPlaySound && transform.parent && transform.parent.audio && !transform.parent.audio.isPlaying)
        {
            transform.parent.audio.PlayOneShot(brokenSound);
        }

        // Supported chunks are broken with bServerNotifyDied false, so in team games the cascade
        // stops at them.
        for (int i = 0; i < supportedByChunks.Length; ++i)
        {
            if (supportedByChunks[i] != null)
            {
                FFracturedChunk chunk = supportedByChunks[i].GetComponent<FFracturedChunk>();
                if (chunk != null && chunk != this)
                {
                    chunk.DoDestruct(false);
                }
            }
        }

        Destroy(gameObject, 0.01f);     
    }

    public int GetTeamNum()
    {
        // -1 means no owner has been bound through SetOwner.
        if (parentObj != null ) return parentObj.teamNum;
        return -1;
    }
}
