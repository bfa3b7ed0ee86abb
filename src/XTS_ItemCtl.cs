/*
 * Controls one clothing item button for the boy or girl role. A shared static table maps each sex
 * and body location to the DragonBones slot name that the item dresses. Ownership is stored as one
 * bit per item (bit number index) in a per-location field of the saved user data: CheckLock reads
 * that bit to show or hide the lock icon, and Unlock sets it and saves. Clicking a locked item
 * opens the buy panel found in Start, while clicking an owned one dresses the role, saves the
 * choice and plays the change animation. ClothInit reapplies the saved choice at scene start.
 */
using UnityEngine;
using UnityEngine.UI;
using DragonBones;
using System.Collections.Generic;

public class XTS_ItemCtl : MonoBehaviour 
{

    public enum Sex
    {
        Boy,
        Girl
    }

    /// <summary>
    /// Each member here needs a key filled in Initiate, because OnClick and ClothInit look up
    /// Clothes[sex][location], and a missing key throws KeyNotFoundException.
    /// </summary>
    public enum Location
    {
        head,
        cloth,
        ornament,
        pant,
        shoes,
    }

    public Sex sex;
    public Location location;
    public Texture2D texture;
    /// <summary>
    /// Price handed to the buy panel while the item is still locked.
    /// </summary>
    public int cost;
    /// <summary>
    /// Bit position of this item within its location's lock field, and also the value saved as the
    /// chosen item for that location. It must be 0 to 31: C# uses only the low five bits of an int
    /// shift count, so 32 would share bit 0.
    /// </summary>
    public int index;

    /// <summary>
    /// Character object that carries XTS_DressCtl and the armature this item dresses.
    /// </summary>
    public GameObject role;
    public GameObject iconLock;

    /// <summary>
    /// Found by name in Start. GameObject.Find only returns active objects, so the panel must be
    /// active at that moment for locked clicks to reach it.
    /// </summary>
    private GameObject panelBuy;

    private static Dictionary<Location, string> Boy = null;
    private static Dictionary<Location, string> Girl = null;

    /// <summary>
    /// Shared by all items, keyed first by sex and then by location, and filled once by Initiate.
    /// </summary>
    private static Dictionary<Sex ,Dictionary<Location, string>> Clothes;

    /// <summary>
    /// Starts true, so until CheckLock runs, a click opens the buy panel.
    /// </summary>
    private bool isLock = true;
    /// <summary>
    /// Static, so the tables are built once per run however many items call Initiate.
    /// </summary>
    private static bool isInit = false;

    public static void Initiate()
    {
        // Repeat calls return here, which keeps Add from throwing on duplicate keys.
        if(isInit)
            return;

        Clothes = new Dictionary<Sex, Dictionary<Location, string>>();
        Boy = new Dictionary<Location, string>();
        Girl = new Dictionary<Location, string>();

        Clothes.Add( Sex.Boy , Boy);
        Clothes.Add( Sex.Girl , Girl );

        // These are slot names in the role's armature. Example: a boy head item dresses slot cap0.
        Boy.Add(Location.head ,  "cap0");
        Boy.Add(Location.cloth ,  "clothes0");
        Boy.Add(Location.ornament ,  "jade0");
        Boy.Add(Location.pant ,  "pant0");
        Boy.Add(Location.shoes ,  "shoes0");

        Girl.Add(Location.head  ,  "headwear0");
        Girl.Add(Location.cloth  ,  "g_clothes0");
        Girl.Add(Location.ornament  ,  "ornament0");
        Girl.Add(Location.pant  ,  "skirt0");
        Girl.Add(Location.shoes  ,  "g_shoes0");

        isInit = true;
    }

