/*
 * A scope overlay made of four background quarter sprites, found by child path in Awake, and four
 * crosshair sprites set in the inspector. Awake also resets the local position and applies
 * scaleSnipScope uniformly. AdjustScopeBackground sizes each quarter to half the screen and moves
 * it into its quadrant. Each quarter keeps the sign of its original position.
 */
using UnityEngine;

public class FSniperScope : MonoBehaviour
{
    private UISprite bottomLeft;
    private UISprite bottomRight;
    private UISprite topLeft;
    private UISprite topRight;

    public UISprite crosshairbottomLeft;
    public UISprite crosshairbottomRight;
    public UISprite crosshairtopLeft;
    public UISprite crosshairtopRight;

    public float scaleSnipScope = 1;

    void Awake()
    {
        // These child paths must exist under this transform before Awake runs.
        bottomLeft = transform.FindChild("BackGround/BottomLeft").GetComponent<UISprite>();
        bottomRight = transform.FindChild("BackGround/BottomRight").GetComponent<UISprite>();
        topLeft = transform.FindChild("BackGround/TopLeft").GetComponent<UISprite>();
        topRight = transform.FindChild("BackGround/TopRight").GetComponent<UISprite>();
        transform.localPosition = Vector3.zero;
        transform.localScale = new Vector3(scaleSnipScope, scaleSnipScope, scaleSnipScope);
    }

    public void SetCrosshairColor(Color c)
    {
        // All four crosshair fields must be assigned; each gets the same colour.
        crosshairbottomLeft.color = c;
        crosshairbottomRight.color = c;
        crosshairtopLeft.color = c;
        crosshairtopRight.color = c;
    }

    public void SetScopeVisible(bool bVisible)
    {
        gameObject.SetActive(bVisible);
    }

    void AdjustScopeBackground()
    {
        // Integer division, so a 1921-pixel-wide screen gives quarters 960 wide.
        int width = Screen.width / 2;
        int height = Screen.height / 2;

        bottomLeft.width = width;
        bottomLeft.height = height;
        AdjustBackgroundPosition(bottomLeft.transform, width, height);

        bottomRight.width = width;
        bottomRight.height = height;
        AdjustBackgroundPosition(bottomRight.transform, width, height);

        topLeft.width = width;
        topLeft.height = height;
        AdjustBackgroundPosition(topLeft.transform, width, height);

        topRight.width = width;
        topRight.height = height;
        AdjustBackgroundPosition(topRight.transform, width, height);
    }

    /// <summary>
    /// Only the sign of the current position is kept, and zero counts as positive. Example: (-10,
    /// 5) with 960 x 540 becomes (-480, 270).
    /// </summary>
    void AdjustBackgroundPosition(Transform trans, int targetwidth, int targetheight)
    {
        Vector3 originPos = trans.localPosition;
        Vector3 targetPos = originPos;

        if (originPos.x < 0)
        {
            targetPos.x = targetwidth * -0.5f;
        }
        else
        {
            targetPos.x = targetwidth * 0.5f;
        }

        if (originPos.y < 0)
        {
            targetPos.y = targetheight * -0.5f;
        }
        else
        {
            targetPos.y = targetheight * 0.5f;
        }

        trans.localPosition = targetPos;
    }
}
