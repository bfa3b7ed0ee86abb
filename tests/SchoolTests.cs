/*
 * Checks the school: opening a poem from the list, its introduction, the scroll that opens,
 * recites and can be received, and the list's three-poem pages, moved by drags and kept across
 * visits. In the test the pen is dragged to one of three slots; a wrong slot plays fail and sends
 * the pen back, while the right one passes, clears the current poem and saves one scroll.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SchoolTests : GameTest
{
    /// <summary>
    /// Keeps the order of Scenes.Poems, listing each poem that has an object in the scene.
    /// </summary>
    static string[] PoemsShown() => Scenes.Poems.Where(poem => Engine.Find(poem) != null).ToArray();

    XTS_ToggleCheck StartTest()
    {
        // With a current poem set before the load, the school goes on to its test, which is
        // reached after 4.5 s.
        XTS_UserData.GetInstance().currentPoetry = "Moon";
        Engine.LoadScene("XTS_School");
        Run("wait 4.5");
        return Engine.Find(go => go.GetComponent<XTS_ToggleCheck>() != null).GetComponent<XTS_ToggleCheck>();
    }

    [Fact]
    public void PoemIsIntroducedOpenedRecitedAndReceivedForTheTest()
    {
        Engine.LoadScene("XTS_School");
        Assert.Contains("scene XTS_Poetry_Spring", Run("wait 2", "click Spring", "wait 0.4"));
        Run("wait 2.2");
        Assert.Matches("sound intro_Spring(.*\n)*sound appear", output.ToString());
        Assert.True(Get<ParticleSystem>("ScrollParticle").isPlaying);
        Run("click Scroll", "wait 1.1");
        var scroll = Engine.Find("Scroll").transform;
        Assert.Equal((new Vector2(0, 0.5f), 0f, new Vector3(100, 100, 0)), ((Vector2)scroll.position, scroll.eulerAngles.z, scroll.localScale));
        Run("wait 3.2");
        Assert.Matches("armature Scroll plays Spring x1\n(.*\n)*sound recite_Spring(.*\n)*sound ask", output.ToString());
        Assert.NotNull(Engine.Find("Redo"));
        Assert.NotNull(Engine.Find("Recieve"));
        Assert.Contains("sound recite_Spring", Run("click Redo"));
        Run("wait 3.2", "click Recieve", "wait 1.05");
        // Receiving shrinks the scroll from 100 to 30 and makes Spring the current poem.
        Assert.Equal((Vector2)new Vector3(30, 30), (Vector2)scroll.localScale);
        Assert.Equal("Spring", XTS_UserData.GetInstance().currentPoetry);
        Assert.Contains("scene XTS_School", Run("wait 1"));
    }

    [Fact]
    public void ListShowsThreePoemsAPageSwipesBetweenPagesAndKeepsItsPage()
    {
        Engine.LoadScene("XTS_School");
        var shown = Run("wait 2");
        Assert.Contains("sound welcome", shown);
        Assert.Equal(new[] { "Spring", "Moon", "River" }, PoemsShown());
        Assert.Equal((2, 0), (Engine.Find("PoemToggles").transform.childCount, PageOn("PoemToggles")));
        // The first page has no page before it, so a drag of +3 still leaves three poems shown.
        Run("drag PoemList 3 0", "wait 3.1");
        Assert.Equal(3, PoemsShown().Length);
        // A drag of -3 moves to the second page, which holds only Geese; a further -3 stays there.
        Run("drag PoemList -3 0", "wait 3.1");
        Assert.Equal(new[] { "Geese" }, PoemsShown());
        Assert.Equal(1, PageOn("PoemToggles"));
        Run("drag PoemList -3 0", "wait 3.1");
        Assert.Equal(new[] { "Geese" }, PoemsShown());
        // Reloading the scene keeps the second page.
        Engine.LoadScene("XTS_School");
        Run("wait 2");
        Assert.Equal(new[] { "Geese" }, PoemsShown());
        Assert.Equal(1, PageOn("PoemToggles"));
        Run("drag PoemList 3 0", "wait 3.1");
        Assert.Equal(new[] { "Spring", "Moon", "River" }, PoemsShown());
        Assert.Equal(0, PageOn("PoemToggles"));
    }

    [Fact]
    public void TestAsksRetriesAWrongAnswerAndRewardsTheRightOne()
    {
        var sheet = StartTest();
        Assert.Matches("sound test_intro(.*\n)*sound Moon_[01]", output.ToString());
        Assert.Matches("sound Moon_[01]", Run("click Repeat", "wait 2.1"));
        // Slot i lies at x = 2i - 2, that is -2, 0 and 2; if the right slot is 2, the wrong one is
        // 0 and the pen goes to x = -2.
        int right = sheet.rightCheck, wrong = (right + 1) % 3;
        var shown = Run($"drag Pen {2 * wrong - 2} -1", "wait 6");
        Assert.True(sheet.Checks[wrong].activeSelf);
        Assert.Contains("sound fail", shown);
        // After a wrong drop the pen is back at its start, (4, -2.5), and no scroll is given.
        Assert.Equal(new Vector2(4, -2.5f), (Vector2)sheet.pen.transform.position);
        Assert.Equal(0, XTS_UserData.GetInstance().data.items.scroll);

        shown = Run($"drag Pen {2 * right - 2} -1", "wait 6.5");
        Assert.Matches("Teacher plays nod x1(.*\n)*sound pass", shown);
        Assert.Equal(string.Empty, XTS_UserData.GetInstance().currentPoetry);
        // Dropping the loaded data and reading the file again shows the scroll was saved.
        ForgetSavedData();
        Assert.Equal(1, XTS_UserData.GetInstance().data.items.scroll);
        Run("click WinScroll", "wait 1.5");
        Assert.NotNull(Engine.Find("PoemList"));
        Assert.Null(Engine.Find("Pen"));
        Assert.Equal("1", Get<Text>("ScrollCount").text);
    }

    [Fact]
    public void PenDropPicksTheNearestSlotInRangeElseGoesBack()
    {
        var sheet = StartTest();
        // (6, 2) is out of reach of every slot, so the pen goes back and no check shows.
        Run("drag Pen 6 2", "wait 0.6");
        Assert.Equal(new Vector2(4, -2.5f), (Vector2)sheet.pen.transform.position);
        Assert.DoesNotContain(sheet.Checks, check => check.activeSelf);
        // x = -0.8 is nearest the slot at 0, so only slot 1 is checked.
        Run("drag Pen -0.8 -1", "wait 2.1");
        Assert.Equal(new[] { false, true, false }, sheet.Checks.Select(check => check.activeSelf));
    }
}
