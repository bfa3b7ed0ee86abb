/*
 * Every random interval the dog speaks a hint, and a particle effect marks the button that hint
 * points to. Guide_Loop adds frame time until it reaches a wait drawn between minWaitTime and
 * maxWaitTime. It then builds the list of hints the saved items allow, picks one and draws a new
 * wait. Guide plays the matching clip and moves the single shared particle onto that button. Start
 * launches the loop, which runs for as long as the component does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XTS_Guide : MonoBehaviour
{
    public XTS_Dog dog;
    public AudioClip audioShop;
    public AudioClip audioSchool;
    public AudioClip audioRoom;
    public Button buttonShop;
    public Button buttonSchool;
    public Button buttonRoom;
    public ParticleSystem particleGuide;


    public float minWaitTime = 10f;
    public float maxWaitTime = 20f;

    private enum Guides
    {
        Shop, School, Room
    }

    private IEnumerator Guide_Loop()
    {
        List<Guides> guides = new List<Guides>();
        float timer = 0f;
        float time = Random.Range(minWaitTime, maxWaitTime);
        while (true)
        {
            if (timer > time)
            {
                guides.Clear();
                if (XTS_UserData.GetInstance().data.items.money > 3)
                {
                    guides.Add(Guides.Room);
                }
                if (XTS_UserData.GetInstance().data.items.scroll > 0)
                {
                    guides.Add(Guides.Shop);
                }
                // School is added unconditionally, so the list is never empty when a hint is
                // picked. Random.Range with ints excludes its upper bound, so each entry has an
                // equal chance.
                guides.Add(Guides.School);

                Guide(guides[Random.Range(0, guides.Count)]);
                timer = 0f;
                time = Random.Range(minWaitTime, maxWaitTime);
            }
            timer += Time.deltaTime;
            yield return null;
        }
    }


    private void Guide(Guides guide)
    {
        switch (guide)
        {
            case Guides.Shop:
                dog.Talk(audioShop);
                // One particle serves all three hints, so a new hint moves it away from the
                // previous button.
                particleGuide.transform.position = buttonShop.transform.position;
                particleGuide.Play();
                break;
            case Guides.School:
                dog.Talk(audioSchool);
                particleGuide.transform.position = buttonSchool.transform.position;
                particleGuide.Play();
                break;
            case Guides.Room:
                dog.Talk(audioRoom);
                particleGuide.transform.position = buttonRoom.transform.position;
                particleGuide.Play();
                break;
        }
    }

    void Start()
    {
        StartCoroutine(Guide_Loop());
    }
}
