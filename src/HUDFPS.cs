/*
 * Shows an average frame rate in an IMGUI label, recomputed every updateInterval seconds from
 * samples gathered each frame in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDFPS : MonoBehaviour
{
    Text fpsText;

    public float updateInterval = 0.5f;

    float accum;
    int frames;
    float timeleft;

    string format = string.Empty;

    void Awake()
    {
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        timeleft = updateInterval;
    }

    void OnGUI()
    {
        GUILayout.Label(format);
    }


    void Update()
    {
        timeleft -= Time.deltaTime;
        // Each frame adds its instant rate scaled by timeScale; at 60 fps with timeScale 1, 30
        // frames of 60 average to 60.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            float fps = accum / frames;
            format = System.String.Format("{0:F2} FPS", fps);

            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
