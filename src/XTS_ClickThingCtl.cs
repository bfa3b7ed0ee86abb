/*
 * Drives a DragonBones object with two endless coroutines started in Start. PlayDefault loops
 * random idle actions from actNames. Interact plays a random click animation and sound when a
 * click's 2D raycast hits an object with this name. Because PlayDefault refills any stopped
 * animation, a click animation falls back to idle once it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class XTS_ClickThingCtl : MonoBehaviour {
    public string[] actNames;
    public string[] clickAnims;
    public AudioClip audioClick;
    // Use this for initialization
    void Start () {
        if (actNames.Length > 0) {
			// The int overload of Random.Range excludes its maximum, so each idle clip plays 2 or
			// 3 times.
			this.GetComponent<UnityArmatureComponent>().animation.Play(actNames[UnityEngine.Random.Range(0, actNames.Length)], UnityEngine.Random.Range(2, 4));
        }
        StartCoroutine(PlayDefault());
        if (clickAnims.Length > 0) {
            StartCoroutine(Interact());
        }
	}

    IEnumerator PlayDefault() {
        while (true)
        {
            if(this.GetComponent<UnityArmatureComponent>().animation.isPlaying == false && actNames.Length > 0)
			{
				this.GetComponent<UnityArmatureComponent>().animation.Play(actNames[UnityEngine.Random.Range(0, actNames.Length)], UnityEngine.Random.Range(2, 4));
			}
            yield return null;
        }
    }
    IEnumerator Interact() {
        while (true) {
            if (Input.GetMouseButtonDown(0)) {
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit) {
                    // Objects are compared by name, so any object sharing this name also triggers
                    // the click.
                    if(hit.collider.gameObject.name == this.gameObject.name) {
                        bool canClick = false;
                        // A click is ignored while one of the click animations is still playing,
                        // so repeated taps don't restart it.
                        for(int i = 0; i < clickAnims.Length; i++) {
                            if(clickAnims[i] == this.GetComponent<UnityArmatureComponent>().animation.lastAnimationName && this.GetComponent<UnityArmatureComponent>().animation.isPlaying) {
                                canClick = true;
                            }
                        }
                        // Picked on every hit but only used when canClick is false.
                        string animTemp = clickAnims[UnityEngine.Random.Range(0, clickAnims.Length)];
                        if (canClick == false) {
                            this.GetComponent<UnityArmatureComponent>().animation.Play(animTemp, 1);
                            // The sound plays only when both an AudioSource and a clip are
                            // present.
                            if (this.GetComponent<AudioSource>() && audioClick) {
                                this.GetComponent<AudioSource>().clip = audioClick;
                                this.GetComponent<AudioSource>().Play();
                            }
                        }
                    }
                }
            }
            yield return null;
        }
    }
}
