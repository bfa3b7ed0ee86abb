/*
 * Plays the game from boot through Host commands and checks what the hub prints: the loading
 * sounds and bar, the privacy notice that holds back the hub, the camera, the no-network tip, the
 * music, the scene buttons, the double-escape quit, the dog, the guide prompts, the props, the tap
 * effect and the movement helpers. Each test matches the captured output lines, such as "sound
 * NAME at" or "armature NAME plays ANIMATION xN", with regular expressions, or looks objects up
 * with Engine.Find.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HubTests : GameTest
{
    [Fact]
    public void LoadingScreenPlaysItsSoundsFillsTheBarAndWaitsForThePrivacyNotice()
    {
        // At 0.7 s the title armature does not exist yet; it has played once by 0.9 s.
        Run("wait 0.7");
        Assert.Null(Engine.Find("Title"));
        var shown = Run("wait 0.2", "wait 7.1");
        Assert.Contains("armature Title plays text x1", shown);
        // The names are taken in print order from each "sound NAME at" line, so this also pins
        // their order.
        Assert.Equal(new[] { "TakeOut", "Dog_Sound_heihei", "ThrowOut", "CrystalBreak", "TittleAppear", "Tittle" },
            Regex.Matches(shown, @"sound (\w+) at").Select(m => m.Groups[1].Value));
        Assert.True(Get<Image>("LoadingBar").fillAmount >= 1);
        // Even with the bar full, the hub waits for the ReadMe click before XTS_Select loads.
        Assert.DoesNotContain("scene XTS_Select", shown);
        Assert.Contains("scene XTS_Select", Run("click ReadMe", "wait 0.1"));
    }

    [Fact]
    public void CameraIsSetUpAndTheNoNetworkTipPlaysOnlyWhenOffline()
    {
        Run("wait 0.1");
        var camera = Camera.main;
        // 1280 by 720 gives an aspect of about 1.78, with a half height of 3.6 world units.
        Assert.Equal((1280f / 720, 3.6f), (camera.aspect, camera.orthographicSize));
        Assert.DoesNotContain("nowifi", output.ToString());
        // Booting again with the network unreachable restarts the game, and only this run plays
        // the nowifi sound.
        Host.Boot(reachable: false);
        Assert.Contains("sound nowifi", Run("wait 0.1"));
    }

    [Fact]
    public void MusicStartsOnceAndSurvivesAVisitElsewhere()
    {
        Hub();
        Run("click School", "wait 1", "key escape", "wait 1");
        Assert.NotNull(Engine.Find("Dog"));
        // Across the whole run bgm starts once, and after the trip to School Engine.Show lists a
        // single BGM object.
        Assert.Single(Regex.Matches(output.ToString(), "sound bgm"));
        Assert.Single(Engine.Show(), line => line.StartsWith("BGM"));
    }

    [Fact]
    public void SceneButtonLoadsAfterItsClickSoundAndIgnoresASecondClick()
    {
        Hub();
        // The second click is dropped, and 0.2 s is too soon for the load, which waits for the
        // click sound.
        var shown = Run("click Shop", "click Shop", "wait 0.2");
        Assert.Single(Regex.Matches(shown, "sound click"));
        Assert.DoesNotContain("scene XTS_Shop", shown);
        Assert.Contains("scene XTS_Shop", Run("wait 0.2"));
        Assert.Contains("scene XTS_Select", Run("key escape", "wait 0.4"));
    }

    [Fact]
    public void SecondEscapeWithinTheFadeQuits()
    {
        Hub();
        Run("key escape", "wait 0.2");
        // 0.2 s into the fade the tip's alpha lies between 0.7 and 0.9.
        Assert.InRange(Get<Image>("QuitTip").color.a, 0.7f, 0.9f);
        // After the 1 s wait the fade is over, so this escape only starts a new fade, and 0.3 s
        // later the game has not quit.
        Run("wait 1", "key escape", "wait 0.3");
        Assert.False(Engine.quitRequested);
        // Execute gives false for the escape that lands within that fade, and a quit is requested.
        Assert.False(Host.Execute("key escape"));
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void DogInteractsOnATapThenIdlesAndIgnoresTapsWhileTalking()
    {
        Hub();
        var shown = Run("tap Dog", "wait 0.5", "tap Dog", "wait 1");
        // The second tap, 0.5 s after the first, comes while the dog is still reacting and is
        // ignored.
        Assert.Single(Regex.Matches(shown, "armature Dog plays (happy|jump) x1"));
        Assert.Matches("plays (happy|jump) x1\n(.*\n)*armature Dog plays (idle|look) x", shown);
        Get<XTS_Dog>("Dog").Talk(Build.Clip("guide_school"));
        // While Talk plays the guide clip, a tap brings no reaction.
        Assert.DoesNotMatch("Dog plays (happy|jump)", Run("tap Dog", "wait 0.5"));
    }

    [Fact]
    public void GuidePromptsSchoolAloneThenShopAndRoomOnceThereAreScrollsAndCoins()
    {
        Hub();
        // With no scrolls and no coins, 25 s brings only the school prompt, with the particle
        // placed on School.
        var shown = Run("wait 25");
        Assert.Contains("sound guide_school", shown);
        Assert.DoesNotMatch("guide_(shop|room)", shown);
        Assert.Equal(Engine.Find("School").transform.position, Engine.Find("GuideParticle").transform.position);
        XTS_UserData.GetInstance().data.items.scroll = 1;
        XTS_UserData.GetInstance().data.items.money = 4;
        // Once there is a scroll and 4 coins, the shop and room prompts both come within 150 s.
        shown = Run("wait 150");
        Assert.Contains("sound guide_shop", shown);
        Assert.Contains("sound guide_room", shown);
    }

    [Fact]
    public void PropsPlayTheirClickOnATapAndTheLanternSwings()
    {
        Hub();
        // The second Bear tap, 0.3 s after the first, is dropped, so shy_click plays once.
        var shown = Run("tap Bear", "wait 0.3", "tap Bear", "tap Flower", "tap Bird");
        Assert.Single(Regex.Matches(shown, "Bear plays shy_click x1"));
        Assert.Contains("Flower plays shake x1", shown);
        Assert.Contains("sound flower_click", shown);
        Assert.Contains("Bird plays fly x1", shown);
        Assert.Contains("sound bird_click", shown);
        // The next idle waits its random delay (8 s at least) from the last idle's start, a tap or not.
        Assert.DoesNotContain("Bird plays sing", Run("wait 5"));
        // Two readings 0.5 s apart must differ, which shows the lantern keeps turning about z.
        var angle = Engine.Find("Lantern").transform.eulerAngles.z;
        Run("wait 0.5");
        Assert.NotEqual(angle, Engine.Find("Lantern").transform.eulerAngles.z);
    }

    [Fact]
    public void TapPlaysItsSoundAndParticleWhereItLands()
    {
        Hub();
        Assert.Contains("sound tap", Run("tap 5 -3"));
        Assert.Equal(new Vector2(5, -3), (Vector2)Engine.Find("TapParticle").transform.position);
        Assert.True(Get<ParticleSystem>("TapParticle").isPlaying);
    }

    [Fact]
    public void MotionsReachTheirTargetsTheLeafOnAnArcAndStopHalts()
    {
        // No wait follows the click, so sampling starts at once; 40 steps of 0.02 s cover 0.8 s to
        // catch the leaf's highest point.
        Run("wait 6", "click ReadMe");
        float highest = float.MinValue;
        for (int i = 0; i < 40; i++)
        {
            Run("wait 0.02");
            highest = System.Math.Max(highest, Engine.Find("Leaf").transform.position.y);
        }
        Assert.True(highest > 1.5f);
        var shown = Run("wait 1.5");
        Assert.Contains("log Cloud arrived", shown);
        Assert.Contains("log Leaf landed", output.ToString());
        Assert.Equal(new Vector2(0, 3), (Vector2)Engine.Find("Cloud").transform.position);
        // World (0, 3) with local (2, 0) puts the cloud's parent at (-2, 3).
        Assert.Equal(new Vector2(2, 0), (Vector2)Engine.Find("Cloud").transform.localPosition);
        Assert.Equal(new Vector2(-1, 1), (Vector2)Engine.Find("Leaf").transform.position);

        var leaf = Get<IParabolicTo>("Leaf");
        leaf.ParabolicTo(new Vector2(3, 1), 1, -10);
        Run("wait 0.3");
        // Stopped 0.3 s after ParabolicTo, the leaf then stays where it is and IsMoving is false.
        leaf.Stop();
        var stopped = leaf.transform.position;
        Run("wait 1");
        Assert.Equal(stopped, leaf.transform.position);
        Assert.False(leaf.IsMoving);
    }
}
