/*
 * Plays a fixed no-network voice clip through a lazily created singleton. GetInstance builds a
 * GameObject with a non-looping AudioSource on first use, and Start also registers any instance
 * placed in a scene.
 */
using UnityEngine;

public class XTS_AudioTip : MonoBehaviour {
    private static GameObject AudioTipGameObject;
    private static XTS_AudioTip _instance;
    // Use this for initialization
    void Start () {
        _instance = this;
    }
	
    public static XTS_AudioTip GetInstance() {
        // A destroyed instance compares equal to null under Unity's equality, so a new object is
        // built.
        if (_instance == null) {
            AudioTipGameObject = new GameObject("AudioTip");
            AudioTipGameObject.AddComponent<AudioSource>().loop = false;
            AudioTipGameObject.GetComponent<AudioSource>().playOnAwake = false;
            _instance = AudioTipGameObject.AddComponent<XTS_AudioTip>();
            
        }
        return _instance;
    }
    
    public void PlayNoWifi() {
        AudioClip clip = (AudioClip)Resources.Load("XTS/Audios/nowifi", typeof(AudioClip));
        // Needs an AudioSource on this object; the one built by GetInstance has it.
        GetComponent<AudioSource>().clip = clip;
        GetComponent<AudioSource>().Play();
    }
}
