/*
 * Controls a DragonBones dog with two layers of coroutines. The animation layer is PlayAnimation,
 * tracked by curAnimCoroutine and isPlayingAnimation. The action layer is Idle, Interact and Talk,
 * tracked by curActCoroutine and isActing. Each action first stops the previous action and plays
 * clips through PlayAnimation, which in turn stops the previous animation coroutine. Idle loops
 * forever; Interact and Talk hand back to Idle when done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class XTS_Dog : MonoBehaviour {
    public UnityArmatureComponent dragonbone;
    public string[] idleAnims;
    public string[] interactAnims;
    public string[] talkAnims;

    /// <summary>
    /// Kept so the running coroutine can be stopped by reference.
    /// </summary>
    IEnumerator curAnimCoroutine = null;
    IEnumerator curActCoroutine = null;
    bool isPlayingAnimation = false;
    bool isActing = false;
    bool isInteracting = false;
    bool interactable = true;
    public bool IsPlayingAnimation {
        get { return this.isPlayingAnimation; }
    }
    public bool IsActing {
        get { return this.isActing; }
    }
    public bool Interactable {
        get { return this.interactable; }
        set { this.interactable = value; }
    }

    public void PlayAnimation(string dbAnimation, int playTimes = -1, string afterAnimation = null) {
        StopAnimation();
        curAnimCoroutine = _PlayAnimation(dbAnimation, playTimes, afterAnimation);
        StartCoroutine(curAnimCoroutine);
    }
    /// <summary>
    /// isPlayingAnimation stays true until a positive play count finishes. With playTimes of 0 or
    /// less it clears after one frame while the clip keeps running.
    /// </summary>
    IEnumerator _PlayAnimation(string dbAnimation, int playTimes = -1, string afterAnimation = null) {
        isPlayingAnimation = true;
        dragonbone.animation.Play(dbAnimation, playTimes);
        yield return null;
        if(playTimes > 0) {
            while (dragonbone.animation.isPlaying) {
                yield return null;
            }
            // The follow-up clip uses the default play count and is not tracked by
            // isPlayingAnimation.
            if (afterAnimation != null) {
                dragonbone.animation.Play(afterAnimation);
            }
        }
        isPlayingAnimation = false;
    }
    
    public void StopAnimation() {
        if(curAnimCoroutine != null) {
            StopCoroutine(curAnimCoroutine);
            curAnimCoroutine = null;
            isPlayingAnimation = false;
        }
    }

    /// <summary>
    /// Stops only the action coroutine; the current animation keeps running until something
    /// replaces it.
    /// </summary>
    public void StopAction() {
        if(curActCoroutine != null) {
            StopCoroutine(curActCoroutine);
            curActCoroutine = null;
            isActing = false;
            isInteracting = false;
        }
    }

    public void Interact() {
        StopAction();
        curActCoroutine = _Interact();
        StartCoroutine(curActCoroutine);
    }

    IEnumerator _Interact() {
        isActing = true;
        isInteracting = true;
        // One random clip, played once; _Interact waits on isPlayingAnimation and then returns to
        // Idle.
        PlayAnimation(interactAnims[UnityEngine.Random.Range(0, interactAnims.Length)], 1);
        while (isPlayingAnimation) {
            yield return null;
        }
        isActing = false;
        isInteracting = false;
        Idle();
    }

    public void Idle() {
        StopAction();
        curActCoroutine = _Idle();
        StartCoroutine(curActCoroutine);
    }

    IEnumerator _Idle() {
        isActing = true;
        while (true) {
            // Each idle clip repeats 4 to 9 times, since the upper bound is excluded, before a new
            // one is picked.
            PlayAnimation(idleAnims[UnityEngine.Random.Range(0, idleAnims.Length)], UnityEngine.Random.Range(4, 10));
            while (isPlayingAnimation) {
                yield return null;
            }
            yield return null;
        }
    }

    public void Talk(AudioClip audioTalk) {
        StopAction();
        curActCoroutine = _Talk(audioTalk);
        StartCoroutine(curActCoroutine);
    }

    IEnumerator _Talk(AudioClip audioTalk) {
        // Blocks OnMouseDown for the whole speech.
        interactable = false;
        isActing = true;
        PlayAnimation(talkAnims[UnityEngine.Random.Range(0, talkAnims.Length)]);
        AudioPlayer.GetInstance().PlayAudio(this, audioTalk);
        // The talk animation lasts as long as the audio clip, not the animation; Idle then
        // replaces it.
        yield return new WaitForSeconds(audioTalk.length);
        isActing = false;
        interactable = true;
        Idle();
    }

    /// <summary>
    /// Runs _Talk inside the caller's coroutine, so a caller yielding on this resumes only after
    /// the audio length has passed.
    /// </summary>
    public IEnumerator Talk_CRT(AudioClip audioTalk) {
        StopAction();
        curActCoroutine = _Talk(audioTalk);
        interactable = false;
        isActing = true;
        yield return curActCoroutine;
        isActing = false;
        interactable = true;
        Idle();
    }

    /// <summary>
    /// Unity calls this only when the object has a collider; a click is ignored while an
    /// interaction is already running.
    /// </summary>
    private void OnMouseDown() {
        if (interactable) {
            if (!isInteracting) {
                Interact();
            }
        }
    }

    // Use this for initialization
    void Start () {
        Idle();
    }

}
