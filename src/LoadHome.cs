/*
 * Plays a splash sequence while the home scene loads in the background, and switches to that scene
 * only once the animations, the progress bar and, on Android, a native read flag all allow it.
 * Load starts the asynchronous load of the scene named by home and runs LoadingBar beside it. It
 * then sequences the dog and title animations and waits for isSceneReady, which only LoadingBar
 * sets. Only after all that does it set allowSceneActivation to true. onClickReadMe is a separate
 * button handler that opens the privacy policy through the same Java class.
 */
using DragonBones;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadHome : MonoBehaviour
{
    public UnityArmatureComponent dbDog;
    public UnityArmatureComponent dbTittle;
    public Image bar;
    public string home;
    public float joinTime = 0.8f;
    public float barGrowSpeed = 0.01f;

    /// <summary>
    /// Set only by LoadingBar once the bar is full; Load polls it before activating the scene.
    /// </summary>
    bool isSceneReady = false;

    IEnumerator Load()
    {
        AsyncOperation asyncOperation = SceneLoader.LoadSceneAsync(home, false);
        StartCoroutine(LoadingBar(asyncOperation));

        dbDog.gameObject.SetActive(true);
        AudioPlayer.GetInstance().PlayAudio(this, Resources.Load<AudioClip>("JYLY/Audios/Load/TakeOut"), -1, 2.2f, 1.0f);
        AudioPlayer.GetInstance().PlayAudio(this, Resources.Load<AudioClip>("JYLY/Audios/Dog/Dog_Sound_heihei"), -1, 3.5f, 1.0f);
        AudioPlayer.GetInstance().PlayAudio(this, Resources.Load<AudioClip>("JYLY/Audios/Load/ThrowOut"), -1, 4.5f, 1.0f);
        AudioPlayer.GetInstance().PlayAudio(this, Resources.Load<AudioClip>("JYLY/Audios/Load/CrystalBreak"), -1, 5.0f, 1.0f);
        AudioPlayer.GetInstance().PlayAudio(this, Resources.Load<AudioClip>("JYLY/Audios/Load/TittleAppear"), -1, 5.2f, 1.0f);
        AudioPlayer.GetInstance().PlayAudio(this, Resources.Load<AudioClip>("JYLY/Audios/Load/Tittle"), -1, 5.2f, 1.0f);

        dbDog.animation.Play("dog", 1);
        yield return null;

        // Waits until the dog clip has played the joinTime fraction of its length; with the
        // default 0.8 the title starts 80% of the way through the dog animation.
        while (dbDog.animation.lastAnimationState.currentTime / dbDog.animation.lastAnimationState.totalTime < joinTime)
            yield return null;
        dbTittle.gameObject.SetActive(true);
        dbTittle.animation.Play("text", 1);

        while (dbDog.animation.isPlaying)
            yield return null;
        dbDog.gameObject.SetActive(false);

        while (dbTittle.animation.isPlaying)
            yield return null;

        // Activation needs both the finished title animation and a full bar, whichever comes last.
        while (!isSceneReady)
            yield return null;

        //阅读隐私条款后可跳转到主界面
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass agent = new AndroidJavaClass(Const.Instance.JAVA_CLASS);
            int tag = 0;
            // Polls the Java flag once per frame; while it returns 0 the scene stays loaded but
            // inactive.
            do
            {
                tag = agent.CallStatic<int>("jni_GetReadmeTag");
                if (tag == 0)
                    yield return null;
            } while (tag == 0);
        }
        asyncOperation.allowSceneActivation = true;
    }

    IEnumerator LoadingBar(AsyncOperation asyncOperation)
    {
        // AsyncOperation.progress stops at 0.9 until activation is allowed, so this loop ends
        // there. The bar grows at barGrowSpeed per second and never passes the load progress. At
        // the default 0.01, that is one hundredth per second.
        while (asyncOperation.progress < 0.9f)
        {
            bar.fillAmount = asyncOperation.progress > bar.fillAmount ? bar.fillAmount + barGrowSpeed * Time.deltaTime : bar.fillAmount;
            yield return null;
        }
        // Past 0.9 the bar grows unconditionally to full; at the default speed the last tenth
        // alone takes about 10 seconds.
        while (bar.fillAmount < 1.0f)
        {
            bar.fillAmount += barGrowSpeed * Time.deltaTime;
            yield return null;
        }

        isSceneReady = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Load());
    }

    /// <summary>
    /// Only acts on Android: it sets m_ispAD of AdManager's cfg1_info to 0, then calls the Java
    /// method that opens the privacy policy.
    /// </summary>
    public void onClickReadMe(){
         if (Application.platform == RuntimePlatform.Android)
        {
            //权限加载完之后关闭权限提示框，跳转到自己的app中
            AdManager.Instance.cfg1_info.m_ispAD = 0;
            AndroidJavaClass agent = new AndroidJavaClass(Const.Instance.JAVA_CLASS);
            agent.CallStatic("jniOpenPrivaPolicy");
        }
    }

}
