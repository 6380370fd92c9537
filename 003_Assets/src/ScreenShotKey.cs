/*
 * Pressing P saves a screenshot named namePath_IDnamePath.png, enlarged by the multiply factor,
 * then increments the counter so the next file gets a new name.
 */
using UnityEngine;

public class ScreenShotKey : MonoBehaviour
{
    [Range(1,10)]
    public int multiply; // supersize

    public string namePath = "ScreenShot";
    public int IDnamePath = 1;

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.P))
        {
            print("Press - Key Code : P");


            string path = namePath + "_" + IDnamePath + ".png";
            Debug.Log("Screenshot captured! " + path);
            ScreenCapture.CaptureScreenshot(path,multiply);
            IDnamePath++;




        }
    }
}
