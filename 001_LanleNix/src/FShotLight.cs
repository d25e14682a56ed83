/*
 * Makes the Light on this object blink. It starts switched off, and LateUpdate toggles it each
 * time a countdown of time seconds runs out. Without a Light, the component removes itself.
 */
using UnityEngine;

public class FShotLight : MonoBehaviour
{
    private float timer;
    public float time = 0.02f;

    void OnEnable()
    {
        if (light == null)
        {
            Destroy(this);
        }
        else
        {
            this.timer = time;
            this.light.enabled = false;
        }
    }

    void OnDisable()
    {
        if (light == null)
        {
            Destroy(this);
        }
        else
        {
            this.timer = time;
            this.light.enabled = false;
        }
    }

    void LateUpdate()
    {
        this.timer -= Time.deltaTime;
        if (this.timer <= 0)
        {
            this.timer = time;
            this.light.enabled = !this.light.enabled;
        }
    }
}
