/*
 * Shows the outcome of one promotion match by activating the marker for a win, loss or no match
 * and hiding the other two; any other result hides all three, and each unassigned marker is
 * skipped.
 */
using UnityEngine;
using protocol;

public class FCompetitionJinJiItem : MonoBehaviour
{
    public GameObject winGo;
    public GameObject failGo;
    public GameObject emptyGo;

    public void SetJinJiResult(LmPromotionMatchResult result)
    {
        if (winGo)
        {
            winGo.SetActive(result == LmPromotionMatchResult.enLPMR_Win);
        }

        if (failGo)
        {
            failGo.SetActive(result == LmPromotionMatchResult.enLPMR_Lose);
        }

        if (emptyGo)
        {
            emptyGo.SetActive(result == LmPromotionMatchResult.enLPMR_NoMatch);
        }
    }
}
