/*
 * Keeps a DragonBones role idle: a coroutine started through XTS_CoroutineProxy plays stand with
 * playTimes -1 whenever no animation is playing.
 */
using DragonBones;
using System.Collections;
using UnityEngine;

public class XTS_RoleAnimationCtl : MonoBehaviour 
{
    private IEnumerator PlayDefault()
    {
        while (true)
        {
            if (this.GetComponent<UnityArmatureComponent>().animation.isPlaying)
            {
                // While an animation plays, each pass yields twice, so the check runs every second
                // frame.
                yield return null;
            }
            else
            {
                GetComponent<UnityArmatureComponent>().animation.Play(
                    "stand",
                    -1
                );
            }
            yield return null;
        }
    }
	void Start () 
    {
        XTS_CoroutineProxy.GetInstance().StartCoroutineProxy(this.PlayDefault());
	}
	
	void Update () 
    {
	
	}
}
