/*
 * Shows the frame rate on this object's Text, recomputed about every updateInterval seconds of
 * real time as counted frames divided by elapsed time.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    public float updateInterval = 0.5f;
    private double lastInterval;
    private int frames = 0;
    private float fps;

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    void Update()
    {
        frames++;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // Example: 30 frames over 0.5 s gives 60.00. Between intervals the last value is shown
            // again.
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }
        gameObject.GetComponent<Text>().text = "" + fps.ToString("f2");
    }
}
