/*
 * Runs a poetry test with the teacher. Start begins the test when XTS_UserData holds a current
 * poem and otherwise shows the poem list with a greeting. StartTest loads one of two test variants
 * for that poem from Resources and has the teacher read it. XTS_ToggleCheck then reports the
 * answer through TestPass or TestFail. A pass awards a scroll in the saved data and shows it.
 * GetTheScroll collects it, flies a particle to the scroll counter and returns to the poem list.
 * The teacher's BoxCollider2D is switched off during the teacher's lines and the test.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XTS_TestCtl : MonoBehaviour
{
    public GameObject scrowViewOfPoetry;
    private GameObject testGameObj;

    public GameObject winScroll;
    public GameObject teacher;
    public AudioClip audioPass;
    public AudioClip audioFail;

    public AudioClip audioTest;
    public AudioClip audioTalk;

    public XTS_ScrollTextCtl textScrollCtl;
    public ParticleSystem particleSys;
    public ParticleSystem particleFly;

    public Vector2 particleStartPos;
    public Vector2 particleEndPos;
    public AudioClip audioAppear;
    public AudioClip audioClick;
    public AudioClip audioRight;
    public AudioClip audioError;
    public Button buttonRepeat;

    private void Start()
    {
        if (!string.IsNullOrEmpty(XTS_UserData.GetInstance().currentPoetry))
        {
            StartCoroutine(StartTest());
        }
        else
        {
            scrowViewOfPoetry.SetActive(true);
            StartCoroutine(teacher.GetComponent<XTS_TeacherCtl>().Welcome());
        }
    }

    public void OnScrollClick()
    {
        AudioPlayer.GetInstance().PlayAudio(this, audioClick);
    }

    private IEnumerator StartTest()
    {
        teacher.GetComponent<BoxCollider2D>().enabled = false;
        // Waiting here keeps the teacher unclickable until the intro line has finished.
        yield return teacher.GetComponent<XTS_TeacherCtl>().Talk(true, audioTalk);
        teacher.GetComponent<BoxCollider2D>().enabled = true;

        // The suffix _0 or _1 is chosen about half the time each. The prefab and the question
        // audio are loaded under the same name, so they always match.
        string number = "_0";
        if (Random.Range(-1f, 1f) > 0)
        {
            number = "_1";
        }

        GameObject gameObj = Resources.Load("XTS/Prefabs/Test/" + XTS_UserData.GetInstance().currentPoetry + number, typeof(GameObject)) as GameObject;
        testGameObj = Instantiate(gameObj, transform);
        audioTest = Resources.Load("XTS/Audios/Test/" + XTS_UserData.GetInstance().currentPoetry + number, typeof(AudioClip)) as AudioClip;
        // The question is read in its own coroutine, so the collider is disabled and the repeat
        // button shown at once, while the question plays.
        StartCoroutine(teacher.GetComponent<XTS_TeacherCtl>().Talk(true, audioTest));
        teacher.GetComponent<BoxCollider2D>().enabled = false;
        buttonRepeat.gameObject.SetActive(true);

    }

    public void RepeatTest()
    {
        StartCoroutine(teacher.GetComponent<XTS_TeacherCtl>().Talk(true, audioTest));
    }

    public IEnumerator TestPass()
    {
        AudioPlayer.GetInstance().PlayAudio(this, audioRight);
        teacher.GetComponent<BoxCollider2D>().enabled = false;
        buttonRepeat.gameObject.SetActive(false);
        yield return teacher.GetComponent<XTS_TeacherCtl>().Play(XTS_TeacherCtl.Action.Nod, 1);
        yield return teacher.GetComponent<XTS_TeacherCtl>().Talk(true, audioPass);
        // The scroll animation is started without waiting, so the reward below appears while it
        // plays.
        StartCoroutine(teacher.GetComponent<XTS_TeacherCtl>().Play(XTS_TeacherCtl.Action.Scroll));

        // Clearing currentPoetry means the next Start shows the poem list instead of repeating
        // this test.
        XTS_UserData.GetInstance().currentPoetry = string.Empty;
        XTS_UserData.GetInstance().data.items.scroll++;
        XTS_UserData.GetInstance().SaveData();

        winScroll.SetActive(true);
        particleSys.Play();
        AudioPlayer.GetInstance().PlayAudio(this, audioAppear);
    }
    public IEnumerator TestFail()
    {
        AudioPlayer.GetInstance().PlayAudio(this, audioError);
        teacher.GetComponent<BoxCollider2D>().enabled = false;
        yield return teacher.GetComponent<XTS_TeacherCtl>().Talk(false, audioFail);
        yield return null;
        teacher.GetComponent<BoxCollider2D>().enabled = true;
    }

    public void GetTheScroll()
    {
        teacher.GetComponent<BoxCollider2D>().enabled = true;
        scrowViewOfPoetry.SetActive(true);
        winScroll.SetActive(false);
        Destroy(testGameObj);
        StartCoroutine(teacher.GetComponent<XTS_TeacherCtl>().Play(XTS_TeacherCtl.Action.Stand));
        particleSys.Stop();
        StartCoroutine(ParticleMove());
    }

    private IEnumerator ParticleMove()
    {
        particleFly.Stop();
        particleFly.transform.position = particleStartPos;
        yield return null;
        particleFly.Play();
        float timer = 0;
        float time = 1;
        while ((Vector2)particleFly.transform.position != particleEndPos)
        {
            particleFly.transform.position = Vector2.Lerp(particleStartPos, particleEndPos, timer / time);
            timer += Time.deltaTime;
            yield return null;
        }
        // The scroll counter text rises only once the flying particle arrives, although the saved
        // count already rose at the pass.
        textScrollCtl.Add(1);
    }



}
