/*
 * Animates a DragonBones character that talks when clicked and idles randomly. Talking plays a
 * clip through AudioPlayer with the talk animation for the clip's length, then returns to stand.
 * Clicks and random idles only work after setInteractable is set to true, which
 * Extend.SetDogInteractable does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Extend_FlyDog : MonoBehaviour
{
    const string standAnimation = "stand";
    const string runAnimation = "run";
    const string talkAnimation = "stand_talk";

    public DragonBones.UnityArmatureComponent dragonbone;
    public Extend extend;
    public AudioClip[] audioTalks;

    bool isTalking = false;
    bool isInteractable = false;

    public bool setInteractable{
            get { return isInteractable; }
            set { isInteractable = value; }
    }

    string[] animations;

    void Start()
    {
        animations = new string[] { runAnimation, standAnimation };
        // Fires every 3 seconds after an initial 3 s wait. It is invoked by name, so the method
        // must keep the name RandomIdle.
        InvokeRepeating("RandomIdle", 3, 3);
    }

    public void Stand()
    {
        dragonbone.animation.Play(standAnimation, -1);
    }

    public void Run()
    {
        dragonbone.animation.Play(runAnimation, -1);
    }

    public void Talk(AudioClip audioTalk)
    {
        StartCoroutine(_Talk(audioTalk));
    }

    /// <summary>
    /// isTalking stays true for the clip's length, which blocks click-started talks and random
    /// idles until the stand animation resumes.
    /// </summary>
    IEnumerator _Talk(AudioClip audioTalk)
    {
        isTalking = true;
        AudioPlayer.GetInstance().PlayAudio(this, audioTalk);
        dragonbone.animation.Play(talkAnimation, -1);

        yield return new WaitForSeconds(audioTalk.length);

        dragonbone.animation.Play(standAnimation, -1);
        isTalking = false;
    }

    /// <summary>
    /// OnMouseDown needs a collider on this object. A click while the dog is talking still opens
    /// the panel.
    /// </summary>
    void OnMouseDown()
    {
        if (!isInteractable)
            return;

        if (!isTalking)
        {
            // The int overload of Random.Range excludes its upper bound, so the index is always
            // valid. An empty audioTalks array would make the index fail.
            Talk(audioTalks[Random.Range(0, audioTalks.Length)]);
        }
        extend.ShowExtend();
    }

    void RandomIdle()
    {
        if (!isTalking && isInteractable)
            dragonbone.animation.Play(animations[Random.Range(0, animations.Length)], -1);
    }
}
