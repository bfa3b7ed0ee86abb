/*
 * Plays audio clips through a pool of AudioSource components that all live on one lazily created
 * GameObject. PlayAudio takes a source from the pool, or adds a new one if the pool is empty. It
 * records the source with its caller and its coroutine in playingSources, then starts _PlayAudio.
 * When that coroutine ends, or a Stop method cancels it, the source leaves playingSources and goes
 * through Recycle. Recycle keeps at most poolSize idle sources and destroys the rest, so the
 * component count shrinks back after a burst of sounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioPlayer : MonoBehaviour
{
    private static AudioPlayer _instance = null;

    /// <summary>
    /// Creates the host GameObject and component on the first call, and later calls return the same
    /// component. The shown code assigns _instance only here, so an AudioPlayer placed in a scene
    /// by hand is not the one returned.
    /// </summary>
    public static AudioPlayer GetInstance()
    {
        if(_instance == null)
        {
            var go = new GameObject("AudioPlayer");
            _instance = go.AddComponent<AudioPlayer>();
        }
        return _instance;
    }

    /// <summary>
    /// Ties one playing AudioSource to the component that asked for it and to the coroutine driving
    /// it, so each StopAudio overload can find it by either one.
    /// </summary>
    private class Source
    {
        public Component component;
        public AudioSource audioSource;
        public IEnumerator coroutinePlay;

        public Source()
        {
            this.component = null;
            this.audioSource = null;
            this.coroutinePlay = null;
        }

        public Source(Component _component, AudioSource _audioSource, IEnumerator _coroutinePlay)
        {
            this.component = _component;
            this.audioSource = _audioSource;
            this.coroutinePlay = _coroutinePlay;
        }
    }

    private List<AudioSource> audioSourcePool = new List<AudioSource>();
    /// <summary>
    /// Holds every source whose play coroutine is still running.
    /// </summary>
    private List<Source> playingSources = new List<Source>();
    /// <summary>
    /// Caps only the idle sources kept in audioSourcePool, not how many can play at once.
    /// </summary>
    private int poolSize = 4;

    /// <summary>
    /// 播放音频
    /// </summary>
    /// <param name="user">谁来播放音频</param>
    /// <param name="audio">播放得音频</param>
    /// <param name="time">循环播放得时间 若小于0则播放完毕即结束</param>
    /// <param name="timeDelay">延迟播放的时间</param>
    /// <param name="volume">播放音量 0-1</param>
    public AudioSource PlayAudio(Component user, AudioClip audio, float time = -1, float timeDelay = 0,  float volume = 1)
    {
        AudioSource audioSource = null;

        // Reuses pool entry 0. A returned AudioSource goes back to the pool after playback and can
        // be handed to a later caller, so callers should not keep using it after it stops.
        if(audioSourcePool.Count > 0)
        {
            audioSource = audioSourcePool[0];
            audioSourcePool.Remove(audioSource);
        }
        else
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        var source = new Source();
        source.audioSource = audioSource;
        source.component = user;
        // The iterator is stored before it starts so that StopAudio can pass this same object to
        // StopCoroutine.
        source.coroutinePlay = _PlayAudio(source, audio, time, timeDelay, volume);

        playingSources.Add(source);
        StartCoroutine(source.coroutinePlay);

        return audioSource;
    }

    /// <summary>
    /// 播放音频的协程
    /// </summary>
    private IEnumerator _PlayAudio(Source source, AudioClip audio, float time, float timeDelay, float volume)
    {
        float timer = 0;

        // The delay is counted with Time.deltaTime, so it follows Time.timeScale.
        if (timeDelay > 0)
        {
            while(timer < timeDelay)
            {
                timer += Time.deltaTime;
                yield return null;
            }
        }
        
        source.audioSource.playOnAwake = false;
        source.audioSource.loop = false;

        source.audioSource.volume = volume;
        source.audioSource.clip = audio;
        source.audioSource.Play();

        // With time > 0 the clip loops until time seconds have passed, so a 2 s clip with time 5
        // plays two and a half times. Otherwise the coroutine waits until the clip ends by itself.
        if (time > 0)
        {
            source.audioSource.loop = true;

            timer = 0;
            while(timer < time)
            {
                timer += Time.deltaTime;
                yield return null;
            }
            source.audioSource.Stop();
        }
        else
        {
            while (source.audioSource.isPlaying)
            {
                yield return null;
            }
        }

        // This is the normal completion path. The stop methods do the same removal and recycling
        // themselves after cancelling the coroutine.
        playingSources.Remove(source);
        Recycle(source.audioSource);
    }

    /// <summary>
    /// 停止当前播放所有音频
    /// </summary>
    public void StopAllAudios()
    {
        // StopAllCoroutines halts every coroutine on this component, which means all pending play
        // coroutines. Each source is then stopped and recycled by hand.
        StopAllCoroutines();

        foreach (var source in playingSources)
        {
            source.audioSource.Stop();
            Recycle(source.audioSource);
        }
        playingSources.Clear();
    }

    /// <summary>
    /// 停止当前播放指定音频
    /// </summary>
    public void StopAudio(AudioSource audioSource)
    {
        // Handles only the first matching entry. The break also ends the loop right after the list
        // is modified inside the foreach.
        foreach(var source in playingSources)
        {
            if(source.audioSource == audioSource)
            {
                StopCoroutine(source.coroutinePlay);
                source.audioSource.Stop();
                playingSources.Remove(source);
                Recycle(source.audioSource);
                break;
            }
        }
    }

    /// <summary>
    /// 停止音频源上挂载的音频组件， 用于监听器
    /// </summary>
    public void StopAudio(Component user)
    {
        // Matches are collected first and removed afterwards, because removing from playingSources
        // inside the first foreach would break that enumeration.
        List<Source> list = new List<Source>();

        foreach (var source in playingSources)
        {
            if (source.component == user)
            {
                StopCoroutine(source.coroutinePlay);
                source.audioSource.Stop();
                list.Add(source);
            }
        }

        foreach (var source in list)
        {
            playingSources.Remove(source);
            Recycle(source.audioSource);
        }
    }

    private void Recycle(AudioSource audioSource)
    {
        // Beyond the cap, the AudioSource component itself is destroyed.
        if(audioSourcePool.Count < poolSize)
        {
            audioSourcePool.Add(audioSource);
        }
        else
        {
            Destroy(audioSource);
        }
    }
}
