/*
 * Drives an NGUI scroll view as a carousel that moves one grid cell at a time and rewinds to the
 * start after the last active child. A coroutine waits, asks JudyPos whether to advance or rewind,
 * then springs the view or snaps it back. OnEnable, AutoSet and BeginScroll restart that
 * coroutine. The centering helper's onFinished event, hooked in Awake, calls OnSpringFinish, which
 * works out the current index and lights the matching indicator in the CImageScroll list. HandSSet
 * holds the stepping back while its flag stays true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewsAutoScroller : MonoBehaviour 
{
    public float m_fSec = 1;
    public CImageScroll m_scoll;
    public UICenterOnChild m_center;
    public UIScrollView m_scrollView;
    public UIGrid m_gridInstance;


    /// <summary>
    /// Step mode set by JudyPos: 0 advances one cell, 1 rewinds to x = 0.
    /// </summary>
    private int m_nType = 0;


    private bool bAuto = true;
    private Coroutine m_scrollRoutine;
    private bool bHandSet = false;
    private float m_fScrollWaitSec = 6;

    public bool HandSSet
    {
        get
        {
            return bHandSet;
        }

        set
        {
            bHandSet = value;
        }
    }

    /// <summary>
    /// Runs while bAuto is true; each OnEnable, AutoSet=true or BeginScroll call restarts this
    /// loop, stopping any copy already running.
    /// </summary>
    IEnumerator ScrollerAuto()        
    {
        while (bAuto)
        {           
            yield return new WaitForSeconds(m_fSec);

            // While the flag is on, each step waits m_fScrollWaitSec more and is skipped if the
            // flag is still on afterwards.
            if (bHandSet)
            {
                yield return new WaitForSeconds(m_fScrollWaitSec);            
            }

            JudyPos();

            // Rewind targets have x == 0 and take the snap branch; any other target is animated.
            Vector3 pos = MovePosition(m_nType);          
            if (0 == pos.x)//最后一张 
            {
                if (bHandSet)
                {
                    continue;
                }

                // Snapping sets the transform and zeroes the clip offset with no animation, so
                // onFinished is invoked here by hand.
                m_scrollView.gameObject.transform.localPosition = new Vector3(pos.x, pos.y, pos.z);
              
                m_scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0,0);

                if (null != m_center)
                {                  
                    m_center.onFinished.Invoke();
                }
               
            }
            else
            {                
                if (bHandSet)
                {
                    continue;
                }
                // Uses strength 20 and forwards completion to the center helper's onFinished,
                // which reaches OnSpringFinish.
                ScrollPic(m_scrollView.gameObject, pos,20.0f);              
            }           
        } 
    }

    /// <summary>
    /// Type 0 moves one cellWidth left of the current x, type 1 keeps y and z with x = 0, and any
    /// other type gives Vector3.zero.
    /// </summary>
    Vector3 MovePosition(int nType)
    {
        switch (nType)
        {
            case 0:
                {
                    Vector3 pos = m_scrollView.transform.localPosition;
                    pos.x -= m_gridInstance.cellWidth;                   
                    return pos;
                }                
            case 1:
                {                  
                    Vector3 pos = m_scrollView.transform.localPosition;
                    pos.x = 0;                  
                    return pos;                
                }
            default:
                break;
        }

        return Vector3.zero;
    }
     
    void ScrollPic(GameObject go,Vector3 pos,float stren)
    {              
        SpringPanel.Begin(go, pos, stren).onFinished = m_center.onFinished;        
    }

    void OnEnable()
    {
        RestartScroll();
    }

    private void RestartScroll()
    {
        if (null != m_scrollRoutine)
        {
            StopCoroutine(m_scrollRoutine);
        }
        m_scrollRoutine = StartCoroutine(ScrollerAuto());
    }

    void Awake()
    { 
        m_center.onFinished += new SpringPanel.OnFinished(OnSpringFinish);

        // Rounds the width up, e.g. 299.5 to 300, so the integer multiples in findMostMathNumber
        // match the cell positions.
        int width = Mathf.CeilToInt(m_gridInstance.cellWidth);
        m_gridInstance.cellWidth = width;
    }
    void OnDestroy()
    {
        m_center.onFinished -= new SpringPanel.OnFinished(OnSpringFinish);

       
        if (null != OnGenerateChild)
        {
            OnGenerateChild = null;
        }
    }

    public System.Action<int> OnGenerateChild;

    /// <summary>
    /// 获取活动子节点个数函数
    /// </summary>
    /// <param name="parent">父控件</param>
    /// <returns>子控件个数</returns>
    int getactivechildcnt(Transform parent)
    {
        int cnt = 0;
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).gameObject.activeSelf)
            {
                cnt++;
            }
        }
        return cnt;
    }

    /// <summary>
    /// Returns the signed multiple of cellWidth nearest to |x|, trying i from 0 through the active
    /// child count; ties go to the larger i. Example: width 300, x = -620, three children give
    /// distances 620, 320, 20 and 280, so the result is -600.
    /// </summary>
    int findMostMathNumber()
    {
        
        int add = 1;

        if (m_scrollView.transform.localPosition.x < 0)
        {
            add = -1;
        }
        int x = (int)Mathf.Abs(m_scrollView.transform.localPosition.x);

        int iCount = getactivechildcnt(m_gridInstance.transform);

        int f = int.MaxValue;

        int iStretcy = 0;

        for (int i = 0; i <= iCount; ++i)
        {
            int m = (int)(i * (m_gridInstance.cellWidth));

            m = Mathf.Abs(x - m);

            if (m <= f)
            {
                f = m;

                iStretcy = (int)(i * m_gridInstance.cellWidth);
            }
        }

        return iStretcy * add;
    }

    /// <summary>
    /// One active child gives index 0 and rewind. Otherwise the view advances while the nearest
    /// cell's index is below count - 1 and rewinds on the last cell. Example: three children at x =
    /// -600 with width 300 give index 2, so mode 1.
    /// </summary>
    int JudyPos()
    {
        int iCount = getactivechildcnt(m_gridInstance.transform);

        if (1 == iCount)
        {
            m_nType = 1;
            return 0;
        }
        else
        {
            int iNum = findMostMathNumber();

            int iIndex = (int)(Mathf.Abs(iNum) / m_gridInstance.cellWidth);

            int iCounts = getactivechildcnt(m_gridInstance.transform);

            if (iIndex >= 0 && iIndex < (iCounts - 1))
            {
                m_nType = 0;
            }
            else
            {
                m_nType = 1;
            }
            return iIndex;
        }
    }

    void OnSpringFinish()
    {        
        int  iIndex = JudyPos();
        setIndexer(iIndex);
    }


    /// <summary>
    /// An index outside the list leaves every item inactive.
    /// </summary>
    void setIndexer(int strIndex)
    {
        List<UIItem> lst = m_scoll.getLst();

        for (int i = 0; i < lst.Count; i++)
        {
            if (strIndex == i)
            {
                lst[i].EnablePic(true);           
            }
            else
            {
                lst[i].EnablePic(false);           
            }
        }
    }


    /// <summary>
    /// False lets the loop end at its next check, after the step in progress, and detaches
    /// OnSpringFinish; true only restarts the loop.
    /// </summary>
    public bool AutoSet
    {
        get
        {
            return bAuto;
        }
        set
        {
            bAuto = value;
            if (bAuto)
            {
                RestartScroll();
            }
            else
            {
                m_center.onFinished -= new SpringPanel.OnFinished(OnSpringFinish);
            }
        }
    }

    /// <summary>
    /// Zero or one child turns auto scrolling off; any more restarts the loop.
    /// </summary>
    void BeginScroll(int nChildCount)
    {
        if (nChildCount <= 1)
        {
            bAuto = false;
        }
        else
        {
            bAuto = true;
            RestartScroll();
        }
    }

    // Use this for initialization
    void Start () {
	
	}
}
