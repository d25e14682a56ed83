using UnityEngine;

/// <summary>
/// Fades the LineRenderer alpha linearly from startAlpha to destAlpha over changeDuration seconds,
/// then disables itself.
/// </summary>
public class FLineRenderHelper : MonoBehaviour
{
    public float destAlpha = 0f;

    private LineRenderer lineRenderer;
    private Color curColor;
    public float startAlpha = 1f;
    public float changeDuration = 1f;
    private float alphaChangeSpeed = 1f;
    private float changeDurationCopy = 1f;

    void Awake()
    {
        changeDurationCopy = changeDuration;
    }

    // Use this for initialization
    void Start()
    {
        // Keeps the inspector duration so OnEnable can restart the fade after Update has counted
        // it down.
        changeDurationCopy = changeDuration;
        lineRenderer = transform.GetComponent<LineRenderer>();
        Init();
    }

    void Init()
    {
        changeDuration = changeDurationCopy;
        // changeDuration must not be 0, or the speed divides by zero. For example, alpha 1 to 0
        // over 0.5 s gives a speed of -2 per second.
        alphaChangeSpeed = (destAlpha - startAlpha) / changeDuration;
        curColor = Color.white;
        curColor.a = startAlpha;
        if (lineRenderer != null)
        {
            lineRenderer.SetColors(curColor, curColor);
        }
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so on the first enable lineRenderer is null; the copy
        // was already taken in Awake.
        Init();
    }


    // Update is called once per frame
    void Update()
    {
        if (changeDuration > 0)
        {
            changeDuration -= Time.deltaTime;
            curColor.a += alphaChangeSpeed * Time.deltaTime;
            if (lineRenderer != null)
            {
                lineRenderer.SetColors(curColor, curColor);
            }
        }
        else
        {
            // Alpha may overshoot destAlpha by up to one frame's step, because it is not clamped.
            this.enabled = false;
        }
    }
}