    // lock & unlock.
    public void CheckLock()
    {
        // The test reads bit number index. With index 3, flag << 3 is 8: a lockHead of 10 (binary
        // 1010) gives 10 & 8 = 8, so the item is owned and the icon hidden, while a lockHead of 5
        // gives 0, so the item stays locked.
        int flag = 0x01;
        if (sex == Sex.Boy)
        {
            switch(location)
            {
                case Location.head:
                    if ((XTS_UserData.GetInstance().data.clothDataBoy.lockHead & (flag << index)) == (flag << index))
                    {
                        iconLock.SetActive(false);
                        isLock = false;
                    }
                    else
                    {
                        iconLock.SetActive(true);
                        isLock = true;
                    }
                    break;
                
                case Location.cloth:
                    if ((XTS_UserData.GetInstance().data.clothDataBoy.lockCloth & (flag << index)) == (flag << index))
                    {
                        iconLock.SetActive(false);
                        isLock = false;
                    }
                    else
                    {
                        iconLock.SetActive(true);
                        isLock = true;
                    }
                    break;

                case Location.ornament:
                    if ((XTS_UserData.GetInstance().data.clothDataBoy.lockOrnament & (flag << index)) == (flag << index))
                    {
                        iconLock.SetActive(false);
                        isLock = false;
                    }
                    else
                    {
                        iconLock.SetActive(true);
                        isLock = true;
                    }
                    break;

                case Location.pant:
                    if ((XTS_UserData.GetInstance().data.clothDataBoy.lockPant & (flag << index)) == (flag << index))
                    {
                        iconLock.SetActive(false);
                        isLock = false;
                    }
                    else
                    {
                        iconLock.SetActive(true);
                        isLock = true;
                    }
                    break;

                case Location.shoes:
                    if ((XTS_UserData.GetInstance().data.clothDataBoy.lockShoes & (flag << index)) == (flag << index))
                    {
                        iconLock.SetActive(false);
                        isLock = false;
                    }
                    else
                    {
                        iconLock.SetActive(true);
                        isLock = true;
                    }
                    break;
            }
        }
        else
        {
            // Any sex other than Boy reads the girl's fields.
            switch(location)
            {
                case Location.head:
                    if ((XTS_UserData.GetInstance().data.clothDataGirl.lockHead & (flag << index)) == (flag << index))
                    {
                        iconLock.SetActive(false);
                        isLock = false;
                    }
                    else
                    {
                        iconLock.SetActive(true);
                        isLock = true;
                    }
                    break;
                
                case Location.cloth:
                    if ((XTS_UserData.GetInstance().data.clothDataGirl.lockCloth & (flag << index)) == (flag << index))
                    {
                        iconLock.SetActive(false);
                        isLock = false;
                    }
                    else
                    {
                        iconLock.SetActive(true);
                        isLock = true;
                    }
                    break;

                case Location.ornament:
                    if ((XTS_UserData.GetInstance().data.clothDataGirl.lockOrnament & (flag << index)) == (flag << index))
                    {
                        iconLock.SetActive(false);
                        isLock = false;
                    }
                    else
                    {
                        iconLock.SetActive(true);
                        isLock = true;
                    }
                    break;

                case Location.pant:
                    if ((XTS_UserData.GetInstance().data.clothDataGirl.lockPant & (flag << index)) == (flag << index))
                    {
                        iconLock.SetActive(false);
                        isLock = false;
                    }
                    else
                    {
                        iconLock.SetActive(true);
                        isLock = true;
                    }
                    break;

                case Location.shoes:
                    if ((XTS_UserData.GetInstance().data.clothDataGirl.lockShoes & (flag << index)) == (flag << index))
                    {
                        iconLock.SetActive(false);
                        isLock = false;
                    }
                    else
                    {
                        iconLock.SetActive(true);
                        isLock = true;
                    }
                    break;
            }
        }
    }

