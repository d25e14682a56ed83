/*
 * Holds the level's win, fail and end events on a component reached through FGameRoot, and offers
 * static notifiers that raise them when the instance exists and has subscribers.
 */
using UnityEngine;

public partial class FLevelGameEvents : MonoBehaviour
{
	public delegate void GameEventHandler(GameEventSender sender, GameEventArgs args);
	/// <summary>
	/// What raises the level game events (the task manager).
	/// </summary>
	public interface GameEventSender
	{
	}
	/// <summary>
	/// Base of what a level game event carries.
	/// </summary>
	public class GameEventArgs
	{
	}
    public event GameEventHandler onGameWin;
    public event GameEventHandler onGameFail;
    public event GameEventHandler onGameEnd;

    // Singleton:
    public static FLevelGameEvents Instance
    {
        get
        {
            return FGameRoot.Instance.levelGameEvents;
        }
    }

    public void InstanceInit()
    {
    }

    // Notifiers:
    public static void NotifyGameWin( GameEventSender sender, GameEventArgs args )
    {
        FLevelGameEvents inst = Instance;
        // Does nothing when FGameRoot holds no instance or nobody subscribed; each notifier has
        // the same guard.
        if (inst != null && inst.onGameWin != null)
        {
            inst.onGameWin(sender, args);
        }
    }
    public static void NotifyGameFail( GameEventSender sender, GameEventArgs args )
    {
        FLevelGameEvents inst = Instance;
        if (inst != null && inst.onGameFail != null)
        {
            inst.onGameFail(sender, args);
        }
    }
    public static void NotifyGameEnd( GameEventSender sender, GameEventArgs args )
    {
        FLevelGameEvents inst = Instance;
        if (inst != null && inst.onGameEnd != null)
        {
            inst.onGameEnd(sender, args);
        }
        // Ending the game drops every subscriber of all three events right after the end handlers
        // run, so listeners must subscribe again for the next game.
        ClearEvents();
    }

    public static void ClearEvents()
    {
        FLevelGameEvents inst = Instance;
        if (inst == null)
        {
            return;
        }
        inst.onGameWin = null;
        inst.onGameFail = null;
        inst.onGameEnd = null;
    }
}
