/*
 * Shows network latency by turning on only the state object that matches the latency bucket and
 * writing the value into that state's label.
 */
using UnityEngine;

public class FUIPVPNetInfo : MonoBehaviour {
	public GameObject[] StateObjectList;
	public UILabel[] labelShowList;
	void Start () {
	}
	
	public void HideAll()
	{
		for(int i=0;i<StateObjectList.Length;i++)
		{
			StateObjectList[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Latency buckets: 0 to 200 ms gives 0, 201 to 350 gives 1, and anything higher gives 2. Any
	/// negative value gives 3, which is shown as N/A.
	/// </summary>
	private int GetNetStateIndex(int nowMs)
	{
		if(nowMs < 0)
		{
			return 3;
		}
		if(nowMs <= 200)
		{
			return 0;
		}
		
		if(nowMs <= 350)
		{
			return 1;
		}
		
		return 2;
	}
	
	public void RefreshState(int nowMs)
	{
		int stateIndex = GetNetStateIndex(nowMs);
		
		for(int i=0;i<StateObjectList.Length;i++)
		{
			if(i == stateIndex)
			{
				if(StateObjectList[i].activeSelf == false)
				{
					StateObjectList[i].SetActive(true);
				}
			}
			else
			{	
				if(StateObjectList[i].activeSelf == true)
				{
					StateObjectList[i].SetActive(false);
				}		
			} 
		}
		
		// Guards against a label list that is shorter than the number of states.
		if(stateIndex < 0 || stateIndex >= labelShowList.Length)
		{
			return ;
		}
		if(stateIndex < 3)
		{
			labelShowList[stateIndex].text = nowMs.ToString() + "ms";
		}
		else
		{
			labelShowList[stateIndex].text = "N/A";
		}
		
	}
	
}
