/*
 * Animates a poetry scroll on a DragonBones object. Play moves, rotates and scales the scroll
 * open, plays the poem's animation and narration, then shows the redo and receive buttons. Recieve
 * plays the closing animation and sound, moves and shrinks the scroll, stores the poem name in
 * user data and loads the school scene after one second. IsDown turns true once narration has
 * finished.
 */
using DragonBones;
using System.Collections;
using UnityEngine;

public class XTS_ScrollCtl :MonoBehaviour 
{
    public UnityArmatureComponent dragonbone;
    public Vector2 openPos;
    public Vector2 recievePos;
    public float angle;
    public float time;
    public string poetryName;
    public AudioClip audioPoetry;
    public AudioClip audioGet;
    /// <summary>
    /// Applied to the poem animation after it starts, to change its playback speed.
    /// </summary>
    public float timeScale = 1.0f;

    private bool isDown = false;
    public bool IsDown {
        get
        {
            return this.isDown;
        }
    }

    public GameObject buttonRedo;
    public GameObject buttonRecieve;
    public AudioSource audioSource;


    public void Play()
    {
        this.StartCoroutine(this._Play());
        
    }

    public void Recieve()
    {
        this.StartCoroutine(this._Recieve());
    }

    private IEnumerator _Recieve()
    {
        AudioPlayer.GetInstance().PlayAudio(this, this.audioGet, -1.0f);
        dragonbone.animation.Play("shou", 1);
        buttonRedo.SetActive(false);

        this.StartCoroutine(this._Move(this.recievePos));

        // Only the shrink to 30 is awaited, with the move running alongside; the poem name is
        // stored after the shrink completes.
        yield return this._Scale(Vector2.one * 30f);

        XTS_UserData.GetInstance().currentPoetry = this.poetryName;

        yield return new WaitForSeconds(1.0f);
        SceneLoader.LoadScene("XTS_School");

    }

    private IEnumerator _Play()
    {
        this.StartCoroutine(this._Move(this.openPos));
        this.StartCoroutine(this._Rotate(this.angle));

        // Only the scale is awaited; the move and rotate run alongside over the same duration.
        yield return this._Scale(Vector2.one * 100.0f);

        this.dragonbone.animation.Play(this.poetryName, 1);

        yield return null;
        
        dragonbone.animation.timeScale = this.timeScale;

        // The buttons appear only after the narration ends.
        yield return this.StartCoroutine(this._PlayAudio());

        buttonRedo.SetActive(true);
        buttonRecieve.SetActive(true);
    }

    private IEnumerator _Move(Vector2 position)
    {
        float timer = 0.0f;
        Vector2 orgPos = this.dragonbone.transform.position;
        // Vector2.Lerp clamps its factor to 1, so the position reaches the target exactly once
        // timer passes time, and the loop ends.
        while ((Vector2)this.dragonbone.transform.position != position)
        {
            this.dragonbone.transform.position = Vector2.Lerp(orgPos, position, timer/this.time);
            timer += Time.deltaTime;
            yield return null;
        }
    }

    private IEnumerator _Rotate(float targetAngle)
    {
        float timer = 0.0f;
        float orgAngle = this.dragonbone.transform.eulerAngles.z;
        Vector3 eulerAngles = Vector3.zero;
        // Unity returns eulerAngles.z in the 0 to 360 range, so the loop runs on the timer, not on
        // the angle read back, and then sets the goal.
        while (timer / this.time < 1f)
        {
            eulerAngles.z = Mathf.Lerp(orgAngle, targetAngle, timer/this.time);
            this.dragonbone.transform.eulerAngles = eulerAngles;
            timer += Time.deltaTime;
            yield return null;
        }
        eulerAngles.z = targetAngle;
        this.dragonbone.transform.eulerAngles = eulerAngles;
    }

    private IEnumerator _Scale(Vector2 scale)
    {
        float timer = 0.0f;
        Vector2 orgScale = this.dragonbone.transform.localScale;
        // Same clamping as _Move: the scale equals the target once timer reaches time.
        while ((Vector2)this.dragonbone.transform.localScale != scale)
        {
            this.dragonbone.transform.localScale = Vector2.Lerp(orgScale, scale, timer/this.time);       
            timer += Time.deltaTime;
            yield return null;
        }
    }

    private IEnumerator _PlayAudio()
    {
        this.audioSource.clip = audioPoetry;
        this.audioSource.Play();

        // One frame passes before polling, so isPlaying is first read after playback has had a
        // frame to begin.
        yield return null;

        while (this.audioSource.isPlaying)
        {
            yield return null;
        }

        // Stays true afterward, since nothing in this class resets it.
        this.isDown = true;
    }

    /// <summary>
    /// Replays the narration alone, without the opening motion.
    /// </summary>
    public void PlayAudio()
    {
        this.StartCoroutine(this._PlayAudio());
    }
}
