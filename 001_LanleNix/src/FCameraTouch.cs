/*
 * Turns horizontal touch drags on the left part of the screen into a per-frame turn value for the
 * input system. Each LateUpdate resets CurfactorMobilX to zero and adds a signed, squared-delta
 * term for every qualifying touch, so the value holds only this frame's drag. Touches over NGUI
 * widgets or beyond ScreenEffectiveWidth are skipped. Touches that began on the right half are
 * tracked by finger id across frames.
 */
using System.Collections.Generic;
using UnityEngine;


public class FCameraTouch : MonoBehaviour {

    public static float m_speedUpPrecent = 0.5f;
    public float m_speedUp = 5f;
    private float m_lastCurfactorWin;
    private float m_direction = 1;
    private int m_count;
    private Vector2 m_leftMostPos;
    private Vector2 m_touchDelta;
    private Vector2 m_finalDelta;
    private Touch m_touch;
    private HashSet<int> rightSideTouch = new HashSet<int>();

    void Start() {
        GameObject goRoot = GameObject.Find("_GameRoot");
        if (null == goRoot) {
            return;
        }
        // Caches the input system's current CurfactorWin only when a _GameRoot object exists;
        // otherwise the cached base stays 0.
        m_lastCurfactorWin = FGameRoot.Instance.inputSystem.CurfactorWin;
    }

    void LateUpdate()
    {
        UpdateTouchMoveInput();
    }

    void UpdateEditorMoveInput() {
        float x = 0;
        if (Input.GetButton("Fire1")) {
            x = Input.GetAxis("Mouse X") * m_speedUpPrecent * m_speedUp;
            FGameRoot.Instance.inputSystem.CurfactorWin = m_lastCurfactorWin + Mathf.Abs(x);
        }
    }

    void UpdateTouchMoveInput() {
       
        // At most two touches are read per frame; any extra fingers are ignored.
        m_count = Input.touchCount; if (m_count > 2) m_count = 2;
        m_finalDelta.x = 0; m_finalDelta.y = 0;
        m_leftMostPos.x = Screen.width + 10; m_leftMostPos.y = 0;
        // Reset every frame so the sum below never carries over from earlier frames.
        FGameRoot.Instance.inputSystem.CurfactorMobilX = 0;
        for (int i = 0; i < m_count; ++i)
        {
            m_touch = Input.GetTouch(i);
            if (m_touch.rawPosition.x > FGameRoot.Instance.inputSystem.ScreenEffectiveWidth) continue;
            //检查touch是否点击到UI上面
            UICamera.MouseOrTouch _touch = UICamera.GetTouch(m_touch.fingerId);
            if(_touch.current != null && _touch.pressed != null) continue;

            if(m_touch.phase == TouchPhase.Began) {
                if(m_touch.position.x > Screen.width / 2) { //屏幕右侧的触摸单独记录
                    rightSideTouch.Add(m_touch.fingerId);
                }
            }
            if(m_touch.phase == TouchPhase.Ended) {
                if(rightSideTouch.Contains(m_touch.fingerId)) {
                    rightSideTouch.Remove(m_touch.fingerId);
                }
            } else {
                if (!rightSideTouch.Contains(m_touch.fingerId)) {
                    if (m_touch.position.x < m_leftMostPos.x) {
                        m_leftMostPos = m_touch.position;
                    }
                }

                // Takes the larger horizontal delta of the NGUI and Unity values. The maximum is
                // reset for each touch, so every touch adds only its own turn.
                m_finalDelta.x = 0;
                m_touchDelta = _touch.delta;
                if (Mathf.Abs(m_touchDelta.x) > Mathf.Abs(m_finalDelta.x))
                {
                    m_finalDelta.x = m_touchDelta.x;
                }
                m_touchDelta = m_touch.deltaPosition;
                if (Mathf.Abs(m_touchDelta.x) > Mathf.Abs(m_finalDelta.x))
                {
                    m_finalDelta.x = m_touchDelta.x;
                }
                m_direction = m_finalDelta.x > 0 ? 1 : -1;
                // Squaring makes fast drags count more, and m_direction restores the sign. With
                // delta -10, width 1000, m_speedUpPrecent 0.5 and m_speedUp 5, the term is -1
                // times 100 times 2 times 0.5 times 5 divided by 1000, which is -0.5.
                FGameRoot.Instance.inputSystem.CurfactorMobilX += m_direction * Mathf.Pow(m_finalDelta.x, 2) * 2 * m_speedUpPrecent * m_speedUp / Screen.width;
            }
        }
    }

    public static void AdjustCameraUpSpeed(float speedUp) {
        // Values outside 0 to 1 are ignored; the static field is shared by every instance.
        if (speedUp < 0 || speedUp > 1)
        {
            return;
        }

        m_speedUpPrecent = speedUp;
    }


}
