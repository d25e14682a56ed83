/*
 * Holds references to a festival battle win panel's points display and reward items, but its Show
 * method does nothing.
 */
using UnityEngine;

public class FFestivalBattleWinPanel : MonoBehaviour {
    public GameObject moneyObj;//积分
    public GameObject moneyNum;//奖励文本-积分数量


    public UISprite moneyStyle;

    //道具和掉落
    public FUIItem[] items;

	void Start () {
	
	}
    public void Show()
    {
       
    }
}
