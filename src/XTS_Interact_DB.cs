/*
 * Plays random idle animations on a DragonBones armature at random intervals. When the object is
 * clicked, it plays a random click animation and a sound. Idle runs as one endless coroutine from
 * Start. A click interrupts the current clip, and the loop waits for any clip to stop before
 * picking the next idle one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class XTS_Interact_DB : MonoBehaviour {
    public UnityArmatureComponent dragonbone;
    public string[] normalAnims;
    public string[] clickAnims;
    public AudioClip audioClick;
    public float minTimeDelay = 8.0f;
    public float maxTimeDelay = 15.0f;
    public bool interactable = true;

    private void OnMouseDown()
    {
        if (interactable)
        {
            if (clickAnims == null || clickAnims.Length == 0)
            {
                return;
            }
            // Plays once and interrupts whatever is playing; repeated clicks restart it.
            dragonbone.animation.Play(clickAnims[UnityEngine.Random.Range(0, clickAnims.Length)], 1);
            // 播放声音
            AudioPlayer.GetInstance().PlayAudio(this, audioClick, -1, 0.0f, 1.0f);
        }
    }

    IEnumerator Idle()
    {
        // With no idle clips the coroutine ends, while clicks still work.
        if (normalAnims == null || normalAnims.Length == 0)
        {
            yield break;
        }
        dragonbone.animation.Play(normalAnims[UnityEngine.Random.Range(0, normalAnims.Length)], 1);
        // The float overload includes both ends, so by default the delay is between 8 and 15
        // seconds.
        float timeDelay = UnityEngine.Random.Range(minTimeDelay, maxTimeDelay);
        float timer = 0.0f;
        while (true)
        {
            // A new idle animation is only started once the current one has stopped and the
            // delay has passed.
            if (timer > timeDelay && !dragonbone.animation.isPlaying)
            {
                if (normalAnims.Length > 0)
                {
                    dragonbone.animation.Play(normalAnims[UnityEngine.Random.Range(0, normalAnims.Length)], 1);
                    timeDelay = UnityEngine.Random.Range(minTimeDelay, maxTimeDelay);
                    timer = 0.0f;
                }
            }
            // The timer also runs while a clip plays, so the delay counts from the start of the
            // previous idle clip.
            timer += Time.deltaTime;
            yield return null;
        }
    }
    // Use this for initialization
    void Start () {
        StartCoroutine(Idle());
	}
	

}
