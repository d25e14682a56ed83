/*
 * Fills one row of a round's award table. The top three zero-based indexes show medal objects and
 * later ones a rank number. The award shows gold if any, else diamonds, else nothing. The
 * challenge-coin block is then placed after the award label's actual extent.
 */
using UnityEngine;
using protocol;

public class FChlgSDAwardItem : MonoBehaviour {
    public GameObject rankingOne;
    public GameObject rankingTwo;
    public GameObject rankingThree;
    public UILabel rankingNum;
    public UISprite awardType;
    public UILabel awardValue;
    public UILabel awardChlg;
    /// <summary>
    /// Layout baselines captured in Awake: the coin block's starting position and the award label's
    /// designed width.
    /// </summary>
    private Vector3 basePos;
    private float width;
    void Awake()
    {        
        basePos = awardChlg.transform.parent.localPosition;
        width = awardValue.width;
    }
    public void SetData(MttAwardInfo info,int index)
    {
        if(info==null)
        {
            return;
        }

        rankingOne.SetActive(index == 0);
        rankingTwo.SetActive(index == 1);
        rankingThree.SetActive(index == 2);

        // index is zero-based, so index 3 displays rank 4.
        if (index > 2)
        {
            rankingNum.text = (index + 1).ToString();
            rankingNum.gameObject.SetActive(true);
        }
        else
        {
            rankingNum.gameObject.SetActive(false);
        }
        //钻石或者金币  二者只有一个存在 所以先判断金币是否存在
        if (info.iMoneyNum > 0)
        {
            awardType.spriteName = "T_Icon_Gold_01_50x40";
            awardValue.text = info.iMoneyNum.ToString();
            awardValue.gameObject.SetActive(true);
            awardType.gameObject.SetActive(true);
        }
        else if (info.iDiamondNum > 0)
        {
            awardType.spriteName = "T_Icon_Diamond_01";
            awardValue.text = info.iDiamondNum.ToString();
            awardValue.gameObject.SetActive(true);
            awardType.gameObject.SetActive(true);
        }
        else {
            awardValue.gameObject.SetActive(false);
            awardType.gameObject.SetActive(false);
        }
        //挑战币
        awardChlg.text =info.iChlgCoinNum.ToString();
        if (awardType.gameObject.activeSelf)
        {
            // Shifts the coin block by the label's top-right corner x minus the width from Awake,
            // so longer numbers push it right. For example, a corner at 130 with a width of 100
            // adds 30.
            awardChlg.transform.parent.localPosition = new Vector3(basePos.x + (awardValue.localCorners[2].x - width), 0);
        }
        else {
            // With no award shown, the coin block moves 120 units left of its base into the freed
            // space.
            awardChlg.transform.parent.localPosition = new Vector3(basePos.x - 120f, 0);
        }
    }

}
