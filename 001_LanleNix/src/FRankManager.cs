/*
 * Keeps the client-side leaderboard state for the friend and regional rankings of several game
 * modes, and sorts it for display. Friend lists hold only player GIDs. They are rebuilt from the
 * friend system and its recommend lists whenever a friend event fires, and their comparers look up
 * each GID's score on demand from local player data, friends or recommended players. Regional
 * lists are filled from server rank responses, which arrive through the message handler registered
 * in AttachEvent and are routed by rank type; the local player may then be appended from local
 * scores. Reset countdowns come from the server clock and the end times stored by the
 * SetArea...RankClearing setters, and UI code reads the results through the public lists and
 * properties.
 */
using System;
using System.Collections.Generic;
using protocol;
using UnityEngine;

/// <summary>
/// One instance per scene, published through the static Instance. It receives dispatcher events and
/// the rank response message only between Start (attach) and OnDestroy (detach).
/// </summary>
public class FRankManager : MonoBehaviour, IEventListener
{
	public const int HOURS_PER_DAY = 24;
	public const int MINUTES_PER_HOUR = 60;
	/// <summary>
	/// 24 * 60 = 1440 minutes.
	/// </summary>
	public const int MINUTES_PER_DAY = HOURS_PER_DAY * MINUTES_PER_HOUR;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy. The static friend comparers call score getters
	/// through Instance, so any friend-list sort needs a live manager.
	/// </summary>
	private static FRankManager mInstance = null;
	public const uint TIME_ONE_WEEK_HOURS = 168u;
	public const uint TIME_TWO_WEEK_MINUTES = 1209600u;
	/// <summary>
	/// 7 * 24 * 60 = 10080. The Monday branches of the regional reset calculations subtract the
	/// current minute from this to get the minutes left until the next weekly reset.
	/// </summary>
	public const uint TIME_ONE_WEEK_MINUTES = 10080u;
	public const uint TIME_TWO_WEEK_HOURS = 336u;

	/// <summary>
	/// Becomes true on the first non-null, non-guest rank response of any type. The
	/// UpdateSelfArea... methods do nothing until then, and ClearRankData does not reset it.
	/// </summary>
	private bool _isRankNetInit = false;

	public List<PowerRankExt> PowerRankList = new List<PowerRankExt>();

	/// <summary>
	/// Friend ranking lists hold GIDs only, with scores fetched at compare time. Their order is
	/// insertion order until the matching SortFriendRankFor... method runs. The local GID is
	/// included unless the login is a guest or the mode is flagged zero-income.
	/// </summary>
	public List<ulong> FriendChgleRankList = new List<ulong>();
	public List<ulong> FriendNormalRankList = new List<ulong>();
	public List<ulong> FriendPVPRankList = new List<ulong>();
	public List<ulong> FriendFreePVPRankList = new List<ulong>();
	public List<ulong> FriendMultPVERankList = new List<ulong>();
	/// <summary>
	/// Regional lists hold copies of server entries in server order. The local player may be
	/// appended as a placeholder entry that carries only ullPlayerID, with every other field left
	/// at its default.
	/// </summary>
	public List<CSSinglePlayerRankData> AreaNormalRankList = new List<CSSinglePlayerRankData>();
	public List<CSSinglePlayerRankData> AreaChgleRankList = new List<CSSinglePlayerRankData>();
	public List<CSSinglePlayerRankData> AreaPVPRankList = new List<CSSinglePlayerRankData>();
	public List<CSSinglePlayerRankData> AreaFreePVPRankList = new List<CSSinglePlayerRankData>();
	public List<CSSinglePlayerRankData> AreaMultPVERankList = new List<CSSinglePlayerRankData>();
	/// <summary>
	/// Award items for the challenge and multi-PVE friend rankings. Each award event replaces the
	/// whole list.
	/// </summary>
	public List<CSFriendTopAwardItem> AwardChgleRankList = new List<CSFriendTopAwardItem>();
	public List<CSFriendTopAwardItem> AwardMultPVERankList = new List<CSFriendTopAwardItem>();
	/// <summary>
	/// Remembers one clicked GID per rank view, and a later store for the same view overwrites it.
	/// GetShowIndex reads it to pick a scroll position.
	/// </summary>
	private Dictionary<ERankViewType, ulong> clickRoleUIDDic = new Dictionary<ERankViewType, ulong> ();

	/// <summary>
	/// Season end times stored by the SetArea...RankClearing setters. The calculate...ResetTime
	/// methods treat zero as "no season known" and reset their countdown state.
	/// </summary>
	private uint _serverPVPRankEndTime = 0;
	private uint _serverChgleRankEndTime = 0;
	private uint _serverMultPVERankEndTime = 0;
	/// <summary>
	/// Hours until the next Monday 04:00 local time, never below 1 once computed, produced by
	/// calculateRankResetTime.
	/// </summary>
	private int mRankResetTime;
	/// <summary>
	/// PVP countdowns are in minutes. The reset time counts down to the next Monday 05:00 reset,
	/// the start time counts down to the end of the 05:00-05:30 clearing window, and the clearing
	/// flag is true only inside that window.
	/// </summary>
	private int mPVPRankResetTime;
	private int mPVPRankStartTime;
	private bool mPVPRankClearing = false;
	/// <summary>
	/// Same as the PVP fields, but the challenge and multi-PVE schedules use 04:00 instead of
	/// 05:00.
	/// </summary>
	private int mAreaChgleResetTime;
	private int mAreaChgleStartTime;
	private bool mAreaChgleClearing = false;
	private int mAreaMultPVEResetTime;
	private int mAreaMultPVEStartTime;
	private bool mAreaMultPVEClearing = false;
	public bool isEnterFromRank = false;

	/// <summary>
	/// Award place and show flag, set by the award events. The show flags can be cleared through
	/// their public setters.
	/// </summary>
	private bool _isShowChgleAward = false;
	private int _nChgleRankPlace = 0;
	private bool _isShowMultPVEAward = false;
	private int _nMultPVEAwardPlace = 0;

	int _rankAreaPVPPlace = 0;
	int _rankAreaFreePVPPlace = 0;

	public int RankResetTime
	{
		get { return mRankResetTime; }
	}
	public int PVPRankResetTime
	{
		get { return mPVPRankResetTime; }
	}
	public int PVPRankStartTime
	{
		get { return mPVPRankStartTime; }
	}
	public bool PVPRankClearing
	{
		get { return mPVPRankClearing; }
	}
	public int AreaChgleResetTime
	{
		get { return mAreaChgleResetTime; }
	}
	public int AreaChgleStartTime
	{
		get { return mAreaChgleStartTime; }
	}
	public bool AreaChgleClearing
	{
		get { return mAreaChgleClearing; }
	}
	public int AreaMultPVEResetTime
	{
		get { return mAreaMultPVEResetTime; }
	}
	public int AreaMultPVEStartTime
	{
		get { return mAreaMultPVEStartTime; }
	}
	public bool AreaMultPVEClearing
	{
		get { return mAreaMultPVEClearing; }
	}
	/// <summary>
	/// Hide Area Rank Of PVE Temporarily
	/// 临时屏蔽PVE排行
	/// </summary>
	public bool IsHidePVERank
	{
		// Constant false, so every caller that checks it keeps the PVE rank visible.
		get { return false; }
	}

	/// <summary>
	/// Sorts the Level Chgle Rank area.
	///</summary>
	public void SortAreaRankForChalg()
	{
		// List.Sort is not stable, but every regional comparer breaks score ties by ascending GID,
		// so the order is deterministic for distinct GIDs.
		AreaChgleRankList.Sort(CompareAreaChgleRank);
	}
	/// <summary>
	/// Sorts the Level PVP Rank area.
	///</summary>
	public void SortAreaRankForPVP()
	{
		AreaPVPRankList.Sort(CompareAreaPVPRank);
	}
	public void SortAreaRankForFreePVP()
	{
		AreaFreePVPRankList.Sort(CompareAreaFreePVPRank);
	}
	/// <summary>
	/// Sorts the Level normal Rank area.
	/// </summary>
	public void SortAreaRankForNoraml()
	{
		AreaNormalRankList.Sort(CompareAreaNormalRank);
	}
	/// <summary>
	/// Sorts the Level mult PVE Rank area.
	///</summary>
	public void SortAreaRankForMultPVE()
	{
		AreaMultPVERankList.Sort(CompareAreaMutlPVEFunc);
	}

	/// <summary>
	/// Sorts the Level Chgle Friend Rank
	///</summary>
	public void SortFriendRankForChalg()
	{
		// Friend comparers resolve scores by GID on every comparison, through friend-system
		// lookups, for both elements.
		FriendChgleRankList.Sort(CompareChgleFunc);
	}
	/// <summary>
	/// Sorts the Level normal Friend Rank
	///</summary>
	public void SortFriendRankForNormal()
	{
		// CompareNoramlFunc has no recommend tier and no GID tie-break, so friends with equal
		// scores may come out in any order between sorts.
		FriendNormalRankList.Sort(CompareNoramlFunc);
	}
	/// <summary>
	/// Sorts the Level pvp Friend Rank
	///</summary>
	public void SortFriendRankForPVP()
	{
		FriendPVPRankList.Sort(ComparePVPFunc);
	}
	public void SortFriendRankForFreePVP()
	{
		FriendFreePVPRankList.Sort(CompareFreePVPFunc);
	}
	/// <summary>
	/// Sorts the Level mult PVE Friend Rank
	///</summary>
	public void SortFriendRankForMultPVE()
	{
		FriendMultPVERankList.Sort(CompareMutlPVEFunc);
	}

	private void Awake()
	{
		// Awake runs before any Start, so other components can reach Instance from their own
		// Start.
		mInstance = this;
	}

	void Start()
	{
		// Attaching in Start needs the root dispatcher and FNetMsgManager.Instance to exist by
		// then.
		AttachEvent();
	}
    private void OnDestroy()
    {
        // The instance is cleared first; DetachEvent does not go through Instance, so this order
        // is harmless.
        mInstance = null;
		DetachEvent();
    }

	public static FRankManager Instance
	{
		get { return mInstance; }
	}

	public virtual int GetListenerPriority(uint eventKey)
	{
		// Every event key gets the same priority, 0.
		return 0;
	}

