using UnityEngine;

/// <summary>
/// Opens and closes the contact panel and launches the Android privacy policy.
/// </summary>
public class ContactBtnClk : MonoBehaviour
{

    public GameObject contactPannel;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void onClick()
    {
        contactPannel.SetActive(true);
    }

    public void onClickPrivacy()
    {
        // On any other platform the privacy button does nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass agent = new AndroidJavaClass(Const.Instance.JAVA_CLASS);
            agent.CallStatic("jniOpenPrivaPolicy");
        }
    }

    public void onClose()
    {
        contactPannel.SetActive(false);
    }
}
