/*
 * Holds the inspector-wired widgets of one lottery option, which FLAwardView reads and copies into
 * its draw-again widget.
 */
using UnityEngine;

public class FLotteryType : MonoBehaviour 
{
    public UILabel labPrice;
    //ver1.1
    public UILabel labDesc;
    //ver1.09宣传调整
    public UILabel labPriceOff;
    public UISprite imgPriceOff;
    public UILabel imgGetType;
    public UISprite imgPrice;
    public GameObject btnGet;
	public GameObject free;
	public GameObject idipDisCount;
    void Awake()
    {
    }
}
