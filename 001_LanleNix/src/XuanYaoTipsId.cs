using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using System;

/// <summary>
/// Broadcast ids run consecutively from 2001 and identify each announcement, so existing values
/// must keep their numbers and new entries should take the next unused one.
/// </summary>
public enum XuanYaoTipsId
{    
	BROADCAST_WEAPON  = 2001,//获得特殊武器
	BROADCAST_CHALLENGE_RANK_FIRST = 2002,//获得挑战排行榜 的银星
	BROADCAST_PK_GOLDDIAMAND = 2003,//pk中金钻排位
	BROADCAST_PK_BIG_GENERAL = 2004,//pk中将星达成
	BROADCAST_VIP8 = 2005,//VIP8公告
	BROADCAST_GEN_VIP9 = 2006,//vip9公告
	BROADCAST_SHAKE_GET_AWARD = 2007,//摇一摇开箱子获得公告

	BROADCAST_FREEMOVE_PK_GOLDDIAMAND = 2008,//跑定爆金钻
	BROADCAST_LM_FIRST_CHANGE  = 2009,  //战神争霸 盟主挑战成功
	BROADCAST_LM_KILL_Best_God = 2010,  //战神争霸 完美一击 最佳战神
	BROADCAST_LM_BE_GOD        = 2011,  //战神争霸 完美一击 新战神
	BROADCAST_LM_PROMOTE       = 2012,  //战神争霸 单次晋职
	BROADCAST_LM_PLACE         = 2013,  //战神争霸 单次战功
	BROADCAST_LM_KILL_God      = 2014,  //战神争霸 击败战神
	BROADCAST_Wish             = 2015,  //王者许愿
}
