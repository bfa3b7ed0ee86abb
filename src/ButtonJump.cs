/*
 * On a click, or on Escape when escEnable is set, it plays an optional particle effect and click
 * sound. It waits for the sound to finish, then loads the scene named in Scene. isClick blocks
 * repeat triggers while this sequence runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonJump : MonoBehaviour {

    public AudioClip clickAudio = null;

    public ParticleSystem particleClick = null;

    public bool isPrefab = false;

    bool isClick = false;

    public bool relocation = false;

    public bool escEnable = false;

    public string Scene = "Select";

    public void OnButtonJumpClick()
    {
        if (isClick)
            return;
        isClick = true;
        StartCoroutine(_OnButtonJumpClick());
    }

    IEnumerator _OnButtonJumpClick()
    {
        isClick = true;

        if(particleClick != null)
        {
            ParticleSystem particle = particleClick;
            // With isPrefab the field is a template, and a new instance is created and played.
            // Otherwise the referenced system is played where it is.
            if(isPrefab)
            {
                particle = Instantiate(particleClick);
            }
            if (relocation)
                particle.transform.position = this.transform.position;
            particle.Play();
        }

        if (clickAudio != null)
        {
            var source = AudioPlayer.GetInstance().PlayAudio(this, clickAudio);
            // Waiting here keeps the scene load from cutting the click sound short.
            while (source != null && source.isPlaying)
                yield return null;
        }

        SceneLoader.LoadScene(Scene);

        isClick = false;
    }

    void Update()
    {
        // Escape goes through the same guarded click path, so it cannot start a second load while
        // one is pending.
        if (escEnable && Input.GetKeyDown(KeyCode.Escape))
            OnButtonJumpClick();
    }
}