    public void Unlock()
    {
         // OR sets only this item's bit and keeps the others. Example: lockCloth 1 with index 2
         // becomes 1 | 4 = 5. Setting a bit that is already set changes nothing.
         int flag = 0x01;
        if (sex == Sex.Boy)
        {
            switch(location)
            {
                case Location.head:
                    XTS_UserData.GetInstance().data.clothDataBoy.lockHead |= (flag << index);
                    iconLock.SetActive(false);
                    isLock = false;
                    break;
                
                case Location.cloth:
                    XTS_UserData.GetInstance().data.clothDataBoy.lockCloth |= (flag << index);
                    iconLock.SetActive(false);
                    isLock = false;
                    break;

                case Location.ornament:
                    XTS_UserData.GetInstance().data.clothDataBoy.lockOrnament |= (flag << index);
                    iconLock.SetActive(false);
                    isLock = false;
                    break;

                case Location.pant:
                    XTS_UserData.GetInstance().data.clothDataBoy.lockPant  |= (flag << index);
                    iconLock.SetActive(false);
                    isLock = false;
                    break;

                case Location.shoes:
                    XTS_UserData.GetInstance().data.clothDataBoy.lockShoes |= (flag << index);
                    iconLock.SetActive(false);
                    isLock = false;
                    break;
            }
        }
        else
        {
            switch(location)
            {
                case Location.head:
                    XTS_UserData.GetInstance().data.clothDataGirl.lockHead |= (flag << index);
                    iconLock.SetActive(false);
                    isLock = false;
                    break;
                
                case Location.cloth:
                     XTS_UserData.GetInstance().data.clothDataGirl.lockCloth |= (flag << index);
                    iconLock.SetActive(false);
                    isLock = false;
                    break;

                case Location.ornament:
                     XTS_UserData.GetInstance().data.clothDataGirl.lockOrnament |= (flag << index);
                    iconLock.SetActive(false);
                    isLock = false;
                    break;

                case Location.pant:
                     XTS_UserData.GetInstance().data.clothDataGirl.lockPant |= (flag << index);
                    iconLock.SetActive(false);
                    isLock = false;
                    break;

                case Location.shoes:
                     XTS_UserData.GetInstance().data.clothDataGirl.lockShoes |= (flag << index);
                    iconLock.SetActive(false);
                    isLock = false;
                    break;
            }
        }
        // Saved after the bit is set, so ownership persists. In the buy flow, the money is saved
        // first, then this.
        XTS_UserData.GetInstance().SaveData();
    }


    public void OnClick()
    {
        // Locked items hand this object and its cost to the buy panel, whose Sale calls Unlock
        // back on success; unlocked items dress the role immediately.
        if (this.isLock)
        {
            this.panelBuy.GetComponent<XTS_BuyClothesCtl>().Pop(this.gameObject, this.cost);
        }
        else
        {
            // The slot name serves as both the slot and the display name to replace.
            this.role.GetComponent<XTS_DressCtl>().DressChange(Clothes[sex][location] , texture);
            this.role.GetComponent<XTS_DressCtl>().PlayChange(Clothes[sex][location]);

            this.ClothSave();

            // Skipping when change was the last animation played keeps quick successive clicks
            // from restarting it.
            if (this.role.GetComponent<UnityArmatureComponent>().animation.lastAnimationName != "change")
            {
                // Play count 2 runs the change animation twice.
                this.role.GetComponent<UnityArmatureComponent>().animation.Play("change" , 2);
            }
        }
    }

