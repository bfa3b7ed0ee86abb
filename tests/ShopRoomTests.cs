/*
 * Checks the shop and the room. In the shop the merchant sends a player with no scrolls back to
 * the hub, or slides up a sale panel that turns all the scrolls into coins once, saves them and
 * returns to the hub. In the room a new player picks a role, which is saved; taps open and close
 * the role's outfit panel, unlocked items dress it and are kept for the next visit, and locked
 * ones open a buy panel that checks the coins both when shown and when confirmed.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopRoomTests : GameTest
{
    /// <summary>
    /// Drops the loaded data and reads the saved file, so the result shows what was written rather
    /// than what is in memory.
    /// </summary>
    static XTS_UserData.Data Saved()
    {
        ForgetSavedData();
        return XTS_UserData.GetInstance().data;
    }

    /// <summary>
    /// The values are set on the loaded data before the scene loads, so the scene starts from them;
    /// with sex 0 the room asks for a role, 1 gives the boy and 2 the girl.
    /// </summary>
    void Enter(string scene, int sex = 0, int money = 0, int scrolls = 0)
    {
        var data = XTS_UserData.GetInstance();
        data.data.Sex = sex;
        data.data.items.money = money;
        data.data.items.scroll = scrolls;
        Engine.LoadScene(scene);
        Run("wait 0.1");
    }

    static Texture2D SlotTexture(string role, string slot) =>
        Get<UnityArmatureComponent>(role).armature.GetSlot(slot).texture;

    [Fact]
    public void MerchantWithNoScrollsSendsThePlayerBack()
    {
        Enter("XTS_Shop");
        Assert.Contains("sound merchant_hello", output.ToString());
        Assert.Contains("sound no_scroll", Run("wait 2.5", "click Merchant", "wait 1.5"));
        // (0, -8) is where the sale panel rests off screen; at (0, 0) it is shown.
        Assert.Equal(new Vector2(0, -8), (Vector2)Engine.Find("SalePanel").transform.position);
        Assert.Contains("scene XTS_Select", Run("wait 1.6"));
    }

    [Fact]
    public void SaleTurnsTheScrollsIntoCoinsOnceAndReturnsToTheHub()
    {
        Enter("XTS_Shop", scrolls: 3);
        Run("wait 2.5", "click Merchant", "wait 2.7");
        Assert.Equal(new Vector2(0, 0), (Vector2)Engine.Find("SalePanel").transform.position);
        // 3 scrolls give 15 coins, 5 each.
        Assert.Equal("15", Get<Text>("SaleMoney").text);
        // The second click sells nothing, so the saved counts stay at 0 scrolls and 15 coins.
        Run("click Sale", "click Sale");
        Assert.Equal((0, 15), (Saved().items.scroll, Saved().items.money));
        var shown = Run("wait 1.8");
        Assert.Equal(("0", "15", "0"), (Get<Text>("Scrolls").text, Get<Text>("Money").text, Get<Text>("SaleMoney").text));
        Assert.Contains("sound thanks", shown);
        Run("wait 1");
        Assert.Equal(new Vector2(0, -8), (Vector2)Engine.Find("SalePanel").transform.position);
        // About 1 s after the panel is back, the shop returns to XTS_Select.
        Assert.Contains("scene XTS_Select", Run("wait 2"));
    }

    [Fact]
    public void SaleCloseSlidesThePanelBack()
    {
        Enter("XTS_Shop", scrolls: 1);
        Run("wait 2.5", "click Merchant", "wait 2", "click SaleClose", "wait 1.1");
        Assert.Equal(new Vector2(0, -8), (Vector2)Engine.Find("SalePanel").transform.position);
        // Closing sells nothing, so the scroll is kept.
        Assert.Equal(1, XTS_UserData.GetInstance().data.items.scroll);
    }

    [Fact]
    public void ChosenRoleIsSavedShownDressedAndNotAskedForAgain()
    {
        Enter("XTS_Room");
        Assert.Contains("animator ChoosePanel trigger Trigger_Pop", output.ToString());
        Assert.Null(Engine.Find("Boy"));
        Assert.Null(Engine.Find("Girl"));
        Run("click ChooseGirl", "wait 0.1");
        Assert.Equal(2, Saved().Sex);
        Assert.Null(Engine.Find("Boy"));
        Assert.Equal("Girl_cloth_0", SlotTexture("Girl", "g_clothes0").name);
        Engine.LoadScene("XTS_Room");
        // The saved role skips the choose panel, and the girl is shown at once.
        Assert.DoesNotContain("Trigger_Pop", Run("wait 0.1"));
        Assert.NotNull(Engine.Find("Girl"));
    }

    [Fact]
    public void TappingTheRoleTogglesItsOutfitPanelAndAnEmptyTapClosesIt()
    {
        Enter("XTS_Room", sex: 1);
        var shown = Run("tap Boy");
        Assert.Matches("BoyClothes trigger Trigger_Pop\n(.*\n)*armature Boy plays stand loop\nsound choose_tip", shown);
        shown = Run("tap Boy");
        Assert.Matches("BoyClothes trigger Trigger_Back\n(.*\n)*armature Boy plays happy loop\nsound praise_", shown);
        Run("tap Boy");
        // A tap at (0, -3), away from the role, closes the open panel.
        Assert.Contains("BoyClothes trigger Trigger_Back", Run("tap 0 -3"));
    }

    [Fact]
    public void UnlockedItemDressesTheRoleAndIsRestoredOnTheNextVisit()
    {
        Enter("XTS_Room", sex: 1);
        var shown = Run("click Boy_cloth_1");
        Assert.Equal("Boy_cloth_1", SlotTexture("Boy", "clothes0").name);
        // The change particle is placed on the slot's object, clothes0.
        Assert.Equal(Engine.Find("clothes0").transform.position, Engine.Find("ChangeParticle").transform.position);
        Assert.Contains("armature Boy plays change x2", shown);
        Assert.Contains("sound dress", shown);
        Assert.Contains("armature Boy plays stand loop", Run("wait 2.1"));
        // The chosen outfit index is read back from the file, and the next visit dresses the boy
        // in it again.
        Assert.Equal(1, Saved().clothDataBoy.cloth);
        Engine.LoadScene("XTS_Room");
        Run("wait 0.1");
        Assert.Equal("Boy_cloth_1", SlotTexture("Boy", "clothes0").name);
    }

    [Fact]
    public void LockedItemWithTooFewCoinsShowsTheTipAndCloses()
    {
        Enter("XTS_Room", sex: 1, money: 3);
        var shown = Run("click Boy_head_2", "wait 2");
        // With 3 coins against a price of 5, the buy panel still slides to (0, 0), now with the
        // no-money tip, and later slides back to (0, 8).
        Assert.Equal(new Vector2(0, 0), (Vector2)Engine.Find("Buy").transform.position);
        Assert.Equal("5", Get<Text>("BuyPrice").text);
        Assert.NotNull(Engine.Find("NoMoneyTip"));
        Assert.Contains("sound no_money", shown);
        // A click while the panel slides back is dropped.
        Run("wait 1.5", "click Boy_head_2", "wait 1.1");
        Assert.Equal(new Vector2(0, 8), (Vector2)Engine.Find("Buy").transform.position);
        Assert.True(Engine.Find("Boy_head_2").transform.Find("Lock").gameObject.activeSelf);
    }

    [Fact]
    public void BuyingUnlocksOnlyThatItemAndSpendsTheCoins()
    {
        Enter("XTS_Room", sex: 1, money: 25);
        Run("click Boy_head_2", "wait 1.1");
        var shown = Run("click BuyOk", "wait 1.1");
        var saved = Saved();
        // 25 - 5 leaves 20 coins; the boy's lockHead of 7 is 3 with 4 added for item 2, while his
        // lockCloth and the girl's lockHead stay 3.
        Assert.Equal((20, 7, 3, 3), (saved.items.money, saved.clothDataBoy.lockHead, saved.clothDataBoy.lockCloth, saved.clothDataGirl.lockHead));
        Assert.False(Engine.Find("Boy_head_2").transform.Find("Lock").gameObject.activeSelf);
        Assert.True(Engine.Find("Girl_head_2").transform.Find("Lock").gameObject.activeSelf);
        Assert.Contains("sound unlock", shown);
        Assert.Equal(Engine.Find("Boy_head_2").transform.position, Engine.Find("UnlockParticle").transform.position);
        Assert.Equal(new Vector2(0, 8), (Vector2)Engine.Find("Buy").transform.position);
        Assert.Equal("20", Get<Text>("Coins").text);
        // Once unlocked, a click dresses the boy in the item on slot cap0.
        Run("click Boy_head_2");
        Assert.Equal("Boy_head_2", SlotTexture("Boy", "cap0").name);
        // BuyOk while the next item's panel is still sliding in buys nothing.
        Run("click Boy_cloth_2", "wait 0.5", "click BuyOk", "wait 0.7");
        Assert.Equal((20, 3), (XTS_UserData.GetInstance().data.items.money, XTS_UserData.GetInstance().data.clothDataBoy.lockCloth));
    }

    [Fact]
    public void PurchaseIsCheckedAgainAtSaleAndBuyCloseCloses()
    {
        Enter("XTS_Room", sex: 1, money: 25);
        Run("click Boy_cloth_2", "wait 1.1", "click BuyClose", "wait 1.1");
        Assert.Equal(new Vector2(0, 8), (Vector2)Engine.Find("Buy").transform.position);
        Run("click Boy_cloth_2", "wait 1.1");
        // The coins drop to 4 after the panel has opened; BuyOk checks again, so nothing is bought
        // and the panel slides back.
        XTS_UserData.GetInstance().data.items.money = 4;
        Run("click BuyOk", "wait 1.1");
        Assert.Equal(new Vector2(0, 8), (Vector2)Engine.Find("Buy").transform.position);
        Assert.Equal((4, 3), (XTS_UserData.GetInstance().data.items.money, XTS_UserData.GetInstance().data.clothDataBoy.lockCloth));
    }
}
