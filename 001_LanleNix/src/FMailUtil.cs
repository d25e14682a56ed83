/*
 * Sets an item's quality background sprite. Types 1 and 2 take the quality from the rev-id table,
 * and other types take the color index straight from the item's local description.
 */
using protocol;
using tsf4g_tdr_csharp;
using UnityEngine;

public class FMailUtil : MonoBehaviour
{
    public static void SetItemColor(int type, ref UISprite itemColor, int revID, int resID)
	{
        // A null sprite, or a missing table record below, logs a warning and leaves the sprite
        // unchanged.
        if (null == itemColor)
        {
            FFileLogger.LogWarning("FMailUtils::SetItemColor():itemColor is null");
            return;
        }
        if (type == 1 || type == 2)
        {
            tdrStruct.ResItemRevInfo revItem = FTableMgr.Instance.itemIDRevTable.FindRecord(revID);
            if (null == revItem)
            {
                FFileLogger.LogWarning("FMailUtils::SetItemColor():item's revID is error :" + revID);
                return;
            }
            // Rev items map their quality to a color index first; other items already carry the
            // color index in iColor.
            int iColor = StorageModule.Instance.GetColorIndexByQuality(revItem.iQuality);
            itemColor.spriteName = StorageModule.Instance.GetQualityBgImg(iColor);
        }
        else
        {
            tdrStruct.ResItemInfo RecInfo = StorageModule.Instance.GetLocalItemDescByResID(resID);
            if (null == RecInfo)
            {
                FFileLogger.LogWarning("FMailUtils::SetItemColor():item's resID is error :" + resID);
                return;
            }
            itemColor.spriteName = StorageModule.Instance.GetQualityBgImg(RecInfo.iColor);
        }
	}
}
