/*
 * Popup for one summon award tier, opened by FUISummonAward. Show titles it with the success
 * count, shows the received mark, and fills items from the manager's receive info for that count.
 * It then moves itself next to the pressed cell.
 */
using protocol;
using UnityEngine;

public class FUISummonAwardDetail : MonoBehaviour
{
    public UILabel title;
    public GameObject haveGet;
    public FUIItem[] items;

    public void Show(tdrStruct.ResSavePlayerAwardCfg cfg, bool isHasGet, Vector3 position)
    {
        if (cfg == null)
            return;

        gameObject.SetActive(true);

        haveGet.SetActive(isHasGet);
        title.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700504), cfg.iSuccessNum);

        // Without receive info for that count, the items keep their previous contents.
        if (FGameRoot.Instance.haulBackMgr.dicSummonAward.ContainsKey(cfg.iSuccessNum))
        {
            SavePlayerGiftReceiveInfo info = FGameRoot.Instance.haulBackMgr.dicSummonAward[cfg.iSuccessNum];
            int count = Mathf.Min(items.Length, info.iAwardCount);
            for (int i = 0; i < count; ++i)
            {
                items[i].SetData(info.astAwards[i].iItemId, info.astAwards[i].iRevId, info.astAwards[i].iItemNum, 0);
            }

            // Slots past the award count are hidden.
            for (int i = count; i < items.Length; ++i)
            {
                items[i].gameObject.SetActive(false);
            }
        }

        // Keeps the cell's z, shifts x by 0.5 world units and pins y to 0, so the popup sits to
        // the right at a fixed height.
        position.x += 0.5f;
        position.y = 0.0f;
        transform.position = position;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
