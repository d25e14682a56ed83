/*
 * Shows an integer score on the attached label and plays a quick scale pop from 1.5 back to normal
 * size whenever the value changes.
 */
using UnityEngine;

public class FchlgSkipScoreBar : MonoBehaviour
{
    private UILabel scoreLabel;
    private int curScore;

    private void Awake()
    {
        scoreLabel = GetComponent<UILabel>();
        if (scoreLabel != null)
        {
            scoreLabel.text = curScore.ToString();
        }
    }

    private void Start()
    {

    }

    public void SetScore(int num)
    {
        // A missing label or an unchanged value leaves both the score and the label untouched, so
        // no pop plays and AddScore has no effect.
        if (scoreLabel != null && num != curScore)
        {
            TweenScale t = UITweener.Begin<TweenScale>(gameObject, 0.2f);
            if (t)
            {
                t.from = new Vector3(1.5f, 1.5f, 1f);
                t.to = Vector3.one;
            }
            curScore = num;
            scoreLabel.text = curScore.ToString();
        }
    }

    public void AddScore(int num)
    {
        SetScore(curScore + num);
    }
}
