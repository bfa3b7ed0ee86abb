/*
 * Quits the application on a second Escape press made within timeDelay seconds of the first. The
 * first press shows imageTip and fades it out over timeDelay. When the fade ends, the timer and
 * the press count are both reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameQuit : MonoBehaviour {

    public Image imageTip;

    int clickCount = 0;

    float timer = 0;
    public float timeDelay = 1;

    IEnumerator StartTimer()
    {
        var color = imageTip.color;
        color.a = 1;
        imageTip.color = color;

        while (timer < timeDelay)
        {
            timer += Time.deltaTime;
            color.a = (1 - timer / timeDelay);
            imageTip.color = color;
            yield return null;
        }

        color.a = 0;
        imageTip.color = color;
        clickCount = 0;
        timer = 0;
    }

    void FocusOnEscape()
    {
        // A count of 1 starts the fade. A count of 2 before the fade ends means two presses inside
        // the window, so the app quits.
        if (clickCount < 2)
        {
            StartCoroutine(StartTimer());
        }
        else
        {
            Debug.Log("Application Quit");
            Application.Quit();
        }
    }

    // Update is called once per frame
    void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            clickCount ++;
            FocusOnEscape();
        }
	}
}
