/*
 * Runs a purchase panel that slides between its start position and destPosition. Pop slides it in,
 * remembers the clicked item and its cost, and shows the price. It then either shows a no-money
 * tip that closes the panel after two seconds, or plays a guide effect on the OK button. Sale
 * rechecks the balance, deducts and saves it, unlocks the item and slides the panel out. isMoving
 * keeps slides from overlapping and isBuying keeps a purchase from running twice; calls made while
 * a flag is set are dropped, not queued.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class XTS_BuyClothesCtl : MonoBehaviour 
{
    public GameObject maskSprite;
    public GameObject maskImage;
    /// <summary>
    /// Slide duration in seconds, used in both directions.
    /// </summary>
    public float time = 1.0f;
    public Vector2 destPosition;
    /// <summary>
    /// Captured in Start, so the panel's position in the scene is where it rests when closed.
    /// </summary>
    private Vector2 orgPosition;
    public GameObject saleMoney;
    public XTS_MoneyTextCtl moneyTextCtl;
    public GameObject noMoneyTip;
    public AudioClip audioNoMuchMoney;
    public Button buttonOk;
    public ParticleSystem particleSysGuide;
    public ParticleSystem particleSysUnlock;
    public AudioClip auiosUnlock;

    private bool isMoving;
    private bool isBuying = false;
    private GameObject currentClothGo;
    private int currentCost;

    // pop buy panel.
    private IEnumerator _Pop(GameObject go, int cost)
    {
        if (isMoving)
        {
            yield break;
        }
        else
        {
            isMoving = true;
        }

        float timer = 0.0f;
        // Vector2.Lerp clamps its factor to 1, so once timer reaches time the position equals
        // destPosition exactly and the loop ends.
        while ((Vector2)this.gameObject.transform.position != this.destPosition)
        {
            this.gameObject.transform.position =  Vector2.Lerp(this.orgPosition, this.destPosition, timer/this.time);
            timer += Time.deltaTime;
            yield return null;
        }
        maskSprite.SetActive(true);
        maskImage.SetActive(true);
        
        this.currentClothGo = go;
        this.currentCost = cost;
        
        this.saleMoney.GetComponent<XTS_SaleMoneyCtl>().total = 0;
        this.saleMoney.GetComponent<Text>().text = 0.ToString();
        // The display is reset to zero before the cost is added, so a previous price is not
        // carried over.
        this.saleMoney.GetComponent<XTS_SaleMoneyCtl>().Add(cost);

        // Example: money 50 and cost 80 take this branch; money 100 and cost 80 leave the panel
        // open for Sale.
        if (XTS_UserData.GetInstance().data.items.money < currentCost)
        {
            this.noMoneyTip.SetActive(true);
            AudioPlayer.GetInstance().PlayAudio(this,this.audioNoMuchMoney,-1.0f);
            yield return new WaitForSeconds(2.0f);
            isMoving = false;
            this.Close();
            // The close slide now holds isMoving, so the flag is not cleared below.
            yield break;
        }
        else
        {
            this.noMoneyTip.SetActive(false);

            // The cast to Vector2 places the effect at z zero.
            particleSysGuide.transform.position = (Vector2)buttonOk.transform.position;
            particleSysGuide.Play();
        }

        isMoving = false;
    }

    public void Pop(GameObject go, int cost)
    {
        this.StartCoroutine(this._Pop(go, cost));
    }
    
    // close 
    private IEnumerator _Close()
    {
        if (isMoving)
        {
            yield break;
        }
        else
        {
            isMoving = true;
        }

        particleSysGuide.Stop();
        
        float timer = 0.0f;
        while ((Vector2)this.gameObject.transform.position != this.orgPosition)
        {
            this.gameObject.transform.position = Vector2.Lerp(this.destPosition, this.orgPosition, timer / this.time);
            timer += Time.deltaTime;
            yield return null;
        }

        maskSprite.SetActive(false);
        maskImage.SetActive(false);

        this.saleMoney.GetComponent<XTS_SaleMoneyCtl>().total = 0;
        this.saleMoney.GetComponent<Text>().text = 0.ToString();

        isMoving = false;
    }

    public void Close()
    {
        this.StartCoroutine(this._Close());
    }

    // sale
    public IEnumerator _Sale()
    {
        // A purchase is refused while the panel is still sliding, so currentCost and
        // currentClothGo are the values Pop finished setting.
        if (isBuying || isMoving)
        {
            yield break;
        }
        else
        {
            isBuying = true;
        }

        // Money is deducted only when it is at least currentCost; with too little, the panel just
        // closes. Example: 100 minus 80 leaves 20.
        if (XTS_UserData.GetInstance().data.items.money < currentCost)
        {
            this.Close();
            isBuying = false;
            yield break;
        }

        XTS_UserData.GetInstance().data.items.money -= currentCost;
        XTS_UserData.GetInstance().SaveData();
        
        // Unlock also sets the item's bit in the saved data and saves again.
        this.currentClothGo.GetComponent<XTS_ItemCtl>().Unlock();
        
        this.StartCoroutine( this.moneyTextCtl._Dec(this.currentCost));

        particleSysUnlock.transform.position = currentClothGo.transform.position;
        particleSysUnlock.Play();

        AudioPlayer.GetInstance().PlayAudio(this , this.auiosUnlock, -1.0f);

        // Running _Close inline keeps isBuying set until the panel has slid out, so OK presses
        // during the slide are ignored.
        yield return this._Close();

        isBuying = false;
    }

    public void Sale()
    {
        this.StartCoroutine(this._Sale());
    }

    void Start()
    {
        this.orgPosition = this.gameObject.transform.position;
    }
}
