/*
 * Drives a panel Animator and passes commands on to an Extend_FlyDog. Start polls every frame
 * until AdManager reports its config ready. It then sets the Enable parameter only when ads are
 * opened and cfg1_info.sh is positive. ShowExtend and HideExtend each play the close sound and
 * flip the Show parameter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Extend : MonoBehaviour
{

    public Animator animator;
    public Extend_FlyDog dog;

    /// <summary>
    /// The parameter names are hashed once, so each SetBool call skips the string lookup.
    /// </summary>
    int showHash = Animator.StringToHash("Show");
    int enableHash = Animator.StringToHash("Enable");
    public AudioClip audioBtnClose;

    IEnumerator Start()
    {
        var adManager = AdManager.Instance;

        while (!adManager.isConfigReady)
        {
            yield return null;
        }

        if (adManager.isAdOpened && adManager.cfg1_info.sh > 0)
        {
            animator.SetBool(enableHash, true);
        }
    }

    public void HideExtend()
    {
        AudioPlayer.GetInstance().PlayAudio(this, audioBtnClose);
        animator.SetBool(showHash, false);
    }

    public void ShowExtend()
    {
        AudioPlayer.GetInstance().PlayAudio(this, audioBtnClose);
        animator.SetBool(showHash, true);
    }

    /// <summary>
    /// These thin forwarders let anything that only references this component control the dog.
    /// </summary>
    public void SetDogInteractable()
    {
        dog.setInteractable = true;
    }

    public void DogTalk(AudioClip audioTalk)
    {
        dog.Talk(audioTalk);
    }

    public void DogStand()
    {
        dog.Stand();
    }

    public void DogRun()
    {
        dog.Run();
    }
}
