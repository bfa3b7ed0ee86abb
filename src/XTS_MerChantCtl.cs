/*
 * Drives the merchant character in the selling scene: voice lines with matching DragonBones
 * animations, and the click that opens the sale. Start plays the greeting. A click opens the
 * XTS_SaleCtl panel when the saved data holds scrolls. Otherwise the merchant says there are none
 * and the XTS_Select scene loads. DealDone, called once a sale finishes, plays the smile and
 * closing line and then also loads XTS_Select.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using UnityEngine.SceneManagement;

public class XTS_MerChantCtl : MonoBehaviour
{
    public AudioClip audioAsk;
    public AudioClip audioNoScroll;
    public AudioClip audioDealDone;
    public AudioClip audioClick;

    public XTS_SaleCtl saleCtl;

    private bool isClick;

    public IEnumerator Talk(AudioClip audioTalk)
    {

        GetComponent<AudioSource>().clip = audioTalk;
        GetComponent<AudioSource>().Play();
        yield return null;
        // A value below zero picks talk2, so each talk animation is chosen about half the time.
        float i = Random.Range(-1f, 1f);
        string animation = "talk1";
        if (i < 0)
        {
            animation = "talk2";
        }

        GetComponent<UnityArmatureComponent>().animation.Play(animation, -1);
        yield return null;
        // The talk animation keeps playing until the clip stops, then the merchant returns to
        // stand.
        while (GetComponent<AudioSource>().isPlaying)
        {
            yield return null;
        }
        GetComponent<UnityArmatureComponent>().animation.Play("stand", -1);
    }

    public IEnumerator _Click()
    {
        // isClick blocks further clicks until this run ends, including the whole no-scroll line
        // and the one-second pause before the scene change.
        if (isClick)
        {
            yield break;
        }
        isClick = true;
        if (XTS_UserData.GetInstance().data.items.scroll != 0)
        {
            saleCtl.Pop();
            AudioPlayer.GetInstance().PlayAudio(this, audioClick);
        }
        else
        {
            yield return Talk(audioNoScroll);
            yield return new WaitForSeconds(1f);

            SceneManager.LoadScene("XTS_Select");
        }
        isClick = false;

    }

    public void Click()
    {
        StartCoroutine(_Click());
    }

    public void DealDone()
    {
        StartCoroutine(_DealDone());
    }

    public IEnumerator _DealDone()
    {
        GetComponent<UnityArmatureComponent>().animation.Play("smile", -1);
        yield return null;
        GetComponent<AudioSource>().clip = audioDealDone;
        GetComponent<AudioSource>().Play();
        yield return null;
        while (GetComponent<AudioSource>().isPlaying)
        {
            yield return null;
        }
        GetComponent<UnityArmatureComponent>().animation.Play("stand", -1);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("XTS_Select");
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Talk(audioAsk));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
