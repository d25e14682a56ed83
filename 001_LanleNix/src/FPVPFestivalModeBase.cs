/*
 * Defines the hooks a festival mode may override: game enter and exit, two UI-load points,
 * per-frame update, full player-status sync, kill, death and reborn events, and per-unit parallel
 * state. Every hook is empty by default, and GetParallelStateData returns null.
 */
using UnityEngine;

public abstract class  FPVPFestivalModeBase
{
	protected FPVPFestivalModeBase()
	{

	}

    public virtual void EnterGame() { }
    public virtual void ExitGame() { }

    public virtual void UIRootLoadUI() { }
    public virtual void StartGameLoadUI() { }

	public virtual void UpdateLanParallelAttrStateInfo(int lansResId, int passedTime, bool isActive) { }
	public virtual ParallelAttrStateData GetParallelStateData(int lansResId) { return null; }

	public virtual void Update() { }
    public virtual void OnSyncCurFramePlayerStatus(protocol.CSMatchSyncCurFramePlayerStatusNotify statusData) { }

	//角色被击杀
	public virtual void OnKillRole(FPawn victim, FPawn killer) { }
	public virtual void OnDied(FPawn victim, FPawn killer) { }

	public virtual void OnReborn(FPawn pawn) { }

}
