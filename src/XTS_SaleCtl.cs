/*
 * Runs the panel that sells every saved scroll for money. Pop slides the panel from the position
 * recorded in Start to destPosition and counts the offered sum up in saleMoney. Close slides it
 * back and zeroes that display. Sale reads the scroll count and counts the scroll, offer and money
 * displays toward their new values. It writes the new totals to the saved data, waits for the
 * money count, then tells merChantCtl the deal is done and closes. isMoving keeps Pop and Close
 * from running over each other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XTS_SaleCtl : MonoBehaviour
{
    public Vector2 destPosition;
    private Vector2 orgPosition;
    public GameObject mask;
    public GameObject saleMoney;
    public GameObject money;
    public GameObject scroll;

    public int costPerScroll;

    public float time = 1;

    public XTS_MerChantCtl merChantCtl;

    public GameObject buttonSale;
    public ParticleSystem particleSys;
    public ParticleSystem particleFly;

    public Vector2 particleStartPos;
    public Vector2 particleEndPos;

    public AudioClip audioSale;

    private bool isMoving;
    private bool isSaled;

    private IEnumerator _Pop()
    {
        if (isMoving)
        {
            yield break;
        }
        isMoving = true;
        float timer = 0;
        // Vector2.Lerp clamps its fraction to 1, so once timer reaches time the panel lands
        // exactly on destPosition and the loop ends; with time 1 that takes about a second.
        while ((Vector2)gameObject.transform.position != destPosition)
        {
            gameObject.transform.position = Vector2.Lerp(orgPosition, destPosition, timer / time);
            timer += Time.deltaTime;
            yield return null;
        }
        mask.SetActive(true);
        particleSys.transform.position = buttonSale.transform.position;
        particleSys.Play();
        // The total and text are reset before Add, so the offer counts up from zero each time the
        // panel opens.
        saleMoney.GetComponent<XTS_SaleMoneyCtl>().total = 0;
        saleMoney.GetComponent<Text>().text = 0.ToString();
        saleMoney.GetComponent<XTS_SaleMoneyCtl>().Add(XTS_UserData.GetInstance().data.items.scroll * costPerScroll);
        isMoving = false;
    }

    public void Pop()
    {
        StartCoroutine(_Pop());
    }

    private IEnumerator _Close()
    {
        if (isMoving)
        {
            yield break;
        }
        isMoving = true;
        particleSys.Stop();
        float timer = 0;
        while ((Vector2)gameObject.transform.position != orgPosition)
        {
            gameObject.transform.position = Vector2.Lerp(destPosition, orgPosition, timer / time);
            timer += Time.deltaTime;
            yield return null;
        }
        mask.SetActive(false);
        saleMoney.GetComponent<XTS_SaleMoneyCtl>().total = 0;
        saleMoney.GetComponent<Text>().text = 0.ToString();
        isMoving = false;
    }

    public void Close()
    {
        StartCoroutine(_Close());
    }

    public IEnumerator _Sale()
    {
        // isSaled is never cleared, so a sale happens at most once for each instance of this
        // component.
        if (isSaled)
        {
            yield break;
        }
        isSaled = true;
        particleSys.Stop();
        AudioPlayer.GetInstance().PlayAudio(this, audioSale);

        // Income is read before scroll is zeroed below. With 3 scrolls and costPerScroll 5 it is
        // 15: the scroll display counts down by 3, the offer by 15, and money rises by 15.
        int income = XTS_UserData.GetInstance().data.items.scroll * costPerScroll;

        scroll.GetComponent<XTS_ScrollTextCtl>().Dec(XTS_UserData.GetInstance().data.items.scroll);
        saleMoney.GetComponent<XTS_SaleMoneyCtl>().Dec(income);

        XTS_UserData.GetInstance().data.items.scroll = 0;
        XTS_UserData.GetInstance().data.items.money += income;
        XTS_UserData.GetInstance().SaveData();

        StartCoroutine(ParticleMove());
        // Waiting here holds DealDone and Close until the money display has finished counting up.
        yield return money.GetComponent<XTS_MoneyTextCtl>()._Add(income);
        merChantCtl.DealDone();
        Close();
    }

    public void Sale()
    {
        StartCoroutine(_Sale());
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
    }

    // Start is called before the first frame update
    void Start()
    {
        orgPosition = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
