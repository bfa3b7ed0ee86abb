/*
 * Registers the school, one scene per poem, and, for each poem, two test sheets and their audio as
 * resources, and it builds those scenes. Poem scene names all come from PoemScene, so the
 * registered names and the school's jump buttons agree. A sheet is a prefab with a pen tagged
 * Picked and three hidden ticks under three answer positions. School ties an XTS_TestCtl to a
 * hidden poem list of jump prefabs, the teacher, a scroll counter, particles, clips, and a win
 * button and a repeat button. Poetry ties a hidden scroll and an XTS_PoetryLogic to a dog made
 * like the hub's, and one click on the scroll calls both.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The school with its poem list and test, the poem scenes and the test sheets.</summary>
public static partial class Scenes
{
    public static readonly string[] Poems = { "Spring", "Moon", "River", "Geese" };

    static string PoemScene(string poem) => "XTS_Poetry_" + poem;

    static void RegisterSchool()
    {
        Engine.scenes["XTS_School"] = School;
        foreach (var poem in Poems)
        {
            // Each foreach pass has its own poem variable, so each lambda builds its own poem; for
            // example, "XTS_Poetry_Moon" builds Poetry("Moon").
            Engine.scenes[PoemScene(poem)] = () => Poetry(poem);
            for (int variant = 0; variant < 2; variant++)
            {
                // Variant 0 gets right answer 0 and variant 1 gets 2. So the sheet "River_1",
                // stored under "XTS/Prefabs/Test/River_1", is right at its third slot, (2, -1).
                Engine.resources[$"XTS/Prefabs/Test/{poem}_{variant}"] = Sheet($"{poem}_{variant}", variant == 0 ? 0 : 2);
                Engine.resources[$"XTS/Audios/Test/{poem}_{variant}"] = Clip($"{poem}_{variant}", 2);
            }
        }
    }

    /// <summary>A test sheet: a pen to drop on one of three answer slots, each with its tick.</summary>
    static GameObject Sheet(string name, int rightCheck)
    {
        var sheet = Make(name);
        sheet.Add<XTS_ToggleCheck>(t =>
        {
            t.pen = Make("Pen", 4, -2.5f, sheet).Collider(1, 1);
            t.pen.tag = "Picked";
            t.pen.Armature();
            // Check i is made at x = 2i - 2, that is at -2, 0 and 2, the x of positions[i], so
            // each tick sits on its own slot.
            t.positions = new[] { V(-2, -1), V(0, -1), V(2, -1) };
            t.Checks = new GameObject[3];
            for (int i = 0; i < 3; i++)
                t.Checks[i] = Make("Check" + i, 2 * i - 2, -1, sheet, active: false);
            t.rightCheck = rightCheck;
        });
        return Engine.Prefab(sheet);
    }

    static void School()
    {
        Camera();
        Jump("Back", -5.5f, 3, "XTS_Select", true);
        // A bare XTS_Touch, with no clip or particle, unlike the hub's.
        Make("Touch").Add<XTS_Touch>();
        var test = Make("Test");
        var testCtl = test.Add<XTS_TestCtl>();
        // Made with a RectTransform so its rect can be set to 1000 by 400; it starts inactive.
        var list = new GameObject("PoemList", typeof(RectTransform));
        ((RectTransform)list.transform).rect = new Rect(0, 0, 1000, 400);
        list.SetActive(false);
        list.Add<XTS_ScrollGroup>(g =>
        {
            g.positions = new[] { V(-3, 0), V(0, 0), V(3, 0) };
            g.leftStartPos = V(-9, 0);
            g.rightStartPos = V(9, 0);
            g.transformToggles = Make("PoemToggles", 0, -2.5f).transform;
            g.toggle = Engine.Prefab(Make("PoemToggle")).Add<Toggle>().gameObject;
            g.audioChange = Clip("slide", 0.2f);
            g.scrolls = System.Array.ConvertAll(Poems, poem =>
            {
                // Jump adds OnButtonJumpClick first, so a click loads the poem scene and then
                // calls OnScrollClick, in the order they were added.
                var jump = Jump(poem, 0, 0, PoemScene(poem));
                jump.GetComponent<Button>().onClick.AddListener(testCtl.OnScrollClick);
                return Engine.Prefab(jump.gameObject);
            });
        });
        var teacher = Make("Teacher", -4, -1).Collider(2, 3);
        teacher.Add<XTS_TeacherCtl>(t =>
        {
            t.dragonbone = teacher.Armature();
            t.talkHappy = "talk_happy";
            t.talkSerious = "talk_serious";
            t.stand = "stand";
            t.nod = "nod";
            t.scroll = "scroll";
            t.audioWelcome = Clip("welcome", 2);
        });
        var counter = Text("ScrollCount", 5.5f, 3);
        counter.gameObject.Add<XTS_ScrollTextCtl>(c => c.textScroll = counter);
        testCtl.scrowViewOfPoetry = list;
        testCtl.teacher = teacher;
        testCtl.winScroll = Button("WinScroll", 0, 1, testCtl.GetTheScroll).gameObject;
        // Make leaves the win and repeat buttons active, so both are turned off once they are
        // wired.
        testCtl.winScroll.SetActive(false);
        testCtl.buttonRepeat = Button("Repeat", 5.5f, -3, testCtl.RepeatTest);
        testCtl.buttonRepeat.gameObject.SetActive(false);
        testCtl.textScrollCtl = counter.GetComponent<XTS_ScrollTextCtl>();
        testCtl.particleSys = Particle("WinParticle", 0, 1);
        testCtl.particleFly = Particle("FlyParticle");
        // The fly particle goes from (0, 1), where WinScroll and WinParticle are, to (5.5, 3),
        // where ScrollCount is.
        testCtl.particleStartPos = V(0, 1);
        testCtl.particleEndPos = V(5.5f, 3);
        testCtl.audioPass = Clip("pass", 2);
        testCtl.audioFail = Clip("fail", 2);
        testCtl.audioTalk = Clip("test_intro", 2);
        testCtl.audioAppear = Clip("appear", 0.5f);
        testCtl.audioClick = Clip("click", 0.3f);
        testCtl.audioRight = Clip("right", 0.5f);
        testCtl.audioError = Clip("wrong", 0.5f);
    }

    /// <summary>A poem: the dog introduces the scroll, which opens and recites the poem.</summary>
    static void Poetry(string poem)
    {
        Camera();
        Jump("Back", -5.5f, 3, "XTS_School", true);
        var dog = HubDog(-4.5f, -1.5f);
        var scroll = Make("Scroll", -2, -2, active: false);
        // The starting pose is tilted 30 degrees about z and scaled 30 times in x and y, while the
        // angle field below is 0.
        scroll.transform.eulerAngles = new Vector3(0, 0, 30);
        scroll.transform.localScale = new Vector3(30, 30, 1);
        var scrollCtl = scroll.Add<XTS_ScrollCtl>(s =>
        {
            s.dragonbone = scroll.Armature();
            s.openPos = V(0, 0.5f);
            s.recievePos = V(5, 3);
            s.angle = 0;
            s.time = 1;
            s.poetryName = poem;
            s.audioPoetry = Clip("recite_" + poem, 3);
            s.audioGet = Clip("get", 0.5f);
            s.audioSource = scroll.Add<AudioSource>();
            s.buttonRedo = Button("Redo", -2, -3, null).gameObject;
            s.buttonRecieve = Button("Recieve", 2, -3, null).gameObject;
        });
        // Redo and Recieve are wired here, once scrollCtl exists, and then hidden.
        scrollCtl.buttonRedo.GetComponent<Button>().onClick.AddListener(scrollCtl.PlayAudio);
        scrollCtl.buttonRedo.SetActive(false);
        scrollCtl.buttonRecieve.GetComponent<Button>().onClick.AddListener(scrollCtl.Recieve);
        scrollCtl.buttonRecieve.SetActive(false);
        var logic = Make("Poetry").Add<XTS_PoetryLogic>(l =>
        {
            l.dog = dog;
            l.scroll = scrollCtl;
            l.particleSys = Particle("ScrollParticle", -2, -2);
            l.audioIntro = Clip("intro_" + poem, 2);
            l.audioAsk = Clip("ask", 2);
            l.audioAppear = Clip("appear", 0.5f);
            l.audioClick = Clip("click", 0.3f);
        });
        // Listeners run in the order they were added: Play first, then Click.
        var button = scroll.Add<Button>();
        button.onClick.AddListener(scrollCtl.Play);
        button.onClick.AddListener(logic.Click);
    }
}
