/*
 * Picks and holds the rule object for a special PVP match. InitFestivalMode builds one of six mode
 * classes from the match subtype, IsFestivalMode reports whether one was built, and ClearData
 * drops it. curFestivalMode can be read anywhere but is set only by these two methods.
 */
using UnityEngine;

//============================================================
/// <summary>
/// 节日PVP区分的关键接口
/// </summary>
//============================================================

//===============================
// 节日管理器
//===============================
public class FPVPFestivalManager
{
    //===============================
    // 模式
    //===============================
    public FPVPFestivalModeBase curFestivalMode { get; private set; }

    public void InitFestivalMode( protocol.PVPMatchSubType subType )
    {
        // Cleared first so a previous match's mode never survives a call whose subtype has no mode
        // class.
        curFestivalMode = null;
        switch( subType )
        {
			case protocol.PVPMatchSubType.PVP_MATCH_SUBTYPE_ELITEMONSTER:
				curFestivalMode = new FPVPFestivalMode_LansquenetsKOF();
				break;
            case protocol.PVPMatchSubType.PVP_MATCH_SUBTYPE_BIGHEAD:       //无限大头
                curFestivalMode = new FPVPFestivalMode_BigHead();
                break;
			case protocol.PVPMatchSubType.PVP_MATCH_SUBTYPE_DEAD_SELECT_ELITEMONSTER:
				curFestivalMode = new FPVPFestivalMode_PkWithLansquenet();
                break;
			case protocol.PVPMatchSubType.PVP_MATCH_SUBTYPE_NEUTRALISM:
				curFestivalMode = new FPVPFestivalMode_NeutralUnit();
				break;
			case protocol.PVPMatchSubType.PVP_MATCH_SUBTYPE_RESPOINT_PVP:
				curFestivalMode = new FPVPFestivalMode_GetRes();
				break;

			case protocol.PVPMatchSubType.PVP_MATCH_SUBTYPE_SELECT_ELITEMONSTER:
				curFestivalMode = new FPVPFestivalMode_SelectLansPK();
				break;
        }
    }

    /// <summary>
    /// 判断是否节日模式
    /// </summary>
    public bool IsFestivalMode()
    {
        // True only after InitFestivalMode matched a subtype and before ClearData runs.
        return (null != curFestivalMode);
    }

    /// <summary>
    /// 清空数据
    /// </summary>
    public void ClearData()
    {
        curFestivalMode = null;
    }
}
