/*
 * Drives a DragonBones character. Start fills one table of animation names per Action and launches
 * two endless coroutines. One restarts a random idle animation whenever nothing is playing; the
 * other plays the click reaction when this object is clicked. Play picks a random name from the
 * action's table and records the action. The audio overload also turns clicking off through
 * openInteract, plays the clip to its end, stops the animation and turns clicking back on, after
 * which the idle coroutine takes over again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XTS_BearCtl : MonoBehaviour
{
    public enum Action
    {
        Stand,
        Talk,
        Happy,
        Read,
        Click
    }

    /// <summary>
    /// Gates click handling in Interact. It starts false, and within this class only the end of the
    /// audio overload of Play sets it true, so clicks do nothing until one voiced animation has
    /// run.
    /// </summary>
    public bool openInteract = false;
    /// <summary>
    /// Last action passed to Play. Interact reads it so the click animation is not restarted while
    /// it is current.
    /// </summary>
    private Action currentAction;

    /// <summary>
    /// Keys in each table must run from 0 to Count-1 without gaps, because Play draws the key with
    /// Random.Range(0, Count).
    /// </summary>
    private Dictionary<int,string> standDtn = new Dictionary<int, string>();
    private Dictionary<int,string> talkDtn = new Dictionary<int, string>();
    private Dictionary<int,string> happyDtn = new Dictionary<int, string>();
    private Dictionary<int,string> readDtn = new Dictionary<int, string>();
    private Dictionary<int,string> clickDtn = new Dictionary<int, string>();

    void Start()
    {
        this.standDtn.Add(0 , "stand");
        this.standDtn.Add(1 , "boring");
        this.standDtn.Add(2 , "stand_fan1");
        this.standDtn.Add(3 , "stand_fan2");

        this.talkDtn.Add(0 , "stand_talk1");
        this.talkDtn.Add(1 , "stand_talk2");

        this.happyDtn.Add(0, "stand_happy");

        this.readDtn.Add(0, "read");

        this.clickDtn.Add(0, "shy_click");

        // Both coroutines run on this component and stop with it.
        this.StartCoroutine(this.Interact());
        this.StartCoroutine(this.PlayDefault());
    }

    private IEnumerator PlayDefault()
    {
        
        while (true)
        {
            if (!GetComponent<DragonBones.UnityArmatureComponent>().animation.isPlaying)
            {
                // Random.Range with ints excludes the upper bound, so the chosen idle animation
                // repeats 3 to 6 times before the next pick.
                this.Play(Action.Stand, Random.Range(3 ,7));
            }
            yield return null;
        }
    }

    public void Play(Action action, int playTimes = -1 )
    {
        Dictionary<int,string> dic;
        switch (action)
        {
            case Action.Click:
                dic = this.clickDtn;
                break;

            case Action.Happy:
                dic = this.happyDtn;
                break;

            case Action.Read:
                dic = this.readDtn;
                break;

            case Action.Stand:
                dic = this.standDtn;
                break;

            case Action.Talk:
                dic = this.talkDtn;
                break;

            default:
                dic = this.standDtn;
                break;
        }

        // Random.Range(0, Count) excludes Count: with the four stand names, keys 0 to 3 are drawn,
        // and a one-entry table always yields key 0.
        string animation = dic[Random.Range(0 , dic.Count)];

        GetComponent<DragonBones.UnityArmatureComponent>().animation.Play(
            animation,
            playTimes
         );

        currentAction = action;
    }

    public IEnumerator Play(Action action, AudioClip audio, bool ifrandom=true)
    {
        this.openInteract = false;

        Dictionary<int,string> dic;
        switch (action)
        {
            case Action.Click:
                dic = this.clickDtn;
                break;

            case Action.Happy:
                dic = this.happyDtn;
                break;

            case Action.Read:
                dic = this.readDtn;
                break;

            case Action.Stand:
                dic = this.standDtn;
                break;

            case Action.Talk:
                dic = this.talkDtn;
                break;

            default:
                dic = this.standDtn;
                break;
        }

        string animation;
        if(ifrandom)
        {
            animation = dic[Random.Range(0 , dic.Count)];
        }
        else 
        {
            animation = dic[0];
        }

        GetComponent<DragonBones.UnityArmatureComponent>().animation.Play(
            animation,
            -1
         );

        currentAction = action;

        GetComponent<AudioSource>().clip = audio;
        GetComponent<AudioSource>().Play();
        while (GetComponent<AudioSource>().isPlaying)
        {
            yield return null;
        }

        // Stopping leaves isPlaying false, so PlayDefault starts a fresh idle animation on its
        // next frame.
        GetComponent<DragonBones.UnityArmatureComponent>().animation.Stop();
        this.openInteract = true;
    }

    private IEnumerator Interact()
    {
        while (true)
        {
            if (openInteract)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    RaycastHit2D ray = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
                    if(ray && ray.collider.gameObject.name == gameObject.name)
                    {
                        // Once the click animation ends, PlayDefault plays Stand and overwrites
                        // currentAction, so the next click is handled again.
                        if (currentAction != Action.Click)
                        {
                            this.Play(Action.Click, 1);
                        }
                    }
                }
            }
            yield return null;
        }   
    }
}
