/*
 * Fills Engine.scenes with builders and holds the builders for the load screen and the hub. Both
 * builders here start with the camera and then make their objects with the Build helpers, tying
 * components together through their fields, often inside Add's setter. Load sets up LoadHome with
 * a hidden dog and title, an empty loading bar and XTS_Select as its home. Select fills the hub
 * with music, the quit tip, the dog, three jump buttons, the guide that refers to them, tappable
 * props and two tweens, and then builds the more-apps and contact panels.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The scene builders: each makes what the scene file of that name would hold.</summary>
public static partial class Scenes
{
    public static void Register()
    {
        Engine.scenes["Load"] = Load;
        Engine.scenes["XTS_Select"] = Select;
        Engine.scenes["XTS_Shop"] = Shop;
        Engine.scenes["XTS_Room"] = Room;
        // The school and poem scenes are registered separately, together with the test resources.
        RegisterSchool();
    }

    static void Load()
    {
        Camera();
        var home = Make("LoadHome").Add<LoadHome>(l =>
        {
            // The dog and the title start inactive, with armatures that have no slots.
            l.dbDog = Make("LoadDog", 0, -1, active: false).Armature();
            l.dbTittle = Make("Title", 0, 2, active: false).Armature();
            l.bar = Make("LoadingBar", 0, -3).Add<Image>(i => i.fillAmount = 0);
            l.home = "XTS_Select";
            l.barGrowSpeed = 0.25f;
        });
        Button("ReadMe", 5, -3, home.onClickReadMe);
    }

    /// <summary>The dog of the hub and the poems.</summary>
    static XTS_Dog HubDog(float x, float y) => Make("Dog", x, y).Collider(2, 2).Add<XTS_Dog>(d =>
    {
        d.dragonbone = d.gameObject.Armature();
        d.idleAnims = new[] { "idle", "look" };
        d.interactAnims = new[] { "happy", "jump" };
        d.talkAnims = new[] { "talk" };
    });

    /// <summary>The hub.</summary>
    static void Select()
    {
        Camera();
        Make("BGM").Add<XTS_BackGroundMusic>(m =>
        {
            m.audioSource = m.gameObject.Add<AudioSource>();
            m.audioBGM = Clip("bgm", 30);
        });
        // The quit tip starts fully transparent.
        Make("GameQuit").Add<GameQuit>(q => q.imageTip = Make("QuitTip").Add<Image>(i => i.color = new Color(1, 1, 1, 0)));
        var dog = HubDog(-4, -1.5f);
        // Jump returns the ButtonJump, but the guide wants the Button on the same object.
        var shop = Jump("Shop", 3.5f, 2, "XTS_Shop").GetComponent<Button>();
        var school = Jump("School", 3.5f, 0, "XTS_School").GetComponent<Button>();
        var room = Jump("Room", 3.5f, -2, "XTS_Room").GetComponent<Button>();
        Make("Guide").Add<XTS_Guide>(g =>
        {
            g.dog = dog;
            g.audioShop = Clip("guide_shop", 2);
            g.audioSchool = Clip("guide_school", 2);
            g.audioRoom = Clip("guide_room", 2);
            g.buttonShop = shop;
            g.buttonSchool = school;
            g.buttonRoom = room;
            g.particleGuide = Particle("GuideParticle");
        });
        // The armature and the audio source are only added to the bear's object, not put in any
        // field.
        Make("Bear", 0, -2).Collider(1.5f, 1.5f).Add<XTS_BearCtl>(b =>
        {
            b.gameObject.Armature();
            b.gameObject.Add<AudioSource>();
            b.openInteract = true;
        });
        Make("Flower", -1.5f, 1.5f).Collider(1, 1).Add<XTS_ClickThingCtl>(c =>
        {
            c.gameObject.Armature();
            c.gameObject.Add<AudioSource>();
            c.actNames = new[] { "sway" };
            c.clickAnims = new[] { "shake" };
            c.audioClick = Clip("flower_click", 0.5f);
        });
        Make("Bird", 1, 2.5f).Collider(1, 1).Add<XTS_Interact_DB>(b =>
        {
            b.dragonbone = b.gameObject.Armature();
            b.normalAnims = new[] { "sing" };
            b.clickAnims = new[] { "fly" };
            b.audioClick = Clip("bird_click", 0.5f);
        });
        Make("Lantern", -5.5f, 3).Add<XTS_LanternCtl>();
        Make("Touch").Add<XTS_Touch>(t =>
        {
            t.gameObject.Add<AudioSource>();
            t.clickAudio = Clip("tap", 0.2f);
            t.clickParticle = Particle("TapParticle");
        });
        // Sky is made first and becomes the parent, so the cloud's local (0, 0) is world (-2, 3)
        // at the start; its target (2, 0) is given with Mode.Local.
        Make("Cloud", 0, 0, Make("Sky", -2, 3)).Add<IMoveTo>(m =>
        {
            m.mode = IMoveTo.Mode.Local;
            m.targetPosition = V(2, 0);
            m.time = 2;
            m.playOnStart = true;
            m.onMoveFinished.AddListener(() => Debug.Log("Cloud arrived"));
        });
        Make("Leaf", -3, 1).Add<IParabolicTo>(p =>
        {
            p.targetPosition = V(-1, 1);
            p.time = 1;
            p.playOnStart = true;
            p.onMoveFinished.AddListener(() => Debug.Log("Leaf landed"));
        });
        MoreApps();
        Contact();
    }
}
