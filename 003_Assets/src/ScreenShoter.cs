using UnityEngine;

public class ScreenShoter : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {

        if (Input.GetKey(KeyCode.LeftControl))
        {
        }
    }

    public static void ScreenShot(string proportion , string diagonal)
    {
        // Example: "16x9" and "5" give PR_16x9____DG_5.png, saved by the static ScreenShot method.
        string filename = "PR_" + proportion + "____DG_" + diagonal + ".png";
        Debug.Log("Screenshot captured! " + filename);
        ScreenCapture.CaptureScreenshot(filename);
    }
}
