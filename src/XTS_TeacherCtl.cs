/*
 * Plays the teacher character's DragonBones animations, either by action or alongside speech. Play
 * maps an Action to its animation name, waits while it plays, and then returns to stand. Talk
 * loops a happy or serious talk animation for the length of the clip, then returns to stand.
 * Welcome waits one second and then starts the greeting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DragonBones;

public class XTS_TeacherCtl : MonoBehaviour
{
    public UnityArmatureComponent dragonbone;

    public string talkHappy;
    public string talkSerious;

    public string stand;
    public string nod;
    public string scroll;

    public AudioClip audioWelcome;

    public enum Action
    {
        Stand,
        Nod,
        Scroll
    }

    public IEnumerator Play(Action action, int times = -1)
    {
        string animation;
        switch (action)
        {
            case Action.Stand:
                animation = stand;
                break;
            case Action.Nod:
                animation = nod;
                break;
            case Action.Scroll:
                animation = scroll;
                break;
            default:
                animation = stand;
                break;
        }
        dragonbone.animation.Play(animation, times);
        yield return null;
        // The coroutine ends only when the animation stops, so a caller that yields on it waits
        // out the full animation.
        while (dragonbone.animation.isPlaying)
        {
            yield return null;
        }
        dragonbone.animation.Play(stand, -1);
    }

    public IEnumerator Talk(bool happy, AudioClip audio)
    {
        string animation;
        if (happy)
        {
            animation = talkHappy;
        }
        else
        {
            animation = talkSerious;
        }
        dragonbone.animation.Play(animation, -1);
        yield return null;
        AudioPlayer.GetInstance().PlayAudio(this, audio);
        yield return new WaitForSeconds(audio.length);

        // Stand is restored only if the talk animation is still the last one played. An animation
        // started during the speech, such as Scroll from XTS_TestCtl, therefore keeps running.
        if (dragonbone.animation.lastAnimationName == animation)
        {
            dragonbone.animation.Play(stand, -1);
        }

    }

    public IEnumerator Welcome()
    {
        yield return new WaitForSeconds(1f);
        // Talk is started as its own coroutine, so Welcome finishes without waiting for the
        // speech.
        StartCoroutine(Talk(true, audioWelcome));
    }
}
