/*
 * Test harness for InfiniteListPopulator, backed by 1000 generated strings. TestScrollView binds
 * the count and the TestItem fill callback, and hooks deleteItem and AddNewData so m_Data changes
 * along with the list. TestScrollItem logs its data index on either button, and its second button
 * also calls DeleteItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestScrollItem : MonoBehaviour {

    public UILabel m_TestLabel;
    public UILabel m_TestLblIdx;
    public UILabel m_TestItemIdx;
    public UIEventListener m_Btn0;
    public UIEventListener m_Btn1;
    // Use this for initialization
    void Start () 
    {
        m_Btn0.onClick = TestBtnClick0;
        m_Btn1.onClick = TestBtnClick1;
    }

    void TestBtnClick0(GameObject go)
    {
        FDebug.Log(go.name+ "click");
        int n = this.gameObject.GetComponent<InfiniteItemBehavior>().itemDataIndex;
        FDebug.Log("click idx " + n);
    }
    void TestBtnClick1(GameObject go)
    {
        // The index is read before DeleteItem, so the log shows the item's index before removal.
        int n = this.gameObject.GetComponent<InfiniteItemBehavior>().itemDataIndex;
        FDebug.Log("click idx " + n);
        this.gameObject.GetComponent<InfiniteItemBehavior>().DeleteItem();
    }
    // Update is called once per frame
    void Update () {}
}
public class TestScrollView : MonoBehaviour {

    public InfiniteListPopulator m_InfinitList;
    public UIEventListener m_AddNewDataBtn;

    List<string> m_Data = new List<string>();

    // Use this for initialization
    void Start () 
    {
        m_Data.Clear();
        for(int i=0;i<1000;++i)
        {
            string item = "song " + i;
            m_Data.Add(item);
        }
        // The populator receives only a count, and callbacks index m_Data, so the two must stay in
        // step.
        m_InfinitList.BindDataSource(m_Data.Count, TestItem);
        m_InfinitList._ProcessDeleteItem = deleteItem;        
        if(m_AddNewDataBtn)
        {
            m_AddNewDataBtn.onClick = AddNewData;
        }
    }

    void deleteItem(int curClickItemDataIndex)
    {
        // Removing by data index shifts every later entry down by one.
        m_Data.RemoveAt(curClickItemDataIndex);
    }

    void AddNewData(GameObject go)
    {
        // Reverse, append twice, reverse puts both new items at the front: [a,b,c] becomes
        // [song4,song3,a,b,c].
        m_Data.Reverse();
        string item = "song" + m_Data.Count;
        m_Data.Add(item);
         item = "song" + m_Data.Count;
        m_Data.Add(item);
        m_Data.Reverse();
        // Only the new total count is passed on.
        m_InfinitList.AddItemData(m_Data.Count);
    }
    // Update is called once per frame
    void Update () {}

    void TestItem(Transform t, int idx)
    {
        // idx indexes m_Data; the other labels show the behavior's data index and item number.
        t.GetComponent<TestScrollItem>().m_TestLabel.text = m_Data[idx];
        t.GetComponent<TestScrollItem>().m_TestLblIdx.text = "data idx=" + t.GetComponent<InfiniteItemBehavior>().itemDataIndex.ToString();
        t.GetComponent<TestScrollItem>().m_TestItemIdx.text = "no:"+ t.GetComponent<InfiniteItemBehavior>().itemNumber.ToString();
    }
}
