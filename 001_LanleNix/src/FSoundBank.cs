/*
 * Maps sound categories to sets of clips on a game object and plays a random clip of a category on
 * request. Start works out whether the level is an award level and whether the object carries
 * FLansquenetPawn. On low-end machines it unloads all but the first clip of each set, and
 * PlaySoundBank then always picks that first clip. For a few announcement types in team PVE mode,
 * weapon and bot volume are lowered through the root event dispatcher. OnDestroy unloads every
 * clip.
 */
using UnityEngine;
using System;

[Serializable]
public class FSoundBankItem
{
    /// <summary>
    /// PlaySoundBank uses the first item whose type matches the requested one.
    /// </summary>
    public ESoundBankItemType type;
    public AudioClip[] sounds;
    public float volume = 1.0f;
}

public class FSoundBank : MonoBehaviour
{
    public FSoundBankItem[] items;
    public bool IsinAwardLevel = false;
    /// <summary>
    /// When this is set, clips play through it instead of through the object's own audio component.
    /// </summary>
    public AudioSource raudio;
    private bool IsLansquenet;

	// Use this for initialization
	public void Start () 
    {
        IsinAwardLevel = false;
        IsLansquenet = false;
        FSubLevel sub = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (sub != null && sub.levelType == ELevelType.Award)
           IsinAwardLevel = true;

        FLansquenetPawn lanPawn = gameObject.GetComponent<FLansquenetPawn>();
        if (lanPawn != null)
            IsLansquenet = true;

        if (FSystemSetting.IsLowLevelMachine())
        {
            for (int i = 0; i < items.Length; i++)
            {
                // Starts at 1 so the first clip of each set survives, because PlaySoundBank uses
                // index 0 on these machines.
                for (int j = 1; j < items[i].sounds.Length; j++)
                {
                    Resources.UnloadAsset(items[i].sounds[j]);
                    items[i].sounds[j] = null;
                }
            }
        }

	}

    void OnDestroy()
    {
        for( int i = 0; i < items.Length; i++)
        {
            for(int j = 0; j < items[i].sounds.Length; j++)
            {
                Resources.UnloadAsset(items[i].sounds[j]);
                items[i].sounds[j] = null;
            }
        }
    }
	
    public bool PlaySoundBank(ESoundBankItemType type)
    {
        // Lansquenet pawns stay silent in award levels.
        if (FGlobalMiscData.IsPlaySound == false || (IsinAwardLevel == true && IsLansquenet == true))
            return false;

        if (items.Length <= 0)
            return false;

        //声音对象被销毁
        if (gameObject == null)
            return false;

        //声音对象不可见
        if (gameObject.activeSelf == false)
            return false;

        //不应发生
        if (gameObject.audio == null)
            return false;

        bool bExist = false;
        int index = 0;
        for (; index < items.Length; ++index)
        {
            if (items[index].type == type)
            {
                bExist = true;
                break;
            }
        }

        if (bExist == false)
            return false;

        if (items[index].sounds == null || items[index].sounds.Length == 0)
            return false;

        int soundIndex = 0;
        if (FSystemSetting.IsLowLevelMachine())
        {
            soundIndex = 0;
        }
        else
        {
            // Random.Range with int bounds excludes the upper bound, so three clips give 0, 1 or
            // 2.
            soundIndex = UnityEngine.Random.Range(0, items[index].sounds.Length);
        }
        // An unloaded or unassigned clip returns false without playing.
        if (items[index].sounds[soundIndex] == null)
            return false;

        if (raudio != null)
        {
            raudio.PlayOneShot(items[index].sounds[soundIndex], 1.0f);
        }else
        {
            gameObject.audio.PlayOneShot(items[index].sounds[soundIndex], 1.0f);
        }
    
        if (type == ESoundBankItemType.Sound_Bank_Item_Type_HeadShot
            || type == ESoundBankItemType.Sound_Bank_Item_Type_MultiKill
            || type == ESoundBankItemType.Sound_Bank_Item_Type_MonsterKill
            || type == ESoundBankItemType.Sound_Bank_Item_Type_KilledByExplosion
            || type == ESoundBankItemType.Sound_Bank_Item_Type_RandomTips)
        {
            // Weapon and bot volumes drop to 0.3 for the clip's length; a new clip restarts the
            // timer rather than stacking, and RecoveryVolume sets both back to 1.0.
            if (FGlobalMiscData.Instance.IsTeamPVEMode() && items[index].sounds[soundIndex] != null && items[index].sounds[soundIndex].length > 0)
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(SoundEventDefs.GameSound_WeaponVolume_Change, 0.3f, null);
                FGameRoot.rootEventDispatcher.FireSynchorEvent(SoundEventDefs.GameSound_BotVolume_Change, 0.3f, null);

                this.CancelInvoke("RecoveryVolume");
                this.Invoke("RecoveryVolume", items[index].sounds[soundIndex].length);
			}
        }
        return true;        
    }

    /// <summary>
    /// Called through Invoke by name, so the string in PlaySoundBank must keep matching this
    /// method.
    /// </summary>
    void RecoveryVolume()
    {
        FGameRoot.rootEventDispatcher.FireSynchorEvent(SoundEventDefs.GameSound_WeaponVolume_Change, 1.0f, null);
        FGameRoot.rootEventDispatcher.FireSynchorEvent(SoundEventDefs.GameSound_BotVolume_Change, 1.0f, null);
    }
}
