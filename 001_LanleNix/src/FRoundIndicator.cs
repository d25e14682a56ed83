/*
 * A countdown ring anchored to a world object. Begin shows it and restarts the timer. Each Update
 * then projects the owner's position into the UI camera's space, fills the circle by elapsed time
 * over duration and prints the whole seconds left. When time runs out it hides itself and raises
 * onFinished. Pause and Continue freeze and resume the timer, and Cancel stops it and drops all
 * onFinished subscribers.
 */
using UnityEngine;
using System.Text;

public class FRoundIndicator : MonoBehaviour
{
    public delegate void FinishHandler(FRoundIndicator indicator);
    public event FinishHandler onFinished;

    public GameObject uiOwner;
    public Vector3 uiOwnerOffset = Vector3.zero;
    public bool runNow = false;
    private bool needShow = false;
    public float duration = 0.0f;
    private float passedTime = 0.0f;
    /// <summary>
    /// Camera of the object named "UICamera", used to turn screen positions into UI world
    /// positions.
    /// </summary>
    private Camera uiCamera;

    //Prefab引用
    private UISprite imgBgBlack;
    private UISprite imgCircle;
    private UILabel txtNumber;

    public Color circleColor = Color.red;
    public Color numberColor = Color.white;
    public float bgAlpha = 1.0f;

    private StringBuilder sb = new StringBuilder();

    private bool needPause = false;

    void Awake()
    {
        imgBgBlack = GetUI<UISprite>("BgBlack");
        imgCircle = GetUI<UISprite>("Circle");
        txtNumber = GetUI<UILabel>("Number");
        GameObject go = GameObject.Find("UICamera");
        if (go == null)
        {
            return;
        }
        uiCamera = go.gameObject.GetComponent<Camera>();
        // runNow starts the ring automatically only if the UI camera was found, because a missing
        // camera returns before this.
        if (runNow)
        {
            Begin();
        }
    }

    void Update()
    {
        if (!IsReady())
        {
            return;
        }
        UpdateIndicator();
    }

    private void UpdateScreenPos()
    {
        if (uiOwner == null)
        {
            return;
        }
        if (uiCamera == null)
        {
            return;
        }
        // The owner's world position goes to screen space through the main camera and back into
        // the UI camera's world space. z is flattened to 0, and uiOwnerOffset is then added in
        // local space.
        Vector3 vpos = uiOwner.transform.position;

        if (Camera.main != null)
        {
            Vector3 pos = Camera.main.WorldToScreenPoint(vpos);
            vpos = uiCamera.ScreenToWorldPoint(pos);
        }

        Vector3 localPos = transform.position;
        localPos.x = vpos.x;
        localPos.y = vpos.y;
        localPos.z = 0;
        transform.position = localPos;

        transform.localPosition = transform.localPosition + uiOwnerOffset;
    }

    private void UpdateIndicator()
    {
        if (!needShow)
        {
            return;
        }
        if (needPause)
        {
            return;
        }
        UpdateScreenPos();
        passedTime += Time.deltaTime;
        if (passedTime > duration)
        {
            passedTime = duration;
        }

        imgCircle.fillAmount = passedTime / duration;

        // sec truncates toward zero: duration 3 and passedTime 0.4 give (int)2.6 = 2. The value 10
        // is shown only while passedTime is still zero.
        int sec = 10;
        if (passedTime > 0.0f)
        {
            sec = (int)(duration - passedTime);
        }
        sb.Remove(0, sb.Length);
        sb.AppendFormat("{0}", sec);
        txtNumber.text = sb.ToString();

        // Finishing deactivates the game object, which also stops Update until Show or Begin is
        // called again.
        if (passedTime >= duration)
        {
            needShow = false;
            passedTime = 0.0f;
            Hide();
            if (onFinished != null)
            {
                onFinished(this);
            }
        }
    }

    /// <summary>
    /// Returns null when the child is missing or has no T component.
    /// </summary>
    private T GetUI<T>(string path) where T : MonoBehaviour
    {
        Transform tf = transform.FindChild(path);
        if (tf == null)
        {
            return null;
        }
        return tf.GetComponent<T>();
    }

    private bool IsReady()
    {
        if (imgBgBlack == null || imgCircle == null || txtNumber == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 使用默认识别进行设置并显示
    /// </summary>
    public void Begin()
    {
        if (!IsReady())
        {
            return;
        }

        Show();

        passedTime = 0.0f;

        needShow = true;
        needPause = false;

        imgCircle.color = circleColor;
        txtNumber.color = numberColor;
        imgBgBlack.alpha = bgAlpha;
    }

    public void Pause()
    {
        if (!IsReady())
        {
            return;
        }
        needPause = true;
    }

    public void Continue()
    {
        if (!IsReady())
        {
            return;
        }
        needPause = false;
    }

    public void Cancel()
    {
        needShow = false;
        needPause = false;
        passedTime = 0.0f;
        // Cancel unsubscribes every listener, so callers must subscribe again before the next
        // Begin.
        this.onFinished = null;
        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetOwner(GameObject owner)
    {
        this.uiOwner = owner;
    }
}
