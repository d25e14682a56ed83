/*
 * Fills the team PVE loading screen with one member card per occupied team slot and shifts the
 * card row by the number of unused cards. Background and title come from the current map's
 * sub-level and its chapter. SetPercent passes one progress value to every card.
 */
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FPVETeamLoading : MonoBehaviour
{
	public FPVETeamLoadingMemberItem[] memberItemList;
		
	public UILabel TipsLabel;
    public UITexture teamPveLoadingBg;
    public UILabel teamPveLoadingTitle;

    void OnDestroy()
    {

        // Clearing mainTexture drops the screen's reference to the loaded background when the
        // object is destroyed.
        if (teamPveLoadingBg != null)
        {
            teamPveLoadingBg.mainTexture = null;
        }
    }
    public void UpdateInfo()
    {
        List<CSMatchPlayerData> teamPlayerList = FPVPManger.Instance.TeamPlayerList;
        int size = 0;
        // Only entries with a non-zero role id are counted; the first size cards are filled from
        // the list in order and the rest are hidden.
        for (int i = 0; i < teamPlayerList.Count; i++)
        {
            if (teamPlayerList[i].ullRoleID != 0)
            {
                size++;
            }
        }
        for(int i = 0;i< memberItemList.Length;i++)
        {
            if(size <= i)
            {
                memberItemList[i].gameObject.SetActive(false);
            }
            else
            {
                memberItemList[i].gameObject.SetActive(true);
                memberItemList[i].SetPlayerInfo(teamPlayerList[i]);
            }
        }
        // The row moves right by 95 per unused card: with four cards and two members, x is 190.
        int positionChangeMemeber = 95;
        memberItemList[0].transform.parent.localPosition = new Vector3((float)(memberItemList.Length - size) * positionChangeMemeber, 0);

        // Background and title stay unchanged when the sub-level or its chapter cannot be found.
        FSubLevel level = FSectionMgr.Instance.GetSublevel(FTeamPVEMgr.Instance.curMapID);
        if(level!=null)
        {
            FSection section = FSectionMgr.Instance.GetSection(level.chapterId);
            if(section !=null)
            {
                FResourceMgr.Instance.LoadTexture(teamPveLoadingBg, section.loadingBg);
                teamPveLoadingTitle.text = level.name;
            }
        }
        
    }

    public void SetPercent(int percent)
	{
		for(int i =0;i< memberItemList.Length;i++)
		{
			memberItemList[i].SetPercent(percent);
		}
	}
}
