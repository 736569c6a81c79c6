/*
 * Averages the frame rate over each UpdateInterval seconds, writes it to the GUIText with two
 * decimals, and publishes it as an int in the static CurrentFPS.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    public static int CurrentFPS;

    public float UpdateInterval = 0.5f;
    public GUIText GuiText;
    private float accum=0f;
    private float frames=0f;
    private float timeleft;

    void Start()
    {
        timeleft = UpdateInterval;
    }

    void Update()
    {
        // A stopped clock (time scale 0) gives no frame time to count.
        if (Time.deltaTime == 0) return;
        timeleft -= Time.deltaTime;
        // timeScale / deltaTime is one frame's rate scaled by the time scale. At 60 fps and scale
        // 1, each frame adds 60.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0)
        {
            // The mean of the per-frame rates in the window. Example: 30 frames adding to 1800
            // shows "60.00".
            guiText.text = string.Empty + (accum / frames).ToString("f2");
            // Parses the shown text back and truncates, so 59.87 becomes 59.
            FPS.CurrentFPS = (int)float.Parse(guiText.text);
            timeleft = UpdateInterval;
            accum = 0.0f;
            frames = 0f;
        }

    }
}
