/*
 * Countdown label. SetTime stores the label, the finish callback and the format. Each frame Update
 * subtracts elapsed time, unscaled via RealTime when IgnoreTimeScale is set, and writes the whole
 * seconds left. When those reach zero, the callback runs once and the component disables itself.
 */
using UnityEngine;

public class FCountTime : MonoBehaviour {

    public UILabel TimeLabel = null;

    private float nowLeaveTime = 0;         
    private ETimeFormat timeFormat = ETimeFormat.HH_MM_SS;
    private TimeLeaveFunc onFinishfunc = null;

    public bool IgnoreTimeScale = true;

    public enum ETimeFormat
    {
        HH_MM_SS = 0,
        MM_SS = 1,
        HH_MM = 2,
        MM = 3,
    }

    public delegate void TimeLeaveFunc();
    
    public void SetTime(UILabel label , int time , TimeLeaveFunc func = null , ETimeFormat format = ETimeFormat.HH_MM_SS)
    {
        if (label != null)
            TimeLabel = label;

        // With no label passed in and none kept from before, the component disables itself without
        // storing the callback.
        if (TimeLabel == null)
        {
            this.enabled = false;
            return;
        }

        onFinishfunc = func;

        // A start time of zero or less runs the callback at once, and the label is never shown.
        if (!CheckFinish(time))
        {
            nowLeaveTime = time;
            timeFormat = format;
            TimeLabel.gameObject.SetActive(true);
            this.enabled = true;
        }
    }

    void Update()
    {
        if (this.enabled)
        {
            nowLeaveTime -= IgnoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
            // Truncating means 0.9 seconds left becomes 0 and finishes the countdown. For 3725
            // seconds: HH_MM_SS writes 01:02:05, MM_SS writes 02:05 (hours dropped), HH_MM writes
            // 01:02, and MM writes just the seconds part, 05.
            int tempTime = (int)nowLeaveTime;

            if (!CheckFinish(tempTime))
            {
                switch (timeFormat)
                {
                    case ETimeFormat.HH_MM_SS:
                        TimeLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}", tempTime / 3600, (tempTime % 3600) / 60, (tempTime % 3600) % 60);
                        break;
                    case ETimeFormat.MM_SS:
                        TimeLabel.text = string.Format("{0:D2}:{1:D2}", (tempTime % 3600) / 60 , (tempTime % 3600) % 60);
                        break;
                    case ETimeFormat.HH_MM:
                        TimeLabel.text = string.Format("{0:D2}:{1:D2}", tempTime / 3600, (tempTime % 3600) / 60);
                        break;
                    case ETimeFormat.MM:
                        TimeLabel.text = string.Format("{0:D2}", (tempTime % 3600) % 60);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Disabling the component stops Update, so the callback runs once per SetTime call.
    /// </summary>
    private bool CheckFinish(int sec)
    {
        if (sec <= 0)
        {
            if (onFinishfunc != null)
                onFinishfunc();

            this.enabled = false;
            return true;
        }
        return false;
    }

}
