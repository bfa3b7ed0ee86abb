/*
 * Runs the poetry intro with two coroutines started together in Start. Play has the dog speak the
 * intro clip, then shows the scroll with particles and a sound. Ask waits until scroll.IsDown is
 * true, then has the dog speak the ask clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XTS_PoetryLogic : MonoBehaviour {
    public XTS_Dog dog;
    public XTS_ScrollCtl scroll;
    public AudioClip audioIntro;
    public AudioClip audioAsk;
    public ParticleSystem particleSys;
    public AudioClip audioAppear;
    public AudioClip audioClick;
    
	// Use this for initialization
	void Start () {
        StartCoroutine(Play());
        StartCoroutine(Ask());
	}

    public void Click() {
        AudioPlayer.GetInstance().PlayAudio(
            this, audioClick, -1, 0, 1);
    }

    IEnumerator Play() {
        yield return null;
        // Resumes only after the intro audio's length has passed, so the scroll appears after the
        // speech.
        yield return dog.Talk_CRT(audioIntro);
        scroll.gameObject.SetActive(true);
        particleSys.Play();
        AudioPlayer.GetInstance().PlayAudio(
            this, audioAppear, -1, 0, 1);
    }

    IEnumerator Ask() {
        while (scroll.IsDown == false) {
            yield return null;
        }
        yield return dog.Talk_CRT(audioAsk);
    }
}
