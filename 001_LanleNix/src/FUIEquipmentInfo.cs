/*
 * Holds a plain prop record of name, count text and two indices that default to 0, plus an
 * equipment info widget with a background sprite and two labels that only stores references.
 */
using UnityEngine;

public class FPropInfo
{
    public string propName;
    public string propNum;
    public int propIdx;
    public int takenIdx;
    public FPropInfo(string propName, string propNum, int propIdx = 0, int takenIdx = 0)
    {
        this.propName = propName;
        this.propNum = propNum;
        this.propIdx = propIdx;
        this.takenIdx = takenIdx;
    }
}
public class FUIEquipmentInfo : MonoBehaviour
{
    public UISprite spritBackground;
    public UILabel labelTextField;
    public UILabel labelLimited;
    
    // Use this for initialization
    void Start()
    {

    }
}
