/*
 * Checks the panel of other apps on the hub. After about 5 s it is enabled and the flying dog runs
 * and then stands; Content holds one item per app other than the game itself, and Next and
 * Previous move between three pages marked by toggles. An item opens the store page until its app
 * is installed and then launches it, and the contact panel opens, links to the privacy policy and
 * closes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoreAppsTests : GameTest
{
    /// <summary>
    /// Finds the shown item whose app has the given package name, or null when there is none.
    /// </summary>
    static Extend_ScrollViewAppsItem Item(string package) =>
        Engine.Find(go => go.GetComponent<Extend_ScrollViewAppsItem>()?.app.packageName == package)?.GetComponent<Extend_ScrollViewAppsItem>();

    [Fact]
    public void PanelListsTheOtherAppsAndPagesWithItsToggles()
    {
        Hub();
        Run("wait 5");
        Assert.Matches("animator AppsPanel Enable = True\n(.*\n)*.*FlyDog plays run loop(.*\n)*.*FlyDog plays stand loop", output.ToString());
        Assert.Equal(7, Engine.Find("Content").transform.childCount);
        Assert.All(Enumerable.Range(1, 7), i => Assert.Equal(64, Item("com.example.app" + i).imageIcon.sprite.texture.width));
        Assert.Null(Item(Host.Identifier));
        // Three page toggles, with the first page on.
        Assert.Equal((3, 0), (Engine.Find("Toggles").transform.childCount, PageOn("Toggles")));

        var shown = Run("tap FlyDog");
        Assert.Matches("sound flydog_(hello|apps)", shown);
        Assert.Contains("animator AppsPanel Show = True", shown);
        Run("click Next", "wait 0.6");
        Assert.Equal(1, PageOn("Toggles"));
        Assert.Equal(0.75f, Get<ScrollRect>("Apps").horizontalNormalizedPosition, 2);
        Run("click Next", "wait 0.6");
        Assert.Equal(2, PageOn("Toggles"));
        Run("click Next", "wait 0.6", "click Previous", "wait 0.6");
        Assert.Equal(1, PageOn("Toggles"));
        Assert.Contains("animator AppsPanel Show = False", Run("click Close"));
    }

    [Fact]
    public void FlyDogCannotBeTappedBeforeThePanelIsEnabled()
    {
        Hub();
        // Before the 5 s wait the panel is not yet enabled, so tapping FlyDog does not show it.
        Assert.DoesNotContain("Show = True", Run("tap FlyDog"));
    }

    [Fact]
    public void ItemOpensTheStoreUntilInstalledThenLaunchesTheApp()
    {
        Hub();
        Run("wait 5");
        var item = Item("com.example.app1");
        Assert.Contains("android startActivity android.intent.action.VIEW market://details?id=com.example.app1", Run("click com.example.app1"));
        Assert.True(item.imageDownload.enabled && !item.imageDownloaded.enabled);
        // After the install command the download badge gives way to the installed one, and the
        // next click launches the app.
        Run("install com.example.app1");
        Assert.True(!item.imageDownload.enabled && item.imageDownloaded.enabled);
        Assert.Contains("android startActivity com.example.app1", Run("click com.example.app1"));
        item.app.GetFromUrl();
        Assert.Contains("android startActivity android.intent.action.VIEW https://example.com/apps/com.example.app1 android.intent.category.BROWSABLE", output.ToString());
    }

    [Fact]
    public void ContactPanelOpensClosesAndOpensThePrivacyPolicy()
    {
        Hub();
        Run("click Contact");
        Assert.NotNull(Engine.Find("ContactPanel"));
        Assert.Contains("android privacy policy opened", Run("click Privacy"));
        Run("click ContactClose");
        Assert.Null(Engine.Find("ContactPanel"));
    }
}
