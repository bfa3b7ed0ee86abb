/*
 * At start it keeps the screen awake and fixes the main camera to a 1280x720 design. It also plays
 * the no-network tip when there is no connection.
 */
using UnityEngine;

public class XTS_AutoResize : MonoBehaviour {
    private Camera mainCamera;
    static float devWidth = 1280f;
    static float devHeight = 720f;
    static float devAspect = devWidth / devHeight;
    // Use this for initialization
    void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        mainCamera = Camera.main;
        mainCamera.aspect = devAspect;
        // Half of 720 pixels at 100 pixels per world unit gives an orthographic size of 3.6.
        mainCamera.orthographicSize = devHeight * 0.01f / 2;
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            XTS_AudioTip.GetInstance().PlayNoWifi();
        }
    }
	

}
