/*
 * Scene component that marks a multiplayer map object with an ID, team, group and type, and
 * registers itself with FMatchMapMgr. Awake registers bunkers, fractured chunks and spawn-point
 * types under the WidgetID it has at that moment. Barrel-like types register only in SetWidgetId,
 * after their ID is assigned, and are removed again in OnDespawned. IsNeutralWidget tells which
 * types belong to no team.
 */
using UnityEngine;

public class FMatchWidget : MonoBehaviour {

    public int WidgetID;    // 唯一ID

    public int teamNum;     // 属于哪个队伍

    public int GroupId;     // 同一个组的widget一起摧毁

    public EMutiPlayerWidgetType WidgetType;    // 类型

    public int levelIdx = -1;   // 地图中的等级信息

    void Awake()
    {
        // Barrel pawns and auto doors register nothing here; any type not listed is logged as
        // unknown.
        switch (WidgetType)
        {
            case EMutiPlayerWidgetType.WIDGET_TYPE_BUNKER:
                FMatchMapMgr.Instance.AddToBunkerMapping(WidgetID, GetComponent<FBunker>());
                break;
            case EMutiPlayerWidgetType.WIDGET_TYPE_FRACTURED_CHUNK:
                FMatchMapMgr.Instance.AddToFracturedChunkMapping(WidgetID, GetComponent<FFracturedChunk>());
                break;
            case EMutiPlayerWidgetType.WIDGET_TYPE_BARRAL_PAWN:
                break;
            case EMutiPlayerWidgetType.WIDGET_TYPE_AUTO_DOOR:
                break;
            case EMutiPlayerWidgetType.WIDGET_TYPE_PICKUP_SPAWN_POINT:
            case EMutiPlayerWidgetType.WIDGET_TYPE_SMALL_BARREL_SP:
            case EMutiPlayerWidgetType.WIDGET_TYPE_BIG_BARREL_SP:
            case EMutiPlayerWidgetType.WIDGET_TYPE_POISION_BARREL_SP:
            case EMutiPlayerWidgetType.WIDGET_TYPE_BOMB_SP:
            case EMutiPlayerWidgetType.WIDGET_TYPE_SCORE_WIDGET_SP:
            case EMutiPlayerWidgetType.WIDGET_TYPE_DAMGE_AREA_WIDGET_SP:
            case EMutiPlayerWidgetType.WIDGET_TYPE_ROCKET_WIDGET_SP:
                // Spawn-point types register the widget itself instead of a component.
                FMatchMapMgr.Instance.AddToPickupPointMapping(WidgetID, this);
                break;
            default:
                FDebug.LogError("Unkown WidgetType="+WidgetType);
                break;
        }
    }

    /// <summary>
    /// 场景加载后调用该接口给widget赋值，以便区分场景的中的相同的渲染体
    /// </summary>
    /// <param name="newWidgetId"></param>
    public void SetWidgetId(int newWidgetId)
    {
        // The new ID replaces the old one; registrations made in Awake keep the ID the widget had
        // then.
        WidgetID = newWidgetId;

        switch (WidgetType)
        {
            case EMutiPlayerWidgetType.WIDGET_TYPE_BARRAL_PAWN:
            case EMutiPlayerWidgetType.WIDGET_TYPE_POISION_BARREL_SP:
            case EMutiPlayerWidgetType.WIDGET_TYPE_ROCKET_WIDGET_SP:
                FMatchMapMgr.Instance.AddToBarrelMapping(WidgetID, GetComponent<FBarrelPawn>());
                break;
            default:
                break;
        }
    }

    public void OnDespawned()
    {
        // The types added to the barrel mapping in SetWidgetId are removed here.
        switch (WidgetType)
        {       
            case EMutiPlayerWidgetType.WIDGET_TYPE_BARRAL_PAWN:
            case EMutiPlayerWidgetType.WIDGET_TYPE_POISION_BARREL_SP:
            case EMutiPlayerWidgetType.WIDGET_TYPE_ROCKET_WIDGET_SP:
                // Removal uses the current WidgetID, which matches the key SetWidgetId registered
                // under as long as the ID hasn't changed since.
                FMatchMapMgr.Instance.RemoveFromBarrelMapping(WidgetID);
                break;
               
            default:
                break;
        }
    }

    /// <summary>
    /// Only score and damage-area spawn types count as neutral.
    /// </summary>
    public static bool IsNeutralWidget(EMutiPlayerWidgetType widgetType)
    {
        switch (widgetType)
        {
            case EMutiPlayerWidgetType.WIDGET_TYPE_SCORE_WIDGET_SP:
            case EMutiPlayerWidgetType.WIDGET_TYPE_DAMGE_AREA_WIDGET_SP:
                return true;
            default:
                break;
        }
        return false;
    }
}
