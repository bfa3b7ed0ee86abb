/*
 * Builds the shop and the dress-up room. Counter makes a Text and adds a counter component to its
 * object, handing both to bind so that each counter type stores the text in its own field. The
 * shop ties a merchant button to an XTS_SaleCtl panel with costPerScroll 5 and with money and
 * scroll counters. The room makes a hidden role per sex with slots taken from Slots, a buying
 * panel, a clothes panel of items per sex, an XTS_ClothInit over all the items, and a role
 * chooser.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The shop, which buys scrolls for coins, and the dress-up room, where coins buy outfits.</summary>
public static partial class Scenes
{
    /// <summary>A Text with the counter that shows a number on it.</summary>
    static T Counter<T>(string name, float x, float y, System.Action<T, Text> bind, GameObject parent = null) where T : Component
    {
        // bind runs inside Add's setter, before the counter is returned; for example, (c, t) =>
        // c.textMoney = t stores the new Text on the counter.
        var text = Text(name, x, y, parent);
        return text.gameObject.Add<T>(counter => bind(counter, text));
    }

    static void Shop()
    {
        Camera();
        Jump("Back", -5.5f, 3, "XTS_Select", true);
        // Button gets no action here because merchant.Click needs the component this same line
        // makes; the click is wired just below.
        var merchant = Button("Merchant", 2, 0, null).gameObject.Add<XTS_MerChantCtl>(m =>
        {
            m.gameObject.Add<AudioSource>();
            m.gameObject.Armature();
            m.audioAsk = Clip("merchant_hello", 2);
            m.audioNoScroll = Clip("no_scroll", 2);
            m.audioDealDone = Clip("thanks", 2);
            m.audioClick = Clip("click", 0.3f);
        });
        merchant.GetComponent<Button>().onClick.AddListener(merchant.Click);
        var panel = Make("SalePanel", 0, -8);
        merchant.saleCtl = panel.Add<XTS_SaleCtl>(s =>
        {
            s.destPosition = V(0, 0);
            s.mask = Make("SaleMask", active: false);
            // SaleMoney is a child of the panel and moves with it, while Money and Scrolls sit at
            // the root, at the top right.
            s.saleMoney = Counter<XTS_SaleMoneyCtl>("SaleMoney", 0, 0.5f, (c, t) => c.textMoney = t, panel).gameObject;
            s.money = Counter<XTS_MoneyTextCtl>("Money", 5.5f, 3, (c, t) => c.textMoney = t).gameObject;
            s.scroll = Counter<XTS_ScrollTextCtl>("Scrolls", 4, 3, (c, t) => c.textScroll = t).gameObject;
            s.costPerScroll = 5;
            s.merChantCtl = merchant;
            s.buttonSale = Button("Sale", 0, -1, s.Sale, panel).gameObject;
            Button("SaleClose", 2, 1.5f, s.Close, panel);
            s.particleSys = Particle("SaleParticle");
            s.particleFly = Particle("CoinParticle");
            s.particleStartPos = V(0, 0.5f);
            // The coin particle ends at (5.5, 3), where the Money counter is.
            s.particleEndPos = V(5.5f, 3);
            s.audioSale = Clip("sale", 1);
        });
    }

    /// <summary>
    /// Row (int)sex holds that role's slots, just as panels[(int)sex] is its clothes panel below,
    /// so Boy must be 0 and Girl must be 1.
    /// </summary>
    static readonly string[][] Slots =
    {
        new[] { "cap0", "clothes0", "jade0", "pant0", "shoes0" },
        new[] { "headwear0", "g_clothes0", "ornament0", "skirt0", "g_shoes0" },
    };

    /// <summary>A role, shown once chosen: its armature's slots, with a child under Slots for each.</summary>
    static GameObject Role(XTS_ItemCtl.Sex sex)
    {
        var role = Make(sex.ToString(), -3, -0.5f, active: false).Collider(2, 4);
        var slots = Slots[(int)sex];
        role.Armature(slots);
        var parent = Make("Slots", 0, 0, role);
        for (int i = 0; i < slots.Length; i++)
            Make(slots[i], 0, 1.8f - 0.9f * i, parent);
        role.Add<XTS_DressCtl>(d =>
        {
            d.DragonBoneName = sex.ToString();
            d.armatureName = sex.ToString();
            d.particleChange = Particle("ChangeParticle");
            d.audioChange = Clip("dress", 0.5f);
        });
        role.Add<XTS_RoleAnimationCtl>();
        return role;
    }

    static void Room()
    {
        Camera();
        Jump("Back", -5.5f, 3, "XTS_Select", true);
        var coins = Counter<XTS_MoneyTextCtl>("Coins", 5.5f, 3, (c, t) => c.textMoney = t);
        var boy = Role(XTS_ItemCtl.Sex.Boy);
        var girl = Role(XTS_ItemCtl.Sex.Girl);

        // The buy panel starts at y 8 with destPosition (0, 0), as the shop's sale panel starts at
        // y -8.
        var buy = Make("Buy", 0, 8);
        buy.Add<XTS_BuyClothesCtl>(b =>
        {
            b.maskSprite = Make("BuyMaskSprite", active: false);
            b.maskImage = Make("BuyMaskImage", active: false);
            b.destPosition = V(0, 0);
            b.time = 1;
            b.saleMoney = Counter<XTS_SaleMoneyCtl>("BuyPrice", 0, 0.5f, (c, t) => c.textMoney = t, buy).gameObject;
            // This is the same Coins counter that the room shows at the top right.
            b.moneyTextCtl = coins;
            b.noMoneyTip = Make("NoMoneyTip", 0, -0.3f, buy, active: false);
            b.audioNoMuchMoney = Clip("no_money", 1);
            // buttonOk holds the Button itself, whereas the shop's buttonSale holds its
            // GameObject.
            b.buttonOk = Button("BuyOk", 1, -1, b.Sale, buy);
            Button("BuyClose", 2, 1.5f, b.Close, buy);
            b.particleSysGuide = Particle("BuyParticle");
            b.particleSysUnlock = Particle("UnlockParticle");
            b.auiosUnlock = Clip("unlock", 1);
        });

        var panels = new GameObject[2];
        var items = new System.Collections.Generic.List<GameObject>();
        foreach (var sex in new[] { XTS_ItemCtl.Sex.Boy, XTS_ItemCtl.Sex.Girl })
        {
            var panel = panels[(int)sex] = Make(sex + "Clothes", 3, 0);
            panel.Add<Animator>();
            // Two sexes, five locations and three items each make 30 items. Within a panel they
            // sit at x -1, 0.2 and 1.4, and at y from 2 down to -2.
            for (int location = 0; location < 5; location++)
                for (int index = 0; index < 3; index++)
                {
                    var name = $"{sex}_{(XTS_ItemCtl.Location)location}_{index}";
                    var item = Button(name, -1 + 1.2f * index, 2 - location, null, panel).gameObject.Add<XTS_ItemCtl>();
                    item.sex = sex;
                    item.location = (XTS_ItemCtl.Location)location;
                    item.index = index;
                    // The first two items of each location are free and the third costs 5, so 10
                    // of the 30 items cost coins.
                    item.cost = index < 2 ? 0 : 5;
                    // Each item has its own 64x64 texture named after the item, so an armature
                    // slot holding it lists the item's name in its description.
                    item.texture = new Texture2D(64, 64) { name = name };
                    item.role = sex == XTS_ItemCtl.Sex.Boy ? boy : girl;
                    item.iconLock = Make("Lock", 0.4f, 0.4f, item.gameObject);
                    item.GetComponent<Button>().onClick.AddListener(item.OnClick);
                    items.Add(item.gameObject);
                }
        }
        // All 30 items, the boy's first, in the order they were made.
        var clothInit = Make("ClothInit").Add<XTS_ClothInit>(c => c.items = items.ToArray());
        Make("ClothPanel").Add<XTS_ClothPanelCtl>(c =>
        {
            c.gameObject.Add<AudioSource>();
            c.panelClothesBoy = panels[0];
            c.panelClothesGirl = panels[1];
            c.Boy = boy;
            c.Girl = girl;
            c.audioPraises = new[] { Clip("praise_great", 1), Clip("praise_nice", 1) };
            c.audioTip = Clip("choose_tip", 1);
        });

        var chooser = Make("ChoosePanel", 0, 0);
        var choose = Make("RoleChoose").Add<XTS_RoleChooseCtl>(r =>
        {
            // The Animator goes on ChoosePanel, not on the RoleChoose object.
            r.animator = chooser.Add<Animator>();
            r.clothInit = clothInit;
            r.Boy = boy;
            r.Girl = girl;
            r.audioClip = Clip("choose_role", 1);
        });
        Button("ChooseBoy", -2, 0, choose.ButtonBoyClick, chooser);
        Button("ChooseGirl", 2, 0, choose.ButtonGirlClick, chooser);
        // ChangeRole sits at the root, outside the chooser, while ChooseBoy and ChooseGirl are the
        // chooser's children.
        Button("ChangeRole", -5.5f, -3, choose.Pop);
    }
}
