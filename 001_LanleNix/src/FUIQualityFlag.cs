/*
 * Holds references to two quality-flag sprites and an indicator sprite.
 */
using UnityEngine;

public class FUIQualityFlag : MonoBehaviour
{
    public UISprite curQualityFlag;
    public UISprite uptoQualityFlag;
    public UISprite indicator;

    void Start()
    {

    }
    
}
