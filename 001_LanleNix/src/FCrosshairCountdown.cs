/*
 * Circular countdown shown on the crosshair. SetDeadLine shows the Countdown sprite and restarts
 * the timer. Update drains fillAmount from 1 toward 0 using scaled delta time, then hides the
 * sprite and clears IsInCountdown.
 */
using UnityEngine;
using Log = FFileLogger;

public class FCrosshairCountdown : MonoBehaviour
{
    public bool IsInCountdown { get; private set; }
    private UISprite cdCircleSprite;
    private float _deadlineRestTime = 0;
    private float _deadline = 5;
    private void Awake()
    {
        cdCircleSprite = transform.FindChild("Countdown").GetComponent<UISprite>();
    }
    void Update()
    {
        if (_deadlineRestTime > 0)
        {
            _deadlineRestTime -= Time.deltaTime;
            // Once time runs out the sprite is hidden, and the fill is written as 0.
            if (_deadlineRestTime < 0)
            {
                _deadlineRestTime = 0;
                SetDeadlineEnable(false);
            }
            // For a 5-second deadline with 2 seconds left, the fill is 0.4.
            cdCircleSprite.fillAmount = _deadlineRestTime / _deadline;
        }
    }
    public void SetDeadlineEnable(bool isEnabled)
    {
        cdCircleSprite.gameObject.SetActive(isEnabled);
        IsInCountdown = isEnabled;
        if (!isEnabled)
        {
            _deadlineRestTime = 0;
        }
    }
    public void SetDeadLine(float restTime)
    {
        // Times of 0.001 or less are ignored, which leaves any running countdown as it is.
        if (restTime <= 0.001f) return;
        _deadline = restTime;
        _deadlineRestTime = restTime;
        SetDeadlineEnable(true);
    }
    public void SetCrosshairColor(Color color)
    {
        cdCircleSprite.color = color;
    }
}
