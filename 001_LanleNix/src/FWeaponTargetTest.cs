/*
 * Scores test shots on a ring target and averages the results over repeated test runs. Start
 * measures the target's center and radius from mesh bounds, and AddShotData records hits by shot
 * number. When firing stops, AnalysisShotRes scores the hits, updates a running average across
 * runs and shows it, and PrintTestResult updates per-shot running averages and logs them once
 * MAX_TEST_TIMES runs have passed. SetTestShotCount must be called first to size the per-shot list
 * and reset the counters, and OnStartFire advances the run count.
 */
using System.Collections.Generic;
using UnityEngine;

public class FWeaponTargetTest
    : MonoBehaviour
{
    /// <summary>
    /// Number of equal-width rings, which is also the top score.
    /// </summary>
    protected const int ringCount = 10;
    protected const int MAX_TEST_TIMES = 5;
    public GameObject targetCenterGo;
    public GameObject targetOutGo;

    protected FWeapon testWeapon;
    protected List<RaycastHit> listShotDatas = new List<RaycastHit>();

    protected Vector3 targetCenter = Vector3.zero;
    /// <summary>
    /// Default radius, replaced in Start when targetOutGo is assigned.
    /// </summary>
    protected float targetRaduis = 0.421f;
    protected float targetRaduisFactor = 1.0f;
    public FTestCasePanel resultShowPanel;
    protected int testTimes = 1;
    /// <summary>
    /// One running average per shot index; SetTestShotCount fills it with MAXTESTCOUNT zeros, which
    /// PrintTestResult expects.
    /// </summary>
    protected List<float> listPerTenScore = new List<float>(10);

    protected float avePerScores = 0;
    protected float aveTenScores = 0;

    static Dictionary<string, int> hl;

    public int MAXTESTCOUNT = 10;
    // Use this for initialization
    void Start()
    {
        // The center and radius come from mesh bounds, so the radius assumes the target's height
        // in bounds equals its diameter.
        if (targetCenterGo)
        {
            MeshRenderer tCGMesh = targetCenterGo.GetComponentInChildren<MeshRenderer>();
            targetCenter = tCGMesh.bounds.center;
        }
        if (targetOutGo)
        {
            MeshRenderer tOGMesh = targetOutGo.GetComponentInChildren<MeshRenderer>();
            targetRaduis = tOGMesh.bounds.size.y / 2;
        }
    }

    /// <summary>
    /// Finds the first ring whose outer edge lies beyond the hit distance and scores ringCount
    /// minus that index. With a radius of 0.421, a hit 0.1 away stops at index 2 (0.1 &lt; 0.1263)
    /// and scores 8; anything outside the radius scores 0.
    /// </summary>
    private int GetScore(Vector3 hitPoint)
    {
        float towCenterDis = Vector3.Distance(targetCenter, hitPoint);
        float ringIntevel = targetRaduis / ringCount;
        int interIndex = 0;
        for(interIndex = 0;interIndex < ringCount;interIndex++)
        {
            if(towCenterDis < (interIndex+1) * ringIntevel)
                break;
        }

        return Mathf.Max(0, ringCount - interIndex);
    }

    /// <summary>
    /// Scores by collider name instead of by distance: Tube01 gives 10, down to 4 for Tube07, and
    /// any other or missing collider gives 0.
    /// </summary>
    private int GetScore(RaycastHit hitInfo)
    {
        int socre = 0;
        if (hitInfo.collider == null)
        {
            return 0;
        }
        switch (hitInfo.collider.name)
        {
            case "Tube01":
                {
                    socre = ringCount;
                }
                break;
            case "Tube02":
                {
                    socre = ringCount - 1;
                }
                break;
            case "Tube03":
                {
                    socre = ringCount - 2;
                }
                break;
            case "Tube04":
                {
                    socre = ringCount - 3;
                }
                break;
            case "Tube05":
                {
                    socre = ringCount - 4;
                }
                break;
            case "Tube06":
                {
                    socre = ringCount - 5;
                }
                break;
            case "Tube07":
                {
                    socre = ringCount - 6;
                }
                break;
            default:
                {
                    socre = 0;
                }
                break;
        }
        return socre;        
    }

    public void SetWeaponTarget(FWeapon weapon)
    {
        this.testWeapon = weapon;
    }

    /// <summary>
    /// shotFired is one-based. Shots past MAXTESTCOUNT are ignored, and a repeated or earlier shot
    /// number drops everything recorded from that position on before appending. For example, with
    /// five entries, shot 3 keeps two and appends one, leaving three.
    /// </summary>
    public void AddShotData(int shotFired, RaycastHit hitInfo)
    {
        if (shotFired > MAXTESTCOUNT)
            return;

        shotFired = Mathf.Max(0, shotFired - 1);
        if (shotFired >= listShotDatas.Count)
        {
            listShotDatas.Add(hitInfo);
            return;
        }

        listShotDatas.RemoveRange(shotFired, listShotDatas.Count - shotFired);
        listShotDatas.Add(hitInfo);
    }

    public void ClearShotData()
    {
        if (null != listShotDatas)
        {
            listShotDatas.Clear();
        }
    }

    public void OnStopFire()
    {
        // Once testTimes passes MAX_TEST_TIMES, stopping fire no longer analyses or resets the
        // weapon.
        if (testTimes > MAX_TEST_TIMES)
            return;
        this.AnalysisShotRes();
        if (testWeapon)
        {
            this.testWeapon.ResetWeapon();
        }
    }

    public void OnStartFire()
    {
        // Only a standing player starts a new run, so the run counter and the cleared shot list
        // stay in step with standing tests.
        if (FPlayerController.Instance.IsStand())
        {
            this.ClearShotData();
            this.testTimes += 1;
        }
    }

    /// <summary>
    /// A testTimes of 0, the state right after SetTestShotCount, means no run has started and
    /// nothing is analysed.
    /// </summary>
    protected void AnalysisShotRes()
    {
        if (testTimes == 0)
            return;

        int scores = 0;
        int shotCount = this.listShotDatas.Count;
        for (int tIndex = 0; tIndex < this.listShotDatas.Count; tIndex++)
        {
            scores += GetScore(this.listShotDatas[tIndex].point);
        }

        // Max(1, count) keeps a run with no hits at an average of 0 instead of dividing by zero.
        this.avePerScores = scores / (float)Mathf.Max(1, shotCount);
        // Running mean over runs. For example, at run 2 with a previous average of 8 and a current
        // average of 6, the result is (8*1 + 6)/2 = 7.
        this.aveTenScores = (aveTenScores * (testTimes - 1) + avePerScores) / testTimes;

        if (resultShowPanel)
        {
            resultShowPanel.ShowTestRes(MAXTESTCOUNT,this.aveTenScores, testTimes);
        }
        this.PrintTestResult();
    }

    private void PrintTestResult()
    {
        // Each shot index keeps its own running mean using the same formula as aveTenScores.
        for (int tIndex = listShotDatas.Count, sIndex = 0; sIndex < tIndex; sIndex++)
        {
            listPerTenScore[sIndex] = (listPerTenScore[sIndex] * (testTimes - 1) + GetScore(listShotDatas[sIndex].point)) / testTimes;
        }

        // Logs only on the run where testTimes equals MAX_TEST_TIMES exactly.
        if (MAX_TEST_TIMES == testTimes)
        {
            FFileLogger.Log("######Weapon Bullet Test begin###### resid = " + testWeapon.weaponResId);
            for (int i = 0; i < listPerTenScore.Count; i++)
            {
                FFileLogger.Log("Mode = " + MAXTESTCOUNT +
                                " times = " + testTimes +
                                " ShotIndex = " + (i + 1) +
                                " Score = " + listPerTenScore[i]);
            }
            FFileLogger.Log("######Weapon Bullet Test end###### resid = " + testWeapon.weaponResId);
        }
    }

    public void SetTestShotCount(int count)
    {
        MAXTESTCOUNT = count;
        // Resets to 0 so that the next OnStartFire begins counting at run 1.
        testTimes = 0;
        aveTenScores = 0;
        listPerTenScore.Clear();

        for (int i = 0; i < MAXTESTCOUNT; i++)
        {
            listPerTenScore.Add(0);
        }
    }
}
