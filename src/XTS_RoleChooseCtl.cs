/*
 * Picks the player's role from the saved Sex value when the scene starts. 0 opens the choice
 * panel, 1 shows Boy, and any other value shows Girl; both role cases then call
 * clothInit.RoleInit. The two button handlers store 1 or 2 and save it. They then close the panel
 * through its animator trigger and show the chosen role.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XTS_RoleChooseCtl : MonoBehaviour
{
    public Animator animator;
    public XTS_ClothInit clothInit;
    public GameObject Boy;
    public GameObject Girl;
    public AudioClip audioClip;

    // Start is called before the first frame update
    void Start()
    {
        RoleSelect();
    }
    private void RoleSelect()
    {
        if (XTS_UserData.GetInstance().data.Sex == 0)
        {
            Pop();
        }
        else if (XTS_UserData.GetInstance().data.Sex == 1)
        {
            Boy.SetActive(true);
            clothInit.RoleInit();
        }
        else
        {
            Girl.SetActive(true);
            clothInit.RoleInit();
        }
    }

    public void Pop()
    {
        StartCoroutine(_Pop());
    }
    public IEnumerator _Pop()
    {
        AudioPlayer.GetInstance().PlayAudio(this, audioClip);
        // Both roles are hidden while the choice panel is open, so neither shows behind it.
        Boy.SetActive(false);
        Girl.SetActive(false);
        animator.SetTrigger("Trigger_Pop");
        yield return null;
    }

    public void Close()
    {
        StartCoroutine(_Close());
    }

    public IEnumerator _Close()
    {
        animator.SetTrigger("Trigger_Close");
        yield return null;
    }


    public void ButtonBoyClick()
    {
        XTS_UserData.GetInstance().data.Sex = 1;
        // The choice is saved right away, so the next Start skips the panel and goes straight to
        // the chosen role.
        XTS_UserData.GetInstance().SaveData();
        Close();
        Boy.SetActive(true);
        Girl.SetActive(false);
        // RoleInit runs only after the chosen object is active and the other is inactive.
        clothInit.RoleInit();
    }
    public void ButtonGirlClick()
    {
        XTS_UserData.GetInstance().data.Sex = 2;
        XTS_UserData.GetInstance().SaveData();
        Close();
        Girl.SetActive(true);
        Boy.SetActive(false);
        clothInit.RoleInit();
    }
}
