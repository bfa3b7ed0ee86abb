/*
 * Keeps one looping background-music player alive across scenes. The first instance to Start
 * becomes _instance and survives scene loads. A later copy hands its clip and volume to that
 * instance, then destroys itself.
 */
using UnityEngine;

public class XTS_BackGroundMusic : MonoBehaviour {
    public static XTS_BackGroundMusic _instance = null;
    public AudioSource audioSource;
    public AudioClip audioBGM;

    [Range(0, 1)]
    public float initVolume = 1.0f;

    public void Play(AudioClip audioClip, float volume) {
        // The same clip keeps playing without a restart or a volume change.
        if (audioSource.clip == audioClip)
            return;
        audioSource.clip = audioClip;
        audioSource.volume = volume;
        audioSource.loop = true;
        audioSource.Play();
    }


    // Use this for initialization
    void Start () {
        if(_instance == null){
            _instance = this;
        }
        _instance.Play(this.audioBGM, this.initVolume);
        if(_instance == this){
            DontDestroyOnLoad(_instance.gameObject);
        }else{
        	Destroy(this.gameObject);
        }
        
    }
}
