/*
 * Shows an averaged frame rate on a UILabel on the same object, and refreshes the text and its
 * color every updateInterval seconds.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
    public float updateInterval = 0.5f;

    private float accum;

    private int frames;

    private float timeleft;

    private UILabel FPS;

    public FPSCounter()
    {
    }

    private void Start()
    {
        this.FPS = base.GetComponent<UILabel>();
        // The counter switches itself off when there is no label to write to.
        base.enabled = (FPS != null);
        timeleft = updateInterval;
    }

    private void Update()
    {
        timeleft -= Time.deltaTime;
        // Sums per-frame rates scaled by timeScale; for example, 30 frames at deltaTime 1/60 with
        // timeScale 1 add 60 each, so the average is 60 and it shows green.
        accum += Time.timeScale / Time.deltaTime;
        frames++;

        if (timeleft <= 0.0)
        {
            float fps = accum / frames;
            FPS.text = string.Format("{0:F2} FPS", fps);
            if (fps < 10f)
            {
                FPS.color = Color.red;
            }
            else
            {
                if (fps < 30f)
                    FPS.color = Color.yellow;
                else
                    FPS.color = Color.green;
            }

            timeleft = updateInterval;
            accum = 0f;
            frames = 0;
        }
    }
}
