/*
 * Saves a screenshot through a coroutine that waits for the end of the frame, with isProcessing
 * set while it waits. It then calls ResumeCrash on the current ship's Player, found through the
 * Controller on the same object.
 */
using System.Collections;
using UnityEngine;

public class Share : MonoBehaviour
{
    public bool isProcessing;

    public void TakeScreenshot()
    {
        isProcessing = true;
        StartCoroutine(CaptureScreen());
    }

    IEnumerator CaptureScreen()
    {
        yield return new WaitForEndOfFrame();
        ScreenCapture.CaptureScreenshot(System.IO.Path.Combine(Application.persistentDataPath, "screenshot.png"));
        isProcessing = false;

        Controller gc = GetComponent<Controller>();
        gc.SpaceShips[gc.currentSpaceShip].GetComponent<Player>().ResumeCrash();
    }
}