	public virtual void AttachEvent()
	{
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FRIENDSYS_CHANGED);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FRIENDSYS_SIMPLEINFO_CHANGED);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.RANK_CHANGED_CHALG);
		FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.RANK_CHANGED_MULTPVE);
		// Only the rank-top response is handled. HandleRankListRsp forwards it to
		// OnAreaRankListRsp.
		FNetMsgManager.Instance.RegisterMsgHandler((ushort)(MsgID.MsgIDCsPlayerRankTopRes), HandleRankListRsp);
	}

	public virtual void DetachEvent()
	{
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FRIENDSYS_CHANGED);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FRIENDSYS_SIMPLEINFO_CHANGED);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.RANK_CHANGED_CHALG);
		FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.RANK_CHANGED_MULTPVE);
		FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)(MsgID.MsgIDCsPlayerRankTopRes), HandleRankListRsp);
	}

	/// <summary>
	/// Both friend-system events rebuild all friend lists. The two rank events carry award data in
	/// param1; an "as" cast yields null for a payload of the wrong type, which the award handlers
	/// log and ignore. Every key returns false.
	/// </summary>
	public virtual bool OnFireEvent(uint key, object param1, object param2)
	{
		switch (key) {
		case FEventDefine.FRIENDSYS_CHANGED:
		case FEventDefine.FRIENDSYS_SIMPLEINFO_CHANGED:
			RefreshFriendRankList ();
			break;
		case FEventDefine.RANK_CHANGED_CHALG:
			RefreshChgleRankAward (param1 as CSFriendChlgTopAwardResData);
			break;
		case FEventDefine.RANK_CHANGED_MULTPVE:
			RefreshMultPVERankAward (param1 as CSFriendMultPveTopAwardResData);
			break;
		}

		return false;
	}

	/// <summary>
	/// Empties all friend and regional lists and the challenge award. Of the countdown state, only
	/// the PVP fields are reset here. The multi-PVE award list, its show flag, the challenge and
	/// multi-PVE timers and _isRankNetInit keep their values.
	/// </summary>
	public void ClearRankData()
	{
		FriendChgleRankList.Clear();
		FriendNormalRankList.Clear();
		FriendPVPRankList.Clear();
		FriendFreePVPRankList.Clear();
		FriendMultPVERankList.Clear();

		AreaNormalRankList.Clear();
		AreaChgleRankList.Clear();
		AreaPVPRankList.Clear();
		AreaFreePVPRankList.Clear();
		AreaMultPVERankList.Clear();

		AwardChgleRankList.Clear();
		// Written through the property, which only stores the flag.
		IsShowChgleRankAward = false;

		mPVPRankClearing = false;
		mPVPRankResetTime = 0;
		mPVPRankStartTime = 0;
		_serverPVPRankEndTime = 0;
	}

	/// <summary>
	/// Set to true by each challenge award event. Callers turn it off through the setter once the
	/// award has been shown.
	/// </summary>
	public bool IsShowChgleRankAward
	{
		get
		{
			return _isShowChgleAward;
		}
		set
		{
			_isShowChgleAward = value;
		}
	}

	public int ChgleRankPlace
	{
		get
		{
			return _nChgleRankPlace;
		}
	}

	public bool IsShowMultPVERankAward
	{
		get
		{
			return _isShowMultPVEAward;
		}
		set
		{
			_isShowMultPVEAward = value;
		}
	}

	public int MultPVEAwardPlace
	{
		get
		{
			return _nMultPVEAwardPlace;
		}
	}

	/// <summary>
	/// 获取自己所在区域排行第XX位[闯关]
	/// Note:如果返回0则表示自己没排行榜上
	/// </summary>
	public int PlaceOnAreaChgleRank
	{
		get
		{
			// Position is 1-based in the list's current order, so it is accurate only after a
			// sort. For example, own entry at index 2 returns 3, and absence or an empty list
			// returns 0. Null entries are skipped but still count toward positions.
			for (int i = 0; i < AreaChgleRankList.Count; ++i)
			{
				if (AreaChgleRankList[i] != null && AreaChgleRankList[i].ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
				{
					return (i + 1);
				}
			}
			
			return 0;
		}
	}

	/// <summary>
	/// 获取自己所在区域排行第XX位[PVP]
	/// Note:如果返回0则表示自己没排行榜上
	/// </summary>
	public int PlaceOnAreaPVPRank
	{
		get
		{
			// Returns the stored field rather than scanning AreaPVPRankList the way the challenge
			// property does. SetAreaPVPRankClearing resets it to 0.
			return _rankAreaPVPPlace;
		}
	}
	public int PlaceOnAreaFreePVPRank
	{
		get
		{
			return _rankAreaFreePVPPlace;
		}
	}

	/// <summary>
	/// Used only as a membership test by UpdateSelfAreaPVPRank, so the local player is not appended
	/// twice.
	/// </summary>
	bool IsCurOnAreaPVPRank()
	{
		for (int i = 0; i < AreaPVPRankList.Count; ++i)
		{
			if (AreaPVPRankList[i] != null && AreaPVPRankList[i].ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
			{
				return true;
			}
		}
		
		return false;
	}
	bool IsCurOnAreaFreePVPRank()
	{
		for (int i = 0; i < AreaFreePVPRankList.Count; ++i)
		{
			if (AreaFreePVPRankList[i] != null && AreaFreePVPRankList[i].ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Same 1-based scan as the challenge version, over the multi-PVE list, returning 0 when
	/// absent.
	/// </summary>
	public int PlaceOnAreaMultPVERank
	{
		get
		{
			for (int i = 0; i < AreaMultPVERankList.Count; ++i)
			{
				if (AreaMultPVERankList[i] != null && AreaMultPVERankList[i].ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
				{
					return (i + 1);
				}
			}
			
			return 0;
		}
	}

	// 计算下次排行榜重置时间
	public void calculateRankResetTime()
	{
		// Counts whole hours to the next Monday at resetHour (04:00) in device-local time. For
		// example, Wednesday 10:00 goes to next Monday 04:00, which is 4 days 18 hours, so 114.
		int resetHour = 4;
		DateTime nowTime = System.DateTime.MinValue;
		DateTime nextTime = System.DateTime.MinValue;
			
		// 计算排行榜第一赛区下次重置时间
		nowTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(FGlobalPlayerData.Instance.NowServerTime);
		// Sunday is DayOfWeek 0, so the formula in the else branch would give 8 days. The next
		// Monday is one day away instead.
		if (nowTime.DayOfWeek == System.DayOfWeek.Sunday) {
			nextTime = nowTime.AddDays (1);
		} else if (nowTime.DayOfWeek == System.DayOfWeek.Monday && nowTime.Hour < resetHour) {
			nextTime = nowTime;
		} else {
			// Monday is 1 and Saturday is 6, so 8 - day always lands on the next Monday. Monday
			// 05:00 gives +7 days, Tuesday +6, Saturday +2.
			nextTime = nowTime.AddDays(8 - (int)nowTime.DayOfWeek);
		}
		// Keeps the date and forces the time to exactly resetHour:00:00.
		nextTime = new DateTime(nextTime.Year, nextTime.Month, nextTime.Day, resetHour, 0, 0);
		TimeSpan _timeDiff = nextTime - nowTime;
		// TotalHours is truncated toward zero. Monday 03:30 gives 0.5 hours, which becomes 0 and
		// is then lifted to 1 below, so the UI never shows 0.
		mRankResetTime = (int)_timeDiff.TotalHours;
		if (mRankResetTime <= 0) {
			mRankResetTime = 1;
		}
	}

	/// <summary>
	/// Computes either the minutes left in the Monday 05:00-05:30 clearing window or the minutes
	/// until the next Monday 05:00 reset. Both need a stored season end time and a positive server
	/// clock.
	/// </summary>
	public void calculateAreaPVPRankResetTime()
	{
		// With no end time set, or no server time yet, all PVP countdown state returns to zero and
		// clearing is off.
		if (_serverPVPRankEndTime <= 0 || FGlobalPlayerData.Instance.NowServerTime <= 0)
		{
			mPVPRankClearing = false;
			mPVPRankResetTime = 0;
			mPVPRankStartTime = 0;
			return;
		}

		DateTime nowTime = System.DateTime.MinValue;
        DateTime nextTime = System.DateTime.MinValue;

		nowTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(FGlobalPlayerData.Instance.NowServerTime);

		// Cleared up front so that only the clearing branch below can leave it true.
		mPVPRankClearing = false;
		
		// 计算是否周一早上5点排行榜重置时间
		if (nowTime.DayOfWeek == DayOfWeek.Monday)
		{
			// From 05:00 through 05:30 on Monday, the start time counts down to 05:30. At 05:12 it
			// is 18. At 05:30 it is 0, which is lifted to 1. The reset time keeps whatever value
			// it had before.
			if (nowTime.Hour == 5)
			{
				if (nowTime.Minute <= 30)
				{
					mPVPRankStartTime = 30 - nowTime.Minute;
					if (mPVPRankStartTime < 1 ) 
					{
                        mPVPRankStartTime = 1;
                    }
					mPVPRankClearing = true;
					return;
				}
				else
				{
					// After 05:30 on Monday, the countdown is a full week minus the current
					// minute. At 05:45 that is 10080 - 45 = 10035 minutes.
					mPVPRankResetTime = (int)TIME_ONE_WEEK_MINUTES - nowTime.Minute;
					if (mPVPRankResetTime < 1) 
					{
                        mPVPRankResetTime = 1;
                    }
					return;
				}
			}
			else if(nowTime.Hour < 5)
			{
				// Before 05:00 on Monday, the target is today's 05:00. At 04:20:30 the difference
				// is 39.5 minutes, truncated to 39, plus 1, giving 40.
				nextTime = new System.DateTime(nowTime.Year, nowTime.Month, nowTime.Day, 5, 0, 0);
				TimeSpan _timeDiff = nextTime - nowTime;
				mPVPRankResetTime = (int)_timeDiff.TotalMinutes + 1;
				if ( mPVPRankResetTime < 1 )
				{
					mPVPRankResetTime = 1;
				}
				return;
			}
		}
		
		// 计算排行榜下次重置时间
		if (nowTime.DayOfWeek == System.DayOfWeek.Sunday) {
			nextTime = nowTime.AddDays (1);
		} else {
			nextTime = nowTime.AddDays(8 - (int)nowTime.DayOfWeek);
		}
		nextTime = new System.DateTime(nextTime.Year, nextTime.Month, nextTime.Day, 5, 0, 0);
		TimeSpan _timeDiff2 = nextTime - nowTime;
		// The extra minute offsets truncation. Wednesday 10:00 to Monday 05:00 is 6900 minutes,
		// giving 6901.
		mPVPRankResetTime = (int)_timeDiff2.TotalMinutes + 1;
	}

	/// <summary>
	/// Same structure as the PVP calculation, with 04:00 as the reset hour and a 04:00-04:30
	/// clearing window, gated by the challenge season end time.
	/// </summary>
	public void calculateAreaChgleRankResetTime()
	{
		if (_serverChgleRankEndTime <= 0 || FGlobalPlayerData.Instance.NowServerTime <= 0)
		{
			mAreaChgleClearing = false;
			mAreaChgleResetTime = 0;
			mAreaChgleStartTime = 0;
			return;
		}
		
		DateTime nowTime = System.DateTime.MinValue;
		DateTime nextTime = System.DateTime.MinValue;
		
		nowTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(FGlobalPlayerData.Instance.NowServerTime);
		mAreaChgleClearing = false;

		// 计算是否周一早上早上4点排行榜重置时间
		if (nowTime.DayOfWeek == DayOfWeek.Monday)
		{
			if (nowTime.Hour == 4)
			{
				if (nowTime.Minute <= 30)
				{
					// Monday 04:05 gives 25 minutes of clearing left, and the flag is set.
					mAreaChgleStartTime = 30 - nowTime.Minute;
					if (mAreaChgleStartTime < 1 ) 
					{
						mAreaChgleStartTime = 1;
					}
					mAreaChgleClearing = true;
					return;
				}
				else
				{
					// After 04:30 on Monday, for example at 04:40, the countdown is 10080 - 40 =
					// 10040 minutes.
					mAreaChgleResetTime = (int)TIME_ONE_WEEK_MINUTES - nowTime.Minute;
					if (mAreaChgleResetTime < 1) 
					{
						mAreaChgleResetTime = 1;
					}
					return;
				}
			}
			else if(nowTime.Hour < 4)
			{
				nextTime = new System.DateTime(nowTime.Year, nowTime.Month, nowTime.Day, 4, 0, 0);
				TimeSpan _timeDiff = nextTime - nowTime;
				mAreaChgleResetTime = (int)_timeDiff.TotalMinutes + 1;
				if ( mAreaChgleResetTime < 1 )
				{
					mAreaChgleResetTime = 1;
				}
				return;
			}
		}
		
		// 计算排行榜下次重置时间
		if (nowTime.DayOfWeek == System.DayOfWeek.Sunday) {
			nextTime = nowTime.AddDays (1);
		} else {
			nextTime = nowTime.AddDays(8 - (int)nowTime.DayOfWeek);
		}
		nextTime = new System.DateTime(nextTime.Year, nextTime.Month, nextTime.Day, 4, 0, 0);
		TimeSpan _timeDiff2 = nextTime - nowTime;
		mAreaChgleResetTime = (int)_timeDiff2.TotalMinutes + 1;
	}

	/// <summary>
	/// Identical schedule to the challenge calculation (04:00 reset, 04:00-04:30 clearing window),
	/// driven by the multi-PVE season end time.
	/// </summary>
	public void calculateAreaMultPVERankResetTime()
	{
		if (_serverMultPVERankEndTime <= 0 || FGlobalPlayerData.Instance.NowServerTime <= 0)
		{
			mAreaMultPVEClearing = false;
			mAreaMultPVEResetTime = 0;
			mAreaMultPVEStartTime = 0;
			return;
		}
		
		DateTime nowTime = System.DateTime.MinValue;
		DateTime nextTime = System.DateTime.MinValue;
		
		nowTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(FGlobalPlayerData.Instance.NowServerTime);
		
		mAreaMultPVEClearing = false;
		
		// 计算是否周一早上早上4点排行榜重置时间
		if (nowTime.DayOfWeek == DayOfWeek.Monday)
		{
			if (nowTime.Hour == 4)
			{
				if (nowTime.Minute <= 30)
				{
					mAreaMultPVEStartTime = 30 - nowTime.Minute;
					if (mAreaMultPVEStartTime < 1 ) 
					{
						mAreaMultPVEStartTime = 1;
					}
					mAreaMultPVEClearing = true;
					return;
				}
				else
				{
					mAreaMultPVEResetTime = (int)TIME_ONE_WEEK_MINUTES - nowTime.Minute;
					if (mAreaMultPVEResetTime < 1) 
					{
						mAreaMultPVEResetTime = 1;
					}
					return;
				}
			}
			else if(nowTime.Hour < 4)
			{
				nextTime = new System.DateTime(nowTime.Year, nowTime.Month, nowTime.Day, 4, 0, 0);
				TimeSpan _timeDiff = nextTime - nowTime;
				mAreaMultPVEResetTime = (int)_timeDiff.TotalMinutes + 1;
				if ( mAreaMultPVEResetTime < 1 )
				{
					mAreaMultPVEResetTime = 1;
				}
				return;
			}
		}
		
		// 计算排行榜下次重置时间
		if (nowTime.DayOfWeek == System.DayOfWeek.Sunday) {
			nextTime = nowTime.AddDays (1);
		} else {
			nextTime = nowTime.AddDays(8 - (int)nowTime.DayOfWeek);
		}
		nextTime = new System.DateTime(nextTime.Year, nextTime.Month, nextTime.Day, 4, 0, 0);
		TimeSpan _timeDiff2 = nextTime - nowTime;
		mAreaMultPVEResetTime = (int)_timeDiff2.TotalMinutes + 1;
	}

	/// <summary>
	/// Asks the server for one regional ranking, and does nothing for guest logins. The reply comes
	/// back asynchronously through HandleRankListRsp, and its iRankType chooses which list
	/// OnAreaRankListRsp refreshes.
	/// </summary>
	public void HandleAreaRankListReq(enuTopPlayerType type)
	{
		if (FGlobalMiscData.Instance.IsGuestLogin) {
			return;
		}

		CSPlayerRankTopReq req = new CSPlayerRankTopReq();
		// 1 marks a regional (world) list request rather than a friend one.
		req.bIsWorldTopList = 1;
		req.iRankType = (int)type;
		
		//此为咋区域排行榜请求，太多请求，超时不组包了
		FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MsgIDCsPlayerRankTopReq, req, null, false, false, false);
	}
	/// <summary>
	/// Registered for the rank-top response ID only, so the switch has a single case. Guest logins
	/// are ignored, and the handler returns false in every case.
	/// </summary>
	private bool HandleRankListRsp(UInt16 msgID, ref CSMsgBody pkg)
	{
		if (FGlobalMiscData.Instance.IsGuestLogin) {
			return false;
		}

		MsgID cmd = (MsgID)msgID;
		switch (cmd)
		{
		case MsgID.MsgIDCsPlayerRankTopRes:
			OnAreaRankListRsp (pkg.stPlayerRankTopRes);
			break;
		}
		return false;
	}

    /// <summary>
    /// Rebuilds all five friend lists from scratch, then adds the local player, applies the
    /// zero-income rules, refreshes friend levels and the weekly reset hours, and fires
    /// RANK_CHANGED. The lists are left unsorted; sorting is up to the SortFriendRankFor...
    /// callers.
    /// </summary>
    private void RefreshFriendRankList()
    {
        FriendChgleRankList.Clear();
        FriendNormalRankList.Clear();
        FriendFreePVPRankList.Clear();
        FriendPVPRankList.Clear();
		FriendMultPVERankList.Clear();

        // Every real friend except the local player goes into all five lists. The normal list
        // receives nothing else except the local GID.
        List<FriendNewBaseInfo> friendList = FFriendSysManager.Instance.FriendInfoList;
        for (int i = 0; i < friendList.Count; i++)
        {
			if (friendList[i].ullGID == FGlobalPlayerData.Instance.PlayerGid)
			{
				continue;
			}
			
            FriendChgleRankList.Add(friendList[i].ullGID);
            FriendNormalRankList.Add(friendList[i].ullGID);
            FriendPVPRankList.Add(friendList[i].ullGID);
            FriendFreePVPRankList.Add(friendList[i].ullGID);
            FriendMultPVERankList.Add(friendList[i].ullGID);
        }
		//recommend

		
		List<FriendNewBaseInfo> recommendChgleFriendDataList = FFriendSysManager.Instance.GetRecommendBranchFriendList(RecommendFriendListType.CHLG);
		// Recommended players are added only to their own mode's list, and only after passing
		// several checks: not the local player, a GID of at least 10000, both info blocks present,
		// and both names non-empty. Only this challenge loop logs its rejections.
		for (int i = 0; i < recommendChgleFriendDataList.Count; i++)
		{
			if (recommendChgleFriendDataList[i].ullGID == FGlobalPlayerData.Instance.PlayerGid)
			{
				continue;
			}
			// GIDs below 10000 are rejected before any name lookup.
			if (recommendChgleFriendDataList[i].ullGID < 10000)
			{
				FFileLogger.LogWarning("[FRankManager]:RefreshFriendRankList recommendChgleFriend GID is Invalid = " + recommendChgleFriendDataList[i].ullGID);
				continue;
			}
			if (recommendChgleFriendDataList[i].stMsdkFriendInfo == null)
			{
				FFileLogger.LogWarning("[FRankManager]:RefreshFriendRankList recommendChgleFriend msdk is null. GID=" + recommendChgleFriendDataList[i].ullGID);
				continue;
			}
			if (recommendChgleFriendDataList[i].stRoleBaseInfo == null)
			{
				FFileLogger.LogWarning("[FRankManager]:RefreshFriendRankList recommendChgleFriend stRoleBaseInfo is null. GID=" + recommendChgleFriendDataList[i].ullGID);
				continue;
			}
			if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref recommendChgleFriendDataList[i].stMsdkFriendInfo.szNickName)))
			{
				FFileLogger.LogWarning("[FRankManager]:RefreshFriendRankList recommendChgleFriend msdk szNickName is empty." + "GID=" +recommendChgleFriendDataList[i].ullGID);
				continue;
			}
			if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref recommendChgleFriendDataList[i].stRoleBaseInfo.szName)))
			{
				FFileLogger.LogWarning("[FRankManager]:RefreshFriendRankList recommendChgleFriend stRoleBaseInfo szName is empty." + "GID=" +recommendChgleFriendDataList[i].ullGID);
				continue;
			}
			
			FriendChgleRankList.Add(recommendChgleFriendDataList[i].ullGID);
		}
		
		// Same checks as the challenge loop, but rejections are skipped silently. The PVP and
		// multi-PVE loops below follow the same pattern.
		List<FriendNewBaseInfo> recommendFreePVPFriendDataList = FFriendSysManager.Instance.GetRecommendBranchFriendList(RecommendFriendListType.FREEPK);
		for (int i = 0; i < recommendFreePVPFriendDataList.Count; i++)
		{
			if (recommendFreePVPFriendDataList[i].ullGID == FGlobalPlayerData.Instance.PlayerGid)
			{
				continue;
			}
			if (recommendFreePVPFriendDataList[i].ullGID < 10000)
			{
				continue;
			}
			if (recommendFreePVPFriendDataList[i].stMsdkFriendInfo == null)
			{
				continue;
			}
			if (recommendFreePVPFriendDataList[i].stRoleBaseInfo == null)
			{
				continue;
			}
			if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref recommendFreePVPFriendDataList[i].stMsdkFriendInfo.szNickName)))
			{
				continue;
			}
			if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref recommendFreePVPFriendDataList[i].stRoleBaseInfo.szName)))
			{
				continue;
			}
			
			FriendFreePVPRankList.Add(recommendFreePVPFriendDataList[i].ullGID);
		}
		
		List<FriendNewBaseInfo> recommendPVPFriendDataList = FFriendSysManager.Instance.GetRecommendBranchFriendList(RecommendFriendListType.PK);
		for (int i = 0; i < recommendPVPFriendDataList.Count; i++)
		{
			if (recommendPVPFriendDataList[i].ullGID == FGlobalPlayerData.Instance.PlayerGid)
			{
				continue;
			}
			if (recommendPVPFriendDataList[i].ullGID < 10000)
			{
				continue;
			}
			if (recommendPVPFriendDataList[i].stMsdkFriendInfo == null)
			{
				continue;
			}
			if (recommendPVPFriendDataList[i].stRoleBaseInfo == null)
			{
				continue;
			}
			if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref recommendPVPFriendDataList[i].stMsdkFriendInfo.szNickName)))
			{
				continue;
			}
			if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref recommendPVPFriendDataList[i].stRoleBaseInfo.szName)))
			{
				continue;
			}
			
			FriendPVPRankList.Add(recommendPVPFriendDataList[i].ullGID);
		}
		
		List<FriendNewBaseInfo> recommendMultPVEFriendDataList = FFriendSysManager.Instance.GetRecommendBranchFriendList(RecommendFriendListType.MULTPVE);
		for (int i = 0; i < recommendMultPVEFriendDataList.Count; i++)
		{
			if (recommendMultPVEFriendDataList[i].ullGID == FGlobalPlayerData.Instance.PlayerGid)
			{
				continue;
			}
			if (recommendMultPVEFriendDataList[i].ullGID < 10000)
			{
				continue;
			}
			if (recommendMultPVEFriendDataList[i].stMsdkFriendInfo == null)
			{
				continue;
			}
			if (recommendMultPVEFriendDataList[i].stRoleBaseInfo == null)
			{
				continue;
			}
			if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref recommendMultPVEFriendDataList[i].stMsdkFriendInfo.szNickName)))
			{
				continue;
			}
			if (string.IsNullOrEmpty(FTableMgr.BytesToString(ref recommendMultPVEFriendDataList[i].stRoleBaseInfo.szName)))
			{
				continue;
			}
			
			FriendMultPVERankList.Add(recommendMultPVEFriendDataList[i].ullGID);
		}

		// The local GID goes last, once per list. UpdateZeroIncomeFriendRank right after removes
		// it again for zero-income modes, and its Contains checks prevent a second copy.
		if(!FGlobalMiscData.Instance.IsGuestLogin)
		{
			FriendChgleRankList.Add(FGlobalPlayerData.Instance.PlayerGid);
			FriendNormalRankList.Add(FGlobalPlayerData.Instance.PlayerGid);
			FriendPVPRankList.Add(FGlobalPlayerData.Instance.PlayerGid);
			FriendFreePVPRankList.Add(FGlobalPlayerData.Instance.PlayerGid);
			FriendMultPVERankList.Add(FGlobalPlayerData.Instance.PlayerGid);
		}
		//--------加入零收益的好友到类表中
		UpdateZeroIncomeFriendRank();

		// Friend levels are refreshed only when a level manager exists at this point.
		if (FGameRoot.Instance.levelMgr != null)
		{
			FGameRoot.Instance.levelMgr.RefreshFriendLevels ();
		}

		// The weekly reset countdown is recomputed on every friend refresh, so it tracks the
		// server clock.
		calculateRankResetTime ();

		// Listeners run synchronously and see the rebuilt but unsorted lists.
		FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.RANK_CHANGED, null, null);        
    }

	/// <summary>
	/// Routes a regional rank response to the list for its iRankType, then re-inserts the local
	/// player where its rules allow. Friend-type responses go to the alarm manager instead. Any
	/// other type changes no list but still sets the init flag and triggers the picture download.
	/// </summary>
	void OnAreaRankListRsp(CSPlayerRankTopRes rsp)
	{
		if(rsp == null)
		{
			FFileLogger.LogError("[FRankManager]:OnAreaRankListRsp CSPlayerRankTopRes is null.");
			return;
		}
		if(FGlobalMiscData.Instance.IsGuestLogin)
		{
			return;
		}

		// Set before the type switch, so the UpdateSelfArea... calls below are allowed to run.
		_isRankNetInit = true;
		switch((enuTopPlayerType)rsp.iRankType)
		{
		case enuTopPlayerType.TOPPLAYERTYPE_CHLG:
			RefreshAreaRankForChalg(rsp);
			UpdateSelfAreaChgleRank();
			break;
		case enuTopPlayerType.TOPPLAYERTYPE_PVP:
			RefreshAreaRankForPVP(rsp);
			UpdateSelfAreaPVPRank();
			break;
		case enuTopPlayerType.TOPPLAYERTYPE_FREEPVP:
			RefreshAreaRankForFreePVP(rsp);
			UpdateSelfAreaFreePVPRank();
			break;
		case enuTopPlayerType.TOPPLAYERTYPE_MULTPVE:
			RefreshAreaRankForMultPVE(rsp);
			UpdateSelfAreaMultPVERank();
			break;
		// Friend challenge and multi-PVE responses are handed to FAlarmMgr when it exists, and are
		// otherwise dropped.
		case enuTopPlayerType.TOPPLAYERTYPE_FRIEND_CHLG:
		case enuTopPlayerType.TOPPLAYERTYPE_FRIEND_MULTPVE:
			if(null != FAlarmMgr.Instance)
			{
				FAlarmMgr.Instance.RefreshAreaTimesList(rsp, (enuTopPlayerType)rsp.iRankType);
			}
			break;
		}
		// Runs after every handled response, including types that changed no list.
		MSDKUserMgr.Instance.DownloadPics(null);
	}

	/// <summary>
	/// Replaces the regional challenge list with copies of the first wCount server entries,
	/// registers head-image URLs that are present, and batches the missing ones into one request.
	/// </summary>
	void RefreshAreaRankForChalg(CSPlayerRankTopRes data)
	{
		if(data == null)
		{
			return;
		}

		AreaChgleRankList.Clear();

		List<ulong> toServerGetHeadIcon = new List<ulong>();
		// Indexes astPlayers up to wCount, so the array must hold at least that many entries.
		for (int i = 0; i < data.wCount; ++i)
		{
			// The server's score for the local player becomes chlgWeeklyHighestScore.
			// CompareAreaChgleRank and UpdateSelfAreaChgleRank then use this value.
			if (data.astPlayers[i].ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
			{
				FFileLogger.Log("[FRankManager]:RefreshAreaRankForChalg mainSelf on Rank at index=" + i);
				FGlobalMiscData.Instance.chlgWeeklyHighestScore = (int)data.astPlayers[i].dwPlayerScore;
			}

			CSSinglePlayerRankData CSdata = new CSSinglePlayerRankData();
			CSdata.ullPlayerID = data.astPlayers[i].ullPlayerID;
			CSdata.dwPlayerScore = data.astPlayers[i].dwPlayerScore;
			CSdata.szName = data.astPlayers[i].szName;
			CSdata.szHeadImgUrl = data.astPlayers[i].szHeadImgUrl;
			CSdata.bPlatVip = data.astPlayers[i].bPlatVip;
			CSdata.bGameVip = data.astPlayers[i].bGameVip;
			CSdata.chPlatLogin = data.astPlayers[i].chPlatLogin;
			CSdata.iTitleId = data.astPlayers[i].iTitleId;
			AreaChgleRankList.Add(CSdata);

            string strUrl = FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl);
            // An entry with a non-empty URL is registered with MSDKUserMgr and FGlobalPlayerData
            // directly.
            if (data.astPlayers[i].szHeadImgUrl != null && strUrl != null && strUrl.Length > 0)
			{
				MSDKUserMgr.Instance.AddInfo(data.astPlayers[i].ullPlayerID.ToString(), false, FTableMgr.BytesToString(ref data.astPlayers[i].szName), null, FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl));

				if (FGlobalPlayerData.Instance != null)
				{
					FGlobalPlayerData.Instance.AddImgUrl(data.astPlayers[i].ullPlayerID, FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl));
				}
			}
			else if (data.astPlayers[i].ullPlayerID != 0)
			{
				// Entries without a URL are queued for a server lookup, except GID 0.
				toServerGetHeadIcon.Add(data.astPlayers[i].ullPlayerID);
			}
		}

		if (FGlobalPlayerData.Instance != null)
		{
			// One batched request for the whole response, sent even when the list is empty.
			FGlobalPlayerData.Instance.HandleHeadImgUrlReq(toServerGetHeadIcon, UrlImageIconType.AreaRank);
		}
	}
	void RefreshAreaRankForNormal(CSPlayerRankTopRes data)
	{
		if(data == null)
		{
			return;
		}

		// Copies fewer fields than the other modes, so the VIP and login fields of these entries
		// keep their defaults.
		AreaNormalRankList.Clear();

		List<ulong> toServerGetHeadIcon = new List<ulong>();
		for (int i = 0; i < data.wCount; ++i)
		{
			CSSinglePlayerRankData CSdata = new CSSinglePlayerRankData();
			CSdata.ullPlayerID = data.astPlayers[i].ullPlayerID;
			CSdata.dwPlayerScore = data.astPlayers[i].dwPlayerScore;
			CSdata.szName = data.astPlayers[i].szName;
			CSdata.szHeadImgUrl = data.astPlayers[i].szHeadImgUrl;
			CSdata.iTitleId = data.astPlayers[i].iTitleId;
			AreaNormalRankList.Add(CSdata);

            string strUrl = FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl);
            if (data.astPlayers[i].szHeadImgUrl != null && strUrl != null && strUrl.Length > 0)
            {
                MSDKUserMgr.Instance.AddInfo(data.astPlayers[i].ullPlayerID.ToString(), false, FTableMgr.BytesToString(ref data.astPlayers[i].szName), null, FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl));

                if (FGlobalPlayerData.Instance != null)
                {
                    FGlobalPlayerData.Instance.AddImgUrl(data.astPlayers[i].ullPlayerID, FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl));
                }
            }
            else if (data.astPlayers[i].ullPlayerID != 0)
            {
                toServerGetHeadIcon.Add(data.astPlayers[i].ullPlayerID);
            }
        }

		if (FGlobalPlayerData.Instance != null)
		{
			FGlobalPlayerData.Instance.HandleHeadImgUrlReq(toServerGetHeadIcon, UrlImageIconType.AreaRank);
		}
	}
	/// <summary>
	/// Same flow as the challenge refresh, except that the local player's entry is only logged and
	/// no local score is updated.
	/// </summary>
	void RefreshAreaRankForPVP(CSPlayerRankTopRes data)
	{
		if(data == null)
		{
			return;
		}

		AreaPVPRankList.Clear();

		List<ulong> toServerGetHeadIcon = new List<ulong>();
		for (int i = 0; i < data.wCount; ++i)
		{
			if (data.astPlayers[i].ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
			{
				FFileLogger.Log("[FRankManager]:RefreshAreaRankForPVP mainSelf on Rank at index=" + i);
			}

			CSSinglePlayerRankData CSdata = new CSSinglePlayerRankData();
			CSdata.ullPlayerID = data.astPlayers[i].ullPlayerID;
			CSdata.dwPlayerScore = data.astPlayers[i].dwPlayerScore;
			CSdata.szName = data.astPlayers[i].szName;
			CSdata.szHeadImgUrl = data.astPlayers[i].szHeadImgUrl;
			CSdata.bPlatVip = data.astPlayers[i].bPlatVip;
			CSdata.bGameVip = data.astPlayers[i].bGameVip;
			CSdata.chPlatLogin = data.astPlayers[i].chPlatLogin;
			CSdata.iTitleId = data.astPlayers[i].iTitleId;
			AreaPVPRankList.Add(CSdata);

            string strUrl = FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl);
            if (data.astPlayers[i].szHeadImgUrl != null && strUrl != null && strUrl.Length > 0)
            {
				MSDKUserMgr.Instance.AddInfo(data.astPlayers[i].ullPlayerID.ToString(), false, FTableMgr.BytesToString(ref data.astPlayers[i].szName), null, FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl));

				if (FGlobalPlayerData.Instance != null)
				{
					FGlobalPlayerData.Instance.AddImgUrl(data.astPlayers[i].ullPlayerID, FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl));
				}
			}
			else if (data.astPlayers[i].ullPlayerID != 0)
			{
				toServerGetHeadIcon.Add(data.astPlayers[i].ullPlayerID);
			}
		}

		if (FGlobalPlayerData.Instance != null)
		{
			FGlobalPlayerData.Instance.HandleHeadImgUrlReq(toServerGetHeadIcon, UrlImageIconType.AreaRank);
		}
	}
	/// <summary>
	/// Same flow as the PVP refresh, for the free-PVP list.
	/// </summary>
	void RefreshAreaRankForFreePVP(CSPlayerRankTopRes data)
	{
		if(data == null)
		{
			return;
		}

		AreaFreePVPRankList.Clear();

		List<ulong> toServerGetHeadIcon = new List<ulong>();
		for (int i = 0; i < data.wCount; ++i)
		{
			if (data.astPlayers[i].ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
			{
				FFileLogger.Log("[FRankManager]:RefreshAreaRankForFreePVP mainSelf on Rank at index=" + i);
			}
			
			CSSinglePlayerRankData CSdata = new CSSinglePlayerRankData();
			CSdata.ullPlayerID = data.astPlayers[i].ullPlayerID;
			CSdata.dwPlayerScore = data.astPlayers[i].dwPlayerScore;
			CSdata.szName = data.astPlayers[i].szName;
			CSdata.szHeadImgUrl = data.astPlayers[i].szHeadImgUrl;
			CSdata.bPlatVip = data.astPlayers[i].bPlatVip;
			CSdata.bGameVip = data.astPlayers[i].bGameVip;
			CSdata.chPlatLogin = data.astPlayers[i].chPlatLogin;
			CSdata.iTitleId = data.astPlayers[i].iTitleId;
			AreaFreePVPRankList.Add(CSdata);
			
            string strUrl = FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl);
            if (data.astPlayers[i].szHeadImgUrl != null && strUrl != null && strUrl.Length > 0)
            {
				MSDKUserMgr.Instance.AddInfo(data.astPlayers[i].ullPlayerID.ToString(), false, FTableMgr.BytesToString(ref data.astPlayers[i].szName), null, FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl));
				
				if (FGlobalPlayerData.Instance != null)
				{
					FGlobalPlayerData.Instance.AddImgUrl(data.astPlayers[i].ullPlayerID, FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl));
				}
			}
			else if (data.astPlayers[i].ullPlayerID != 0)
			{
				toServerGetHeadIcon.Add(data.astPlayers[i].ullPlayerID);
			}
		}
		
		if (FGlobalPlayerData.Instance != null)
		{
			FGlobalPlayerData.Instance.HandleHeadImgUrlReq(toServerGetHeadIcon, UrlImageIconType.AreaRank);
		}
	}
	/// <summary>
	/// Same flow as the PVP refresh, for the multi-PVE list. Unlike the other refreshes, a null
	/// response is logged here.
	/// </summary>
	void RefreshAreaRankForMultPVE(CSPlayerRankTopRes data)
	{
		if(data == null)
		{
			FFileLogger.LogError("[FRankManager]:RefreshAreaRankForMultPVE CSPlayerRankTopRes is null.");
			return;
		}

		AreaMultPVERankList.Clear();

		List<ulong> toServerGetHeadIcon = new List<ulong>();
		for (int i = 0; i < data.wCount; ++i)
		{
			if (data.astPlayers[i].ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
			{
				FFileLogger.Log("[FRankManager]:RefreshAreaRankForMultPVE mainSelf on Rank at index=" + i);
			}
			
			CSSinglePlayerRankData CSdata = new CSSinglePlayerRankData();
			CSdata.ullPlayerID = data.astPlayers[i].ullPlayerID;
			CSdata.dwPlayerScore = data.astPlayers[i].dwPlayerScore;
			CSdata.szName = data.astPlayers[i].szName;
			CSdata.szHeadImgUrl = data.astPlayers[i].szHeadImgUrl;
			CSdata.bPlatVip = data.astPlayers[i].bPlatVip;
			CSdata.bGameVip = data.astPlayers[i].bGameVip;
			CSdata.chPlatLogin = data.astPlayers[i].chPlatLogin;
			CSdata.iTitleId = data.astPlayers[i].iTitleId;
			AreaMultPVERankList.Add(CSdata);
			
            string strUrl = FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl);
            if (data.astPlayers[i].szHeadImgUrl != null && strUrl != null && strUrl.Length > 0)
            {
                MSDKUserMgr.Instance.AddInfo(data.astPlayers[i].ullPlayerID.ToString(), false, FTableMgr.BytesToString(ref data.astPlayers[i].szName), null, FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl));

                if (FGlobalPlayerData.Instance != null)
                {
                    FGlobalPlayerData.Instance.AddImgUrl(data.astPlayers[i].ullPlayerID, FTableMgr.BytesToString(ref data.astPlayers[i].szHeadImgUrl));
                }
            }
            else if (data.astPlayers[i].ullPlayerID != 0)
            {
                toServerGetHeadIcon.Add(data.astPlayers[i].ullPlayerID);
            }
        }

		if (FGlobalPlayerData.Instance != null)
		{
			FGlobalPlayerData.Instance.HandleHeadImgUrlReq(toServerGetHeadIcon, UrlImageIconType.AreaRank);
		}
	}

	/// <summary>
	/// Stores the place, raises the show flag and replaces the award list. A null payload changes
	/// nothing.
	/// </summary>
	void RefreshChgleRankAward(CSFriendChlgTopAwardResData data)
	{
		if (data == null)
		{
			FFileLogger.LogError ("[FRankManager]:RefreshChgleRankAward receive data is null.");
			return;
		}

		_nChgleRankPlace = data.iPlace;
		_isShowChgleAward = true;

		AwardChgleRankList.Clear ();

		// Bounded by both iItemNum and the array length, so a count larger than the array cannot
		// overrun it. Null slots are skipped.
		for (int i = 0; i < data.iItemNum && i < data.astItemList.Length; ++i)
		{
			if (data.astItemList[i] != null)
			{
				CSFriendTopAwardItem TopAwardItem = new CSFriendTopAwardItem ();
				TopAwardItem.iItemId = data.astItemList[i].iItemId;
				TopAwardItem.iRevId = data.astItemList[i].iRevId;
				TopAwardItem.iItemNum = data.astItemList[i].iItemNum;

				AwardChgleRankList.Add (TopAwardItem);
			}
		}
	}

	void RefreshMultPVERankAward(CSFriendMultPveTopAwardResData data)
	{
		if (data == null)
		{
			FFileLogger.LogError ("[FRankManager]:RefreshMultPVERankAward receive data is null.");
			return;
		}
		
		_nMultPVEAwardPlace = data.iPlace;
		_isShowMultPVEAward = true;
		
		AwardMultPVERankList.Clear ();
		
		for (int i = 0; i < data.iItemNum && i < data.astItemList.Length; ++i)
		{
			if (data.astItemList[i] != null)
			{
				CSFriendTopAwardItem TopAwardItem = new CSFriendTopAwardItem ();
				TopAwardItem.iItemId = data.astItemList[i].iItemId;
				TopAwardItem.iRevId = data.astItemList[i].iRevId;
				TopAwardItem.iItemNum = data.astItemList[i].iItemNum;
				
				AwardMultPVERankList.Add (TopAwardItem);
			}
		}
	}

	/// <summary>
	/// Makes sure the local player can appear on the regional challenge list even when the server
	/// list omits it. Suppose the list holds 900, 500, 300 and the weekly score is 400. Since 300
	/// &lt; 400, a placeholder is appended at index 3, and PlaceOnAreaChgleRank returns 4. A later
	/// SortAreaRankForChalg substitutes 400 for the placeholder's 0 and moves it to position 3.
	/// With a score equal to the last one, nothing is added.
	/// </summary>
	public void UpdateSelfAreaChgleRank()
	{
		if(!_isRankNetInit)
		{
			return;
		}

		//---------------如果是guest登录 直接返回 不需要刷新 添加自己到排行榜
		if(FGlobalMiscData.Instance.IsGuestLogin)
		{
			return;
		}
		//---------------如果闯关排行 灌水关闭了，remove自己并且返回
		if(FGameRoot.HasInstance() && FGameRoot.Instance.zeroIncomeMgr != null&&FGameRoot.Instance.zeroIncomeMgr.IsAreaChgleRankZeroInCome())
		{
			// In zero-income mode, the first entry for the local player is removed and nothing is
			// re-added.
			RemoveSelfmeAreaChgleRank();
			return;
		}

		//如果自己上赛季排行有成绩 那么就本赛季 自己所在区域排行第XX位没有评测过 不过在线时间很长之后 评测过 list里有的话那么也不用加自己了
		if (FGlobalMiscData.Instance.chlgWeeklyHighestScore > 0 && PlaceOnAreaChgleRank <= 0)
		{
			//首先按照分数排序 服务器已经帮我们排序了
			SortAreaRankForChalg();
			//如果有排行 那么需要判断自己的成绩能否有资格加入列表
			if (AreaChgleRankList.Count > 0 && AreaChgleRankList[AreaChgleRankList.Count - 1] != null)
			{
				//那就比较 自己和最后一个人的分数差别
				if (AreaChgleRankList[AreaChgleRankList.Count - 1].dwPlayerScore < FGlobalMiscData.Instance.chlgWeeklyHighestScore)
				{
					//本人插入到最后一个进入的位置 即便排行榜人数已经够多了 也不关系
					CSSinglePlayerRankData curPlayerRank = new CSSinglePlayerRankData();
					// Only the GID is set. Score and names stay default, and the comparer fills in
					// the score when the list is sorted.
					curPlayerRank.ullPlayerID = FGlobalPlayerData.Instance.PlayerGid;
					
					AreaChgleRankList.Add(curPlayerRank);
				}
			}
			else //如果还没有排行呢
			{
				//那么排行榜必须有一条自己的记录
				CSSinglePlayerRankData curPlayerRank = new CSSinglePlayerRankData();
				curPlayerRank.ullPlayerID = FGlobalPlayerData.Instance.PlayerGid;
				// An empty list, or one whose last entry is null, receives the placeholder
				// regardless of score.
				AreaChgleRankList.Add(curPlayerRank);
			}
		}
	}
	/// <summary>
	/// Same flow as the challenge version, using the free-move ladder value. The comparison with
	/// the last entry is &lt;=, so a tie still appends the local player. The PVP zero-income flag
	/// controls removal.
	/// </summary>
	public void UpdateSelfAreaFreePVPRank()
	{
		if(!_isRankNetInit)
		{
			return;
		}

		//---------------如果是guest登录 直接返回 不需要刷新 添加自己到排行榜
		if(FGlobalMiscData.Instance.IsGuestLogin)
		{
			return;
		}
		//---------------如果PVP排行 灌水关闭了，remove自己并且返回
		if(FGameRoot.HasInstance() && FGameRoot.Instance.zeroIncomeMgr != null&&FGameRoot.Instance.zeroIncomeMgr.IsAreaPVPRankZeroIncome())
		{
			RemoveSelfmeAreaFreePVPRank();
			return;
		}

		//如果自己上赛季排行有成绩 那么就本赛季 自己所在区域排行第XX位没有评测过 不过在线时间很长之后 评测过 list里有的话那么也不用加自己了
		if (FPVPManger.Instance.ResultMgr.BaseData.iFreeMoveLadderExp > 0 && !IsCurOnAreaFreePVPRank())
		{
			//首先按照分数排序 服务器已经帮我们排序了
			SortAreaRankForFreePVP();
			//如果有排行 那么需要判断自己的成绩能否有资格加入列表
			if (AreaFreePVPRankList.Count > 0 && AreaFreePVPRankList[AreaFreePVPRankList.Count - 1] != null)
			{
				//那就比较 自己和最后一个人的分数差别
				if (AreaFreePVPRankList[AreaFreePVPRankList.Count - 1].dwPlayerScore <= FPVPManger.Instance.ResultMgr.BaseData.iFreeMoveLadderExp)
				{
					//本人插入到最后一个进入的位置 即便排行榜人数已经够多了 也不关系
					CSSinglePlayerRankData curPlayerRank = new CSSinglePlayerRankData();
					curPlayerRank.ullPlayerID = FGlobalPlayerData.Instance.PlayerGid;
					
					AreaFreePVPRankList.Add(curPlayerRank);
				}
			}
			else //如果还没有排行呢
			{
				//那么排行榜必须有一条自己的记录
				CSSinglePlayerRankData curPlayerRank = new CSSinglePlayerRankData();
				curPlayerRank.ullPlayerID = FGlobalPlayerData.Instance.PlayerGid;
				AreaFreePVPRankList.Add(curPlayerRank);
			}
		}
	}
	/// <summary>
	/// Same as the free-PVP version, but with the PVP ladder value and list. A tie with the last
	/// entry also appends.
	/// </summary>
	public void UpdateSelfAreaPVPRank()
	{
		if(!_isRankNetInit)
		{
			return;
		}

		//---------------如果是guest登录 直接返回 不需要刷新 添加自己到排行榜
		if(FGlobalMiscData.Instance.IsGuestLogin)
		{
			return;
		}
		//---------------如果PVP排行 灌水关闭了，remove自己并且返回
		if(FGameRoot.HasInstance() && FGameRoot.Instance.zeroIncomeMgr != null&&FGameRoot.Instance.zeroIncomeMgr.IsAreaPVPRankZeroIncome())
		{
			RemoveSelfmeAreaPVPRank();
			return;
		}

		//如果自己上赛季排行有成绩 那么就本赛季 自己所在区域排行第XX位没有评测过 不过在线时间很长之后 评测过 list里有的话那么也不用加自己了
		if (FPVPManger.Instance.ResultMgr.BaseData.iPVPLadderExp > 0 && !IsCurOnAreaPVPRank())
		{
			//首先按照分数排序 服务器已经帮我们排序了
			SortAreaRankForPVP();
			//如果有排行 那么需要判断自己的成绩能否有资格加入列表
			if (AreaPVPRankList.Count > 0 && AreaPVPRankList[AreaPVPRankList.Count - 1] != null)
			{
				//那就比较 自己和最后一个人的分数差别
				if (AreaPVPRankList[AreaPVPRankList.Count - 1].dwPlayerScore <= FPVPManger.Instance.ResultMgr.BaseData.iPVPLadderExp)
				{
					//本人插入到最后一个进入的位置 即便排行榜人数已经够多了 也不关系
					CSSinglePlayerRankData curPlayerRank = new CSSinglePlayerRankData();
					curPlayerRank.ullPlayerID = FGlobalPlayerData.Instance.PlayerGid;
					
					AreaPVPRankList.Add(curPlayerRank);
				}
			}
			else //如果还没有排行呢
			{
				//那么排行榜必须有一条自己的记录
				CSSinglePlayerRankData curPlayerRank = new CSSinglePlayerRankData();
				curPlayerRank.ullPlayerID = FGlobalPlayerData.Instance.PlayerGid;
				AreaPVPRankList.Add(curPlayerRank);
			}
		}
	}

	/// <summary>
	/// Same flow as the challenge version, using MultPVEWeeklyScore with a strict comparison
	/// against the last entry, so a tie adds nothing.
	/// </summary>
	public void UpdateSelfAreaMultPVERank()
	{
		if(!_isRankNetInit)
		{
			return;
		}

		//---------------如果是guest登录 直接返回 不需要刷新 添加自己到排行榜
		if(FGlobalMiscData.Instance.IsGuestLogin)
		{
			return;
		}
		//---------------如果多人闯关排行 灌水关闭了，remove自己并且返回
		if(FGameRoot.HasInstance() && FGameRoot.Instance.zeroIncomeMgr != null&&FGameRoot.Instance.zeroIncomeMgr.IsAreaMultPVERankZeroIcome())
		{
			RemoveSelfmeAreaMultPVERank();
			return;
		}
		
		//如果自己上赛季排行有成绩 那么就本赛季 自己所在区域排行第XX位没有评测过 不过在线时间很长之后 评测过 list里有的话那么也不用加自己了
		if (FGlobalPlayerData.Instance.MultPVEWeeklyScore > 0 && PlaceOnAreaMultPVERank <= 0)
		{
			//首先按照分数排序 服务器已经帮我们排序了
			SortAreaRankForMultPVE();
			//如果有排行 那么需要判断自己的成绩能否有资格加入列表
			if (AreaMultPVERankList.Count > 0 && AreaMultPVERankList[AreaMultPVERankList.Count - 1] != null)
			{
				//那就比较 自己和最后一个人的分数差别
				if (AreaMultPVERankList[AreaMultPVERankList.Count - 1].dwPlayerScore < FGlobalPlayerData.Instance.MultPVEWeeklyScore)
				{
					//本人插入到最后一个进入的位置 即便排行榜人数已经够多了 也不关系
					CSSinglePlayerRankData curPlayerRank = new CSSinglePlayerRankData();
					curPlayerRank.ullPlayerID = FGlobalPlayerData.Instance.PlayerGid;
					
					AreaMultPVERankList.Add(curPlayerRank);
				}
			}
			else //如果还没有排行呢
			{
				//那么排行榜必须有一条自己的记录
				CSSinglePlayerRankData curPlayerRank = new CSSinglePlayerRankData();
				curPlayerRank.ullPlayerID = FGlobalPlayerData.Instance.PlayerGid;
				AreaMultPVERankList.Add(curPlayerRank);
			}
		}
	}

	//------------------將軍中好友如果有零收益的ID 那么剔除
	public void UpdateZeroIncomeFriendRank()
	{
		// Applies the zero-income flags to the local GID in the friend lists: a flagged mode loses
		// the local GID, and an unflagged mode gets it back if it is missing. The normal list is
		// never touched here.
		if(!FGameRoot.HasInstance())
		{
			return;
		}
		if(FGameRoot.Instance.zeroIncomeMgr == null )
		{
			return;
		}
		
		//---------------如果是guest登录 直接返回 不需要刷新 添加自己到排行榜
		if(FGlobalMiscData.Instance.IsGuestLogin)
		{
			return;
		}
		if(FGameRoot.Instance.zeroIncomeMgr.IsFriendChgleRankZeroInCome())
		{
			RemoveSelfFriendChgleRank();
		}
		else if(!FriendChgleRankList.Contains(FGlobalPlayerData.Instance.PlayerGid))
		{
			FriendChgleRankList.Add(FGlobalPlayerData.Instance.PlayerGid);
		}

		// One PVP flag governs both the PVP and the free-PVP friend lists.
		if(FGameRoot.Instance.zeroIncomeMgr.IsFriendPVPRankZeroInCome())
		{
			RemoveSelfFriendPVPRank();
			RemoveSelfFriendFreePVPRank();

		}
		else
		{
			if(!FriendPVPRankList.Contains(FGlobalPlayerData.Instance.PlayerGid))
			{
				FriendPVPRankList.Add(FGlobalPlayerData.Instance.PlayerGid);
			}
			
			if(!FriendFreePVPRankList.Contains(FGlobalPlayerData.Instance.PlayerGid))
			{
				FriendFreePVPRankList.Add(FGlobalPlayerData.Instance.PlayerGid);
			}
		}
		if(FGameRoot.Instance.zeroIncomeMgr.IsFriendMultPVERankZeroIncome())
		{
			RemoveSelfFriendMultPVERank();
		}
		else if(!FriendMultPVERankList.Contains(FGlobalPlayerData.Instance.PlayerGid))
		{
			FriendMultPVERankList.Add(FGlobalPlayerData.Instance.PlayerGid);
		}
	}



    //获取好友的单机特有分数
    private int GetFriendNormalScore(ulong uid)
    {
        // The local player's value comes from the level manager. A friend's value comes from role
        // info. Anyone else, including recommended players, scores 0.
        int score = 0;
        if (FGlobalPlayerData.Instance.PlayerGid == uid)
        {
			score = FGameRoot.Instance.levelMgr.GetTotalLevelScore();
        }
        else if (FFriendSysManager.Instance.IsFriend(uid))
        {
            FriendNewBaseInfo item = FFriendSysManager.Instance.GetFriendById(uid, false);
            score = item.stRoleBaseInfo.iPveTotalScore;
        }

        return score;
    }


    //获取好友的闯关分数
    private int GetFriendChgleScore(ulong uid)
    {
        //本周历史最高成绩
        int score = 0;
        // Lookup order is local player, then friend, then recommended player, and an unknown GID
        // gives 0. The last-week and history getters below follow the same order with different
        // fields.
        if (FGlobalPlayerData.Instance.PlayerGid == uid)
        {
			score = FGlobalMiscData.Instance.chlgWeeklyHighestScore;
        }
        else if (FFriendSysManager.Instance.IsFriend(uid))
        {
            FriendNewBaseInfo item = FFriendSysManager.Instance.GetFriendById(uid, false);
            score = item.stRoleBaseInfo.iChlgCurWkScore;
		}
		else if (FFriendSysManager.Instance.IsRecommendFriend(uid))
		{
			FriendNewBaseInfo item = FFriendSysManager.Instance.GetRecommendFriendById(uid, false);
			score = item.stRoleBaseInfo.iChlgCurWkScore;
        }

        return score;
    }
	
	private int GetFriendChgleScoreLastWeek(ulong uid)
    {
        //上周最高成绩
        int score = 0;
        if (FGlobalPlayerData.Instance.PlayerGid == uid)
        {
			score = FGlobalPlayerData.Instance.AccountInfo.iChlgLastWkScore;
        }
        else if (FFriendSysManager.Instance.IsFriend(uid))
        {
            FriendNewBaseInfo item = FFriendSysManager.Instance.GetFriendById(uid, false);
            score = item.stRoleBaseInfo.iChlgLastWkScore;
		}
		else if (FFriendSysManager.Instance.IsRecommendFriend(uid))
		{
			FriendNewBaseInfo item = FFriendSysManager.Instance.GetRecommendFriendById(uid, false);
			score = item.stRoleBaseInfo.iChlgLastWkScore;
        }
		
        return score;
    }
	
	private int GetFriendChgleScoreHistory(ulong uid)
    {
        //历史最高成绩
        int score = 0;
        if (FGlobalPlayerData.Instance.PlayerGid == uid)
        {
			score = FGlobalPlayerData.Instance.AccountInfo.iChlgLongAgoScore;
        }
        else if (FFriendSysManager.Instance.IsFriend(uid))
        {
            FriendNewBaseInfo item = FFriendSysManager.Instance.GetFriendById(uid, false);
            score = item.stRoleBaseInfo.iChlgLongAgoScore;
		}
		else if (FFriendSysManager.Instance.IsRecommendFriend(uid))
		{
			FriendNewBaseInfo item = FFriendSysManager.Instance.GetRecommendFriendById(uid, false);
			score = item.stRoleBaseInfo.iChlgLongAgoScore;

        }
        return score;
    }
	
	private int GetFriendFreePVPScore(ulong uid)
	{
		// Like the challenge getters, but each lookup result is null-checked, and an unknown GID
		// or a missing record returns 0.
		if (FGlobalPlayerData.Instance.PlayerGid == uid)
		{
			return FPVPManger.Instance.ResultMgr.BaseData.iFreeMoveLadderExp;
		}
		if (FFriendSysManager.Instance.IsFriend(uid))
		{
			FriendNewBaseInfo item = FFriendSysManager.Instance.GetFriendById(uid, false);
			if(item != null)
				return item.stRoleBaseInfo.iFreeMoveLadderExp;
		}
		if (FFriendSysManager.Instance.IsRecommendFriend(uid))
		{
			FriendNewBaseInfo item = FFriendSysManager.Instance.GetRecommendFriendById(uid, false);
			if(item != null)
				return item.stRoleBaseInfo.iFreeMoveLadderExp;
		}
		return 0;
	}
	private int GetFriendPVPScore(ulong uid)
	{
		if (FGlobalPlayerData.Instance.PlayerGid == uid)
		{
			return FPVPManger.Instance.ResultMgr.BaseData.iPVPLadderExp;
		}
		if (FFriendSysManager.Instance.IsFriend(uid))
		{
			FriendNewBaseInfo item = FFriendSysManager.Instance.GetFriendById(uid, false);
			if(item != null)
				return item.stRoleBaseInfo.iPVPLadderExp;
		}
		if (FFriendSysManager.Instance.IsRecommendFriend(uid))
		{
			FriendNewBaseInfo item = FFriendSysManager.Instance.GetRecommendFriendById(uid, false);
			if(item != null)
				return item.stRoleBaseInfo.iPVPLadderExp;
		}
		return 0;
	}
	
	//获取好友的多人闯关分数
	private int GetFriendMultPVEScore(ulong uid)
	{
		//本周历史最高成绩
		int score = 0;
		// The local player's weekly multi-PVE score, otherwise the friend or recommended player's
		// current-week field, or 0.
		if (FGlobalPlayerData.Instance.PlayerGid == uid)
		{
			score = FGlobalPlayerData.Instance.MultPVEWeeklyScore;
		}
		else if (FFriendSysManager.Instance.IsFriend(uid))
		{
			FriendNewBaseInfo item = FFriendSysManager.Instance.GetFriendById(uid, false);
			score = item.stRoleBaseInfo.iMultPveCurWkScore;
		}
		else if (FFriendSysManager.Instance.IsRecommendFriend(uid))
		{
			FriendNewBaseInfo item = FFriendSysManager.Instance.GetRecommendFriendById(uid, false);
			score = item.stRoleBaseInfo.iMultPveCurWkScore;
        }
		
		return score;
    }

	private int GetFriendMultPVEScoreHistory(ulong uid)
	{
		//历史最高成绩
		int score = 0;
		if (FGlobalPlayerData.Instance.PlayerGid == uid)
		{
			score = FGlobalPlayerData.Instance.MultPVEhistoricScore;
		}
		else if (FFriendSysManager.Instance.IsFriend(uid))
		{
			FriendNewBaseInfo item = FFriendSysManager.Instance.GetFriendById(uid, false);
			score = item.stRoleBaseInfo.iMultPveLongAgoScore;
		}
		else if (FFriendSysManager.Instance.IsRecommendFriend(uid))
		{
			FriendNewBaseInfo item = FFriendSysManager.Instance.GetRecommendFriendById(uid, false);
			score = item.stRoleBaseInfo.iMultPveLongAgoScore;
			
		}
		return score;
	}
	
	private int GetFriendMultPVEScoreLast(ulong uid)
	{
		//上周最高成绩
		int score = 0;
		if (FGlobalPlayerData.Instance.PlayerGid == uid)
		{
			score = FGlobalPlayerData.Instance.MultPVELastWeekScore;
		}
		else if (FFriendSysManager.Instance.IsFriend(uid))
		{
			FriendNewBaseInfo item = FFriendSysManager.Instance.GetFriendById(uid, false);
			score = item.stRoleBaseInfo.iMultPveLastWkScore;
		}
		else if (FFriendSysManager.Instance.IsRecommendFriend(uid))
		{
			FriendNewBaseInfo item = FFriendSysManager.Instance.GetRecommendFriendById(uid, false);
			score = item.stRoleBaseInfo.iMultPveLastWkScore;
			
		}
		return score;
	}

	//设置当前的排行榜结束时间（PVP玩法排行榜）
    public void SetAreaPVPRankClearing(uint uEndTime)
    {
		// Stores the PVP season end time that calculateAreaPVPRankResetTime checks, and resets the
		// stored PVP place to 0.
		_rankAreaPVPPlace = 0;
		_serverPVPRankEndTime = uEndTime;

        DateTime nowTime = System.DateTime.MinValue;
        DateTime nextTime = System.DateTime.MinValue;

        nowTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(FGlobalPlayerData.Instance.NowServerTime);
		nextTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(_serverPVPRankEndTime);
    }
	//设置当前的排行榜结束时间（闯关玩法排行榜）
	public void SetAreaChgleRankClearing(uint uEndTime)
	{
		// Stores the challenge season end time that calculateAreaChgleRankResetTime checks.
		_serverChgleRankEndTime = uEndTime;
		
		DateTime nowTime = System.DateTime.MinValue;
		DateTime nextTime = System.DateTime.MinValue;
		
		nowTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(FGlobalPlayerData.Instance.NowServerTime);
		nextTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(_serverChgleRankEndTime);
	}
	public void SetAreaMultPVERankClearing(uint uEndTime)
	{
		// Stores the multi-PVE season end time that calculateAreaMultPVERankResetTime checks.
		_serverMultPVERankEndTime = uEndTime;
		
		DateTime nowTime = System.DateTime.MinValue;
		DateTime nextTime = System.DateTime.MinValue;
		
		nowTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(FGlobalPlayerData.Instance.NowServerTime);
		nextTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(_serverMultPVERankEndTime);
	}

	void RemoveSelfmeAreaChgleRank()
	{
		// Removes only the first entry matching the local GID, then stops scanning.
		for (int i = 0; i < AreaChgleRankList.Count; ++i)
		{
			if (AreaChgleRankList[i] != null && AreaChgleRankList[i].ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
			{
				AreaChgleRankList.RemoveAt(i);
				break;
			}
		}
	}

	void RemoveSelfmeAreaPVPRank()
	{
		for (int i = 0; i < AreaPVPRankList.Count; ++i)
		{
			if (AreaPVPRankList[i] != null && AreaPVPRankList[i].ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
			{
				AreaPVPRankList.RemoveAt(i);
				break;
			}
		}
	}
	void RemoveSelfmeAreaFreePVPRank()
	{
		for (int i = 0; i < AreaFreePVPRankList.Count; ++i)
		{
			if (AreaFreePVPRankList[i] != null && AreaFreePVPRankList[i].ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
			{
				AreaFreePVPRankList.RemoveAt(i);
				break;
			}
		}
	}

	void RemoveSelfmeAreaMultPVERank()
	{
		for (int i = 0; i < AreaMultPVERankList.Count; ++i)
		{
			if (AreaMultPVERankList[i] != null && AreaMultPVERankList[i].ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
			{
				AreaMultPVERankList.RemoveAt(i);
				break;
			}
		}
	}
	public void RemoveSelfFriendChgleRank()
	{
		// List.Remove drops the first occurrence. The Contains guards used when adding keep at
		// most one copy of the local GID.
		if(FriendChgleRankList.Contains(FGlobalPlayerData.Instance.PlayerGid))
			FriendChgleRankList.Remove(FGlobalPlayerData.Instance.PlayerGid);
	}
	void RemoveSelfFriendPVPRank()
	{
		if(FriendPVPRankList.Contains(FGlobalPlayerData.Instance.PlayerGid))
			FriendPVPRankList.Remove(FGlobalPlayerData.Instance.PlayerGid);
	}
	void RemoveSelfFriendFreePVPRank()
	{
		if(FriendFreePVPRankList.Contains(FGlobalPlayerData.Instance.PlayerGid))
			FriendFreePVPRankList.Remove(FGlobalPlayerData.Instance.PlayerGid);
	}
	void RemoveSelfFriendMultPVERank()
	{
		if(FriendMultPVERankList.Contains(FGlobalPlayerData.Instance.PlayerGid))
			FriendMultPVERankList.Remove(FGlobalPlayerData.Instance.PlayerGid);
	}

	/// <summary>
	/// Adds or overwrites the single remembered GID for the view.
	/// </summary>
	public void StoreClickRoleId(ERankViewType viewType , ulong roleId)
	{
		if(clickRoleUIDDic.ContainsKey(viewType))
		{
			clickRoleUIDDic[viewType] = roleId;
		}
		else
		{
			clickRoleUIDDic.Add(viewType , roleId);
		}
	}

	/// <summary>
	/// Returns 0 when no click is stored for the view or for any view type not listed below.
	/// Otherwise it looks the stored GID up in that view's list.
	/// </summary>
	public int GetShowIndex(ERankViewType viewType)
	{
		if(!clickRoleUIDDic.ContainsKey(viewType))
		{
			return 0;
		}
		switch (viewType)
		{
		case ERankViewType.RVT_FriendChalg:
			return GetAdjustIndex(FriendChgleRankList ,clickRoleUIDDic[viewType]);
		case ERankViewType.RVT_FriendPVP:
			return GetAdjustIndex(FriendPVPRankList ,clickRoleUIDDic[viewType]);
		case ERankViewType.RVT_FriendFreePVP:
			return GetAdjustIndex(FriendFreePVPRankList ,clickRoleUIDDic[viewType]);
		case ERankViewType.RVT_FriendMultPVE:
			return GetAdjustIndex(FriendMultPVERankList ,clickRoleUIDDic[viewType]);
		case ERankViewType.RVT_AreaChalg:
			return GetAdjustIndex(AreaChgleRankList ,clickRoleUIDDic[viewType]);
		case ERankViewType.RVT_AreaPVP:
			return GetAdjustIndex(AreaPVPRankList ,clickRoleUIDDic[viewType]);
		case ERankViewType.RVT_AreaFreePVP:
			return GetAdjustIndex(AreaFreePVPRankList ,clickRoleUIDDic[viewType]);
		case ERankViewType.RVT_AreaMultPVE:
			return GetAdjustIndex(AreaMultPVERankList ,clickRoleUIDDic[viewType]);
		}
		return 0;
	}

	/// <summary>
	/// Returns the row two below the clicked one, clamped to the last index, or 0 when the GID is
	/// absent or the list is empty. With 10 rows, a click at index 3 gives 5, and a click at index
	/// 8 gives 10, clamped to 9. A one-row list always yields 0.
	/// </summary>
	int GetAdjustIndex(List<ulong> showList ,ulong clickRoleId)
	{
		if(showList == null||showList.Count<1)
			return 0;

		int listMaxIndex = showList.Count -1;
		for(int i = 0 ;i<showList.Count;i++)
		{
			if(showList[i] == clickRoleId)
			{
				//下标i + 2；
				return (i + 2) > listMaxIndex ? listMaxIndex : (i + 2);
			}
		}
		return 0;
	}

	/// <summary>
	/// Same rule over regional entries, matched on ullPlayerID.
	/// </summary>
	int GetAdjustIndex(List<CSSinglePlayerRankData> showList ,ulong clickRoleId)
	{
		if(showList == null||showList.Count<1)
			return 0;
		
		int listMaxIndex = showList.Count -1;
		for(int i = 0 ;i<showList.Count;i++)
		{
			if(showList[i].ullPlayerID == clickRoleId)
			{
				//下标i + 2；
				return (i + 2) > listMaxIndex ? listMaxIndex : (i + 2);
			}
		}
		return 0;
	}

    /// <summary>
    /// Descending by normal total score, where 0 means equal. It reads scores through Instance for
    /// both GIDs.
    /// </summary>
    public static int CompareNoramlFunc(ulong a, ulong b)
    {
        int iScoreA = Instance.GetFriendNormalScore(a);
        int iScoreB = Instance.GetFriendNormalScore(b);

        if (iScoreA < iScoreB)
        {
            return 1;
        }
        else if (iScoreA > iScoreB)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Orders the challenge friend list in tiers. Non-recommended players come before recommended
    /// ones. Then a positive score this week beats none. If neither has one, a positive score last
    /// week beats none, and if neither has that either, the all-time best decides. Within a tier,
    /// higher scores come first and ties go to the lower GID. Example: A has 0 this week and 700
    /// last week, B has 0 and 0 with an all-time best of 2000. A ranks first because the last-week
    /// tier is checked before the all-time best.
    /// </summary>
    public static int CompareChgleFunc(ulong a, ulong b)
    {
		//优先级最低的是推荐好友
		if(FFriendSysManager.Instance.IsRecommendFriend(a) && !FFriendSysManager.Instance.IsRecommendFriend(b))//a是推荐
		{
			return 1;
		}
		else if(!FFriendSysManager.Instance.IsRecommendFriend(a) && FFriendSysManager.Instance.IsRecommendFriend(b))//b是推荐
		{
			return -1;
		}
        int iScoreA = Instance.GetFriendChgleScore(a);
        int iScoreB = Instance.GetFriendChgleScore(b);
		
		if(iScoreA > 0 && iScoreB > 0)//本周有最高分的情况 按照分数直接排序
		{
			if (iScoreA < iScoreB)
			{
				return 1;
			}
			else if (iScoreA > iScoreB)
			{
				return -1;
			}
			else
			{
				if(a > b)
				{
					return 1;
				}
				else if(a < b)
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}
		}
		else if(iScoreA > 0 && iScoreB <= 0)
		{
			return -1;
		}
		else if(iScoreA <= 0 && iScoreB > 0)
		{
			return 1;
		}
		else
		{
			int lastScoreA = Instance.GetFriendChgleScoreLastWeek(a);
			int lastScoreB = Instance.GetFriendChgleScoreLastWeek(b);
			
			if(lastScoreA > 0 && lastScoreB > 0 )//上周最高分的情况 也直接根据分数排序
			{
				if (lastScoreA < lastScoreB)
				{
					return 1;
				}
				else if (lastScoreA > lastScoreB)
				{
					return -1;
				}
				else
				{
					if(a > b)
					{
						return 1;
					}
					else if(a < b)
					{
						return -1;
					}
					else
					{
						return 0;
					}
				}
			}
			else if(lastScoreA > 0 && lastScoreB <= 0)
			{
				return -1;
			}
			else if(lastScoreA <= 0 && lastScoreB > 0)
			{
				return 1;
			}
			else//谁没有历史分 (他们本周和上周都是没有排行) 那么需要根据历史最高分排序
			{
				int historyA = Instance.GetFriendChgleScoreHistory(a);
				int historyB = Instance.GetFriendChgleScoreHistory(b);
				
				if (historyA < historyB)
				{
					return 1;
				}
				else if (historyA > historyB)
				{
					return -1;
				}
				else
				{
					if(a > b)
					{
						return 1;
					}
					else if(a < b)
					{
						return -1;
					}
					else
					{
						return 0;
					}
				}
			}
		}
    }
	
	/// <summary>
	/// Recommended players go last, then players are ordered by free-move ladder value descending,
	/// with ties going to the lower GID.
	/// </summary>
	public static int CompareFreePVPFunc(ulong a, ulong b)
	{
		//优先级最低的是推荐好友
		if(FFriendSysManager.Instance.IsRecommendFriend(a) && !FFriendSysManager.Instance.IsRecommendFriend(b))//a是推荐
		{
			return 1;
		}
		else if(!FFriendSysManager.Instance.IsRecommendFriend(a) && FFriendSysManager.Instance.IsRecommendFriend(b))//b是推荐
		{
			return -1;
		}
		int iScoreA = Instance.GetFriendFreePVPScore(a);
		int iScoreB = Instance.GetFriendFreePVPScore(b);
		
		if (iScoreA < iScoreB)
		{
			return 1;
		}
		else if (iScoreA > iScoreB)
		{
			return -1;
		}
		else
		{
			if(a > b)
			{
				return 1;
			}
			else if(a < b)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}
	}
	/// <summary>
	/// Same ordering as the free-PVP comparer, using the PVP ladder value.
	/// </summary>
	public static int ComparePVPFunc(ulong a, ulong b)
	{
		//优先级最低的是推荐好友
		if(FFriendSysManager.Instance.IsRecommendFriend(a) && !FFriendSysManager.Instance.IsRecommendFriend(b))//a是推荐
		{
			return 1;
		}
		else if(!FFriendSysManager.Instance.IsRecommendFriend(a) && FFriendSysManager.Instance.IsRecommendFriend(b))//b是推荐
		{
			return -1;
		}
		int iScoreA = Instance.GetFriendPVPScore(a);
		int iScoreB = Instance.GetFriendPVPScore(b);
		
		if (iScoreA < iScoreB)
		{
			return 1;
		}
		else if (iScoreA > iScoreB)
		{
			return -1;
		}
		else
		{
			if(a > b)
			{
				return 1;
			}
			else if(a < b)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}
	}

    /// <summary>
    /// For the local player, the live total level score replaces the server score. Ordering is
    /// descending, with ties going to the lower GID.
    /// </summary>
    public static int CompareAreaNormalRank(CSSinglePlayerRankData a, CSSinglePlayerRankData b)
    {
        uint iScoreA = a.dwPlayerScore;
        uint iScoreB = b.dwPlayerScore;
        if (a.ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
        {
			iScoreA = (uint)FGameRoot.Instance.levelMgr.GetTotalLevelScore();
        }
        if ((b.ullPlayerID == FGlobalPlayerData.Instance.PlayerGid))
        {
			iScoreB = (uint)FGameRoot.Instance.levelMgr.GetTotalLevelScore();
        }

        if (iScoreA < iScoreB)
        {
            return 1;
        }
        else if (iScoreA > iScoreB)
        {
            return -1;
        }
        else
        {
            if (a.ullPlayerID > b.ullPlayerID)
            {
                return 1;
            }
            else if (a.ullPlayerID < b.ullPlayerID)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
    /// <summary>
    /// For the local player, the score used is the larger of the entry's score and
    /// chlgWeeklyHighestScore. An entry stored at 350 with a local 400 compares as 400, and a
    /// placeholder with 0 takes the local value.
    /// </summary>
    public static int CompareAreaChgleRank(CSSinglePlayerRankData a, CSSinglePlayerRankData b)
    {
        uint iScoreA = a.dwPlayerScore;
        uint iScoreB = b.dwPlayerScore;
        if (a.ullPlayerID == FGlobalPlayerData.Instance.PlayerGid && (FGlobalMiscData.Instance.chlgWeeklyHighestScore > iScoreA))
        {
			iScoreA = (uint)FGlobalMiscData.Instance.chlgWeeklyHighestScore;
        }
        if ((b.ullPlayerID == FGlobalPlayerData.Instance.PlayerGid && (FGlobalMiscData.Instance.chlgWeeklyHighestScore > iScoreB)))
        {
			iScoreB = (uint)FGlobalMiscData.Instance.chlgWeeklyHighestScore;
        }

        if (iScoreA < iScoreB)
        {
            return 1;
        }
        else if (iScoreA > iScoreB)
        {
            return -1;
        }
        else
        {
            if (a.ullPlayerID > b.ullPlayerID)
            {
                return 1;
            }
            else if (a.ullPlayerID < b.ullPlayerID)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
    /// <summary>
    /// The local player's entry always compares with the current PVP ladder value, even when it is
    /// lower than the server score.
    /// </summary>
    public static int CompareAreaPVPRank(CSSinglePlayerRankData a, CSSinglePlayerRankData b)
    {
        uint iScoreA = a.dwPlayerScore;
        uint iScoreB = b.dwPlayerScore;
        if (a.ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
        {
			iScoreA = (uint)FPVPManger.Instance.ResultMgr.BaseData.iPVPLadderExp;
        }
        if ((b.ullPlayerID == FGlobalPlayerData.Instance.PlayerGid))
        {
			iScoreB = (uint)FPVPManger.Instance.ResultMgr.BaseData.iPVPLadderExp;
        }

        if (iScoreA < iScoreB)
        {
            return 1;
        }
        else if (iScoreA > iScoreB)
        {
            return -1;
        }
        else
        {
            if (a.ullPlayerID > b.ullPlayerID)
            {
                return 1;
            }
            else if (a.ullPlayerID < b.ullPlayerID)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
	/// <summary>
	/// Same rule as the PVP comparer, with the free-move ladder value.
	/// </summary>
	public static int CompareAreaFreePVPRank(CSSinglePlayerRankData a, CSSinglePlayerRankData b)
	{
		uint iScoreA = a.dwPlayerScore;
		uint iScoreB = b.dwPlayerScore;
		if (a.ullPlayerID == FGlobalPlayerData.Instance.PlayerGid)
		{
			iScoreA = (uint)FPVPManger.Instance.ResultMgr.BaseData.iFreeMoveLadderExp;
		}
		if ((b.ullPlayerID == FGlobalPlayerData.Instance.PlayerGid))
		{
			iScoreB = (uint)FPVPManger.Instance.ResultMgr.BaseData.iFreeMoveLadderExp;
		}
		if (iScoreA < iScoreB)
		{
			return 1;
		}
		else if (iScoreA > iScoreB)
		{
			return -1;
		}
		else
		{
			if (a.ullPlayerID > b.ullPlayerID)
			{
				return 1;
			}
			else if (a.ullPlayerID < b.ullPlayerID)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}
	}
	
    //多人闯关的排序函数
    public static int CompareMutlPVEFunc(ulong a, ulong b)
    {
		//优先级最低的是推荐好友
		if(FFriendSysManager.Instance.IsRecommendFriend(a) && !FFriendSysManager.Instance.IsRecommendFriend(b))//a是推荐
		{
			return 1;
		}
		else if(!FFriendSysManager.Instance.IsRecommendFriend(a) && FFriendSysManager.Instance.IsRecommendFriend(b))//b是推荐
		{
			return -1;
		}
		
		// Same tiers as CompareChgleFunc, using the multi-PVE current-week, last-week and all-time
		// scores in that order.
		int iScoreA = Instance.GetFriendMultPVEScore(a);
		int iScoreB = Instance.GetFriendMultPVEScore(b);
		if(iScoreA > 0 && iScoreB > 0)
		{
			if (iScoreA < iScoreB)
			{
				return 1;
			}
			else if (iScoreA > iScoreB)
			{
				return -1;
			}
			else
			{
				if(a > b)
				{
					return 1;
				}
				else if(a < b)
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}
		}
		else if(iScoreA > 0 && iScoreB <= 0)
		{
			return -1;
		}
		else if(iScoreA <= 0 && iScoreB > 0 )
		{
			return 1;
		}
		else
		{
			int lastScoreA = Instance.GetFriendMultPVEScoreLast(a);
			int lastScoreB = Instance.GetFriendMultPVEScoreLast(b);
			
			if(lastScoreA > 0 && lastScoreB > 0)
			{
				if (lastScoreA < lastScoreB)
				{
					return 1;
				}
				else if (lastScoreA > lastScoreB)
				{
					return -1;
				}
				else
				{
					if(a > b)
					{
						return 1;
					}
					else if(a < b)
					{
						return -1;
					}
					else
					{
						return 0;
					}
				}
			}
			else if(lastScoreA > 0 && lastScoreB <= 0)
			{
				return -1;
			}
			else if(lastScoreA <= 0 && lastScoreB > 0)
			{
				return 1;
			}
			else
			{
				int historyA = Instance.GetFriendMultPVEScoreHistory(a);
				int historyB = Instance.GetFriendMultPVEScoreHistory(b);
				
				if (historyA < historyB)
				{
					return 1;
				}
				else if (historyA > historyB)
				{
					return -1;
				}
				else
				{
					if(a > b)
					{
						return 1;
					}
					else if(a < b)
					{
						return -1;
					}
					else
					{
						return 0;
					}
				}
			}
		}
    }

    //多人闯关的排序函数
    public static int CompareAreaMutlPVEFunc(CSSinglePlayerRankData a, CSSinglePlayerRankData b)
    {
        // For the local player, the larger of the entry's score and MultPVEWeeklyScore is used, so
        // an appended placeholder sorts by the local weekly score. Ties go to the lower GID.
        uint iScoreA = a.dwPlayerScore;
        uint iScoreB = b.dwPlayerScore;
        if (a.ullPlayerID == FGlobalPlayerData.Instance.PlayerGid && (FGlobalPlayerData.Instance.MultPVEWeeklyScore > iScoreA))
        {
            iScoreA = (uint)FGlobalPlayerData.Instance.MultPVEWeeklyScore;
        }
        if ((b.ullPlayerID == FGlobalPlayerData.Instance.PlayerGid && (FGlobalPlayerData.Instance.MultPVEWeeklyScore > iScoreB)))
        {
            iScoreB = (uint)FGlobalPlayerData.Instance.MultPVEWeeklyScore;
        }

        if (iScoreA < iScoreB)
        {
            return 1;
        }
        else if (iScoreA > iScoreB)
        {
            return -1;
        }
        else
        {
            if (a.ullPlayerID > b.ullPlayerID)
            {
                return 1;
            }
            else if (a.ullPlayerID < b.ullPlayerID)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }


}
