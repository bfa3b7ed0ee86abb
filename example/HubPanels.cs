/*
 * Builds two hub panels. The more-apps panel ties an Extend to its animator and a flying dog, and
 * a listener on the animator's parameters plays the dog's entrance through EnableClip. Its app
 * list gets an item template registered with Engine.Prefab, a RectTransform content for its
 * ScrollRect, a toggle template for pages, and Next, Previous and Close buttons. The contact panel
 * is hidden at first and is tied to a ContactBtnClk whose own button stays visible.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The hub's more-apps panel with its flying dog, and the contact panel.</summary>
public static partial class Scenes
{
    static void MoreApps()
    {
        var panel = Make("AppsPanel", 0, 0);
        var animator = panel.Add<Animator>();
        var extend = panel.Add<Extend>(e =>
        {
            e.animator = animator;
            e.audioBtnClose = Clip("button", 0.2f);
        });
        // Made at the root, not under the panel, at world (5.5, 3), with a 1x1 collider for taps.
        extend.dog = Make("FlyDog", 5.5f, 3).Collider(1, 1).Add<Extend_FlyDog>(d =>
        {
            d.dragonbone = d.gameObject.Armature();
            d.extend = extend;
            d.audioTalks = new[] { Clip("flydog_hello", 1.5f), Clip("flydog_apps", 1.5f) };
        });
        // What the panel's "Enable" clip calls by its animation events: the dog flies in, then stands
        // and can be tapped.
        animator.changed += (parameter, on) =>
        {
            // Only a change to true starts EnableClip, and each such change starts another run;
            // turning Enable off does nothing here.
            if (parameter == "Enable" && on)
                extend.StartCoroutine(EnableClip(extend));
        };

        var item = Make("AppItem").Add<Extend_ScrollViewAppsItem>(i =>
        {
            i.imageIcon = Make("Icon", 0, 0, i.gameObject).Add<Image>();
            i.imageDownload = Make("Download", 0.5f, -0.5f, i.gameObject).Add<Image>();
            i.imageDownloaded = Make("Downloaded", 0.5f, -0.5f, i.gameObject).Add<Image>();
            i.audioClick = Clip("button", 0.2f);
        });
        item.gameObject.Add<Button>().onClick.AddListener(item.OnButtonDown);
        Engine.Prefab(item.gameObject);
        // Made with a RectTransform because ScrollRect.content takes one; the cast below would
        // throw on the plain Transform that Make gives.
        var content = new GameObject("Content", typeof(RectTransform));
        content.transform.SetParent(panel.transform, false);
        var apps = Make("Apps", 0, 0, panel).Add<Extend_ScrollViewApps>(s =>
        {
            s.scrollRect = s.gameObject.Add<ScrollRect>(r => r.content = (RectTransform)content.transform);
            s.appItemPrefab = item;
            s.togglePrefab = Engine.Prefab(Make("PageToggle")).Add<Toggle>();
            s.toggleParent = Make("Toggles", 0, -2, panel).transform;
            s.audioClick = Clip("button", 0.2f);
        });
        Button("Next", 4, 0, apps.NextPage, panel);
        Button("Previous", -4, 0, apps.PreviousPage, panel);
        Button("Close", 4, 2.5f, extend.HideExtend, panel);
    }

    /// <summary>
    /// Runs on extend. The dog runs for one second, then stands, and only then is made tappable.
    /// </summary>
    static IEnumerator EnableClip(Extend extend)
    {
        extend.DogRun();
        yield return new WaitForSeconds(1);
        extend.DogStand();
        extend.SetDogInteractable();
    }

    static void Contact()
    {
        // The panel starts inactive and holds its close and privacy buttons, so they are hidden
        // along with it. The Contact button stays outside it, at the root.
        var panel = Make("ContactPanel", 0, 0, active: false);
        var contact = Make("Contact", -5.5f, -3).Add<ContactBtnClk>(c => c.contactPannel = panel);
        contact.gameObject.Add<Button>().onClick.AddListener(contact.onClick);
        Button("ContactClose", 2, 2, contact.onClose, panel);
        Button("Privacy", 0, -1, contact.onClickPrivacy, panel);
    }
}