    public void ClothSave()
    {
        // Only the chosen index per location is stored here; ownership lives separately in the
        // lock bits.
        if (this.sex == Sex.Boy)
        {
            switch (this.location)
            {

                case Location.head:
                     XTS_UserData.GetInstance().data.clothDataBoy.head = index;
                break;

                case Location.cloth:
                     XTS_UserData.GetInstance().data.clothDataBoy.cloth = index;
                break;

                case Location.ornament:
                     XTS_UserData.GetInstance().data.clothDataBoy.ornament = index;
                break;

                case Location.pant:
                     XTS_UserData.GetInstance().data.clothDataBoy.pant = index;
                break;

                case Location.shoes:
                     XTS_UserData.GetInstance().data.clothDataBoy.shoes = index;
                break;
            }
        }
        else if(this.sex == Sex.Girl)
        {
            switch (this.location)
            {
                case Location.head:
                     XTS_UserData.GetInstance().data.clothDataGirl.head = index;
                break;

                case Location.cloth:
                     XTS_UserData.GetInstance().data.clothDataGirl.cloth = index;
                break;

                case Location.ornament:
                     XTS_UserData.GetInstance().data.clothDataGirl.ornament = index;
                break;

                case Location.pant:
                     XTS_UserData.GetInstance().data.clothDataGirl.pant = index;
                break;

                case Location.shoes:
                     XTS_UserData.GetInstance().data.clothDataGirl.shoes = index;
                break;
            }
        }
        // Saved after every selection, even when the index is unchanged.
        XTS_UserData.GetInstance().SaveData();
    }
    
    public void ClothInit()
    {
        // Nothing is applied to an inactive role, so only a role shown at init time gets its saved
        // outfit.
        if (!role.activeSelf)
            return;
        
        if (this.sex == Sex.Boy)
        {
            switch (this.location)
            {

                case Location.head:
                     // Every item of a location runs this, and only the one whose index equals the
                     // saved choice swaps the texture. Example: with saved head 2 for the boy,
                     // only the head item with index 2 dresses cap0.
                     if (XTS_UserData.GetInstance().data.clothDataBoy.head == index)
                        this.role.GetComponent<XTS_DressCtl>().DressChange(Clothes[sex][location] , texture);
                break;

                case Location.cloth:
                     if (XTS_UserData.GetInstance().data.clothDataBoy.cloth == index)
                        this.role.GetComponent<XTS_DressCtl>().DressChange(Clothes[sex][location] , texture);
                break;

                case Location.ornament:
                     if (XTS_UserData.GetInstance().data.clothDataBoy.ornament == index)
                        this.role.GetComponent<XTS_DressCtl>().DressChange(Clothes[sex][location] , texture);
                break;

                case Location.pant:
                     if (XTS_UserData.GetInstance().data.clothDataBoy.pant == index)
                        this.role.GetComponent<XTS_DressCtl>().DressChange(Clothes[sex][location] , texture);
                break;

                case Location.shoes:
                     if (XTS_UserData.GetInstance().data.clothDataBoy.shoes == index)
                        this.role.GetComponent<XTS_DressCtl>().DressChange(Clothes[sex][location] , texture);
                break;
            }
        }
        else if(this.sex == Sex.Girl)
        {
            switch (this.location)
            {
                case Location.head:
                     if (XTS_UserData.GetInstance().data.clothDataGirl.head == index)
                         this.role.GetComponent<XTS_DressCtl>().DressChange(Clothes[sex][location] , texture);
                break;

                case Location.cloth:
                     if (XTS_UserData.GetInstance().data.clothDataGirl.cloth == index)
                        this.role.GetComponent<XTS_DressCtl>().DressChange(Clothes[sex][location] , texture);
                break;

                case Location.ornament:
                     if (XTS_UserData.GetInstance().data.clothDataGirl.ornament == index)
                        this.role.GetComponent<XTS_DressCtl>().DressChange(Clothes[sex][location] , texture);
                break;

                case Location.pant:
                     if (XTS_UserData.GetInstance().data.clothDataGirl.pant == index)
                        this.role.GetComponent<XTS_DressCtl>().DressChange(Clothes[sex][location] , texture);
                break;

                case Location.shoes:
                     if (XTS_UserData.GetInstance().data.clothDataGirl.shoes == index)
                        this.role.GetComponent<XTS_DressCtl>().DressChange(Clothes[sex][location] , texture);
                break;
            }
        }
    }

    void Start () 
    {
        // Ensures the tables exist even if RoleInit has not run yet.
        if(!XTS_ItemCtl.isInit)
            Initiate();
        panelBuy = GameObject.Find("Buy");

    }
	
	void Update () 
    {
	}
}
