/*
 * Lets the player drag tagged objects with the mouse or a touch. On press it plays a click sound
 * and a particle at the pointer, and picks the object under it if that object carries pickedTag.
 * While the button is held, LateUpdate moves that object by the pointer's world-space change each
 * frame. Release clears the pick. Update detects the button edges, and the movement follows in
 * LateUpdate.
 */
using UnityEngine;

public class XTS_Touch : MonoBehaviour {
    public string pickedTag = "Picked";
    public AudioClip clickAudio;
    public ParticleSystem clickParticle;
    /// <summary>
    /// Nullable so that having no previous position differs from a real position.
    /// </summary>
    private Vector2? lastMousePos;
    private Vector2 mouseOffset;
    private GameObject gameObjTouched;
    private AudioSource audioSource;
    private bool touching;
    public bool Touching {
        get { return this.touching; }
    }

    void OnTouch(Vector2 mousePos) {
        touching = true;
        if (audioSource != null && clickAudio != null) {
            audioSource.clip = clickAudio;
            audioSource.Play();
        }
        if(clickParticle != null) {
            clickParticle.Stop();
            // The Vector2 cast places the particle at z = 0.
            clickParticle.transform.position = (Vector2)Camera.main.ScreenToWorldPoint(mousePos);
            clickParticle.Play();
        }
        //射线检测
        Vector2 pos = Camera.main.ScreenToWorldPoint(mousePos);
        RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);
        // A ray with zero direction tests only the point under the pointer; untagged hits leave
        // the pick empty.
        if(hit && hit.collider.gameObject.tag == pickedTag) {
            gameObjTouched = hit.collider.gameObject;
        }
    }

    void OnTouchRelease(Vector2 mousePos) {
        touching = false;
        gameObjTouched = null;
        // Null means no previous position, so the first move after a touch only records the
        // pointer and moves nothing.
        lastMousePos = null;
    }

    void OnTouchMove(Vector2 mousePos) {
        if(lastMousePos == null) {
            lastMousePos = (Vector2)Camera.main.ScreenToWorldPoint(mousePos);
        } else {
            // Example: if the pointer moves from (1, 2) to (1.5, 2) in world space, the offset is
            // (0.5, 0) and the object shifts right by half a unit, keeping its offset from the
            // pointer.
            mouseOffset = (Vector2)Camera.main.ScreenToWorldPoint(mousePos) - lastMousePos.Value;
            lastMousePos = (Vector2)Camera.main.ScreenToWorldPoint(mousePos);
            if (touching && gameObjTouched != null) {
                gameObjTouched.transform.position += (Vector3)mouseOffset;
            }
        }
    }

    // Use this for initialization
    void Start () {
        touching = false;
        // Without an AudioSource, touches give no click sound.
        if (GetComponent<AudioSource>()) {
            audioSource = GetComponent<AudioSource>();
        } else {
            audioSource = null;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0)) {
            OnTouch(Input.mousePosition);
        }
        
        if (Input.GetMouseButtonUp(0)) {
            OnTouchRelease(Input.mousePosition);
        }
		
	}

    /// <summary>
    /// Runs only while an object is picked, so lastMousePos is recorded only during a drag.
    /// </summary>
    void LateUpdate() {
        if (touching && gameObjTouched != null) {
            OnTouchMove(Input.mousePosition);
        }
    }
}
