/*
 * Toggles two clothing panels from clicks on the boy and girl characters, polled every frame by a
 * coroutine started in Start. Opening a panel fires its Animator pop trigger, plays the
 * character's stand animation and plays a tip sound. Closing fires the back trigger, plays the
 * happy animation and plays a random praise clip. PopB and PopG mirror which panel is out, and the
 * click rules keep at most one panel open.
 */
using System.Collections;
using UnityEngine;
using DragonBones;

public class XTS_ClothPanelCtl : MonoBehaviour 
{
    public GameObject panelClothesBoy;
    /// <summary>
    /// True between BoyPanelPop and BoyPanelBack. It is the only record of the panel's state, so
    /// triggering this Animator elsewhere would leave the two out of step.
    /// </summary>
    private bool PopB = false;

    public GameObject panelClothesGirl;
    private bool PopG = false;

    public AudioClip[] audioPraises;
    public AudioClip audioTip;

    public GameObject Boy;
    public GameObject Girl;


    public void PlayAudioPraise()
    {
        // An empty praise list plays nothing, which avoids indexing an empty array.
        if (audioPraises.Length == 0)
            return;
        this.GetComponent<AudioSource>().clip = audioPraises[
            Random.Range(0 , audioPraises.Length)
        ];

        this.GetComponent<AudioSource>().Play();
    }
    
    public void PlayAudioTip()
    {
        this.GetComponent<AudioSource>().clip = this.audioTip;

        this.GetComponent<AudioSource>().Play();
    }


    // boy panel.
    private void BoyPanelPop()
    {
        panelClothesBoy.GetComponent<Animator>().SetTrigger("Trigger_Pop");
        this.PopB = true;
        
        Boy.GetComponent<UnityArmatureComponent>().animation.Play("stand");
        this.PlayAudioTip();
    }

    private void BoyPanelBack()
    {
        panelClothesBoy.GetComponent<Animator>().SetTrigger("Trigger_Back");
        this.PopB = false;

        Boy.GetComponent<UnityArmatureComponent>().animation.Play("happy");

        this.PlayAudioPraise();
    }


    // girl panel.
    private void GirlPanelPop()
    {
        panelClothesGirl.GetComponent<Animator>().SetTrigger("Trigger_Pop");
        this.PopG = true;

        Girl.GetComponent<UnityArmatureComponent>().animation.Play("stand");

        this.PlayAudioTip();
    }

    private void GirlPanelBack()
    {
        panelClothesGirl.GetComponent<Animator>().SetTrigger("Trigger_Back");
        this.PopG = false;

        Girl.GetComponent<UnityArmatureComponent>().animation.Play("happy");

        this.PlayAudioPraise();
    }


    private IEnumerator OnClick()
    {
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit2D ray = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
                if(ray)
                {
                    // Characters are matched by GameObject name, so any other object with the same
                    // name counts as a hit.
                    if (ray.collider.gameObject.name == Boy.name)
                    {
                        // Clicking one character while the other's panel is out only closes that
                        // panel; a second click is needed to open this character's own panel.
                        if (PopG)
                        {
                            this.GirlPanelBack();
                        }
                        else if (!PopB)
                        {
                            this.BoyPanelPop();
                        }
                        else
                        {
                            this.BoyPanelBack();
                        }
                    }
                    else if (ray.collider.gameObject.name == Girl.name)
                    {
                        if (PopB)
                        {
                            this.BoyPanelBack();
                        }
                        else if (!PopG)
                        {
                            this.GirlPanelPop();
                        }
                        else
                        {
                            this.GirlPanelBack();
                        }
                    }    
                }
                else
                {
                    // A click that hits no collider closes whichever panel is open. A hit on some
                    // other collider leaves both panels as they are.
                    if (PopB)
                    {
                        this.BoyPanelBack();
                    }
                    if (PopG)
                    {
                        this.GirlPanelBack();
                    }
                     
                }
            }
            yield return null;
        }
    }

    void Start () 
    {
        this.StartCoroutine(this.OnClick());
    }
}
