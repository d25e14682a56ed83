/*
 * Shows the live score on this object's label in standalone PVE runs that are challenges, new-mode
 * challenges or gold-by-score levels, and disables the label elsewhere. Start works out which case
 * applies from the current sub-level and sets the first text. Update polls the same score source
 * each frame and, when the score changes, rewrites the text and plays a short scale pop.
 */
using UnityEngine;

public class FScoreBar : MonoBehaviour
{
    private UILabel score;

    private int lastScore;

    private bool _needUpdate = false;

    private ELevelType _levelType;

    void Awake()
    {
        score = GetComponent<UILabel>();
    }

    void Start()
    {
        // If there is no sub-level for the current level ID, updates stay off.
        FSubLevel level = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (level == null)
        {
            _needUpdate = false;
            return;
        }

        _levelType = level.levelType;

        _needUpdate = FGlobalMiscData.Instance.IsStandalonePVEMode()
            && (FChallengeManager.IsChlging
            || _levelType == ELevelType.GiveGoldByScore
			|| FGlobalMiscData.Instance.IsChallengeNewMode()
            );

        if (!_needUpdate)
        {
            score.enabled = false;
        }

        // Score sources in order of priority: the challenge score first, then the new challenge
        // mode, then the game manager's score for gold-by-score levels.
        if (FChallengeManager.IsChlging)
        {
            lastScore = FGlobalPlayerData.Instance.GetChlgRealtimeTotalScore(_levelType);
        }
		else if (FGlobalMiscData.Instance.IsChallengeNewMode ())
		{
			lastScore = FChallengeNewManager.Instance.GetRealtimeTotalScore();
		}
        else if (_levelType == ELevelType.GiveGoldByScore)
        {
            lastScore = FGameManager.Instance.PlayerScore;
        }

        score.text = "" + lastScore;
    }

    void Update()
    {
        if (!_needUpdate)
        {
            return;
        }

        int newScore = lastScore;

        if (FChallengeManager.IsChlging)
        {
            newScore = FGlobalPlayerData.Instance.GetChlgRealtimeTotalScore(_levelType);
        }
		else if (FGlobalMiscData.Instance.IsChallengeNewMode ())
		{
			newScore = FChallengeNewManager.Instance.GetRealtimeTotalScore();
		}
        else if (_levelType == ELevelType.GiveGoldByScore)
        {
            newScore = FGameManager.Instance.PlayerScore;
        }

        if (newScore == lastScore)
        {
            return;
        }

        score.text = "" + newScore;
        if (lastScore != newScore)
        {
            // Pops from 1.5 times size back to normal over 0.3 s on each change.
            TweenScale ts = UITweener.Begin<TweenScale>(gameObject, 0.3f);
            if (ts)
            {
                ts.from = new Vector3(1.5f, 1.5f, 1);
                ts.to = Vector3.one;
            }
            lastScore = newScore;
        }
    }
}
