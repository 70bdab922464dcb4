/*
 * Drives the game through World: each test starts a scene with Start, advances game time and
 * presses buttons with Do's typed commands, and reads the screen through Shown or the scene graph
 * through Find. The tests cover localization, the loader's tip pager, scene loading, sounds and
 * particle effects, the revive video, links and screenshots, the cutscene, and broadcast
 * messaging. World clears saved prefs, the shared log and the localizer before each test, and
 * parallel runs are off. Within a test, each step depends on the game time elapsed in the waits
 * before it.
 */
using System;
using System.IO;
using System.Linq;
using BrivoVia.Localization;
using BrivoVia.Messaging;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    // Words, flow, feedback and services: jobs J19 to J25 and the rules under them.
    public class ServiceTests : World
    {
        [Fact]
        public void J19_TextsFollowTheLanguageUnlessTheyHaveAServiceOfTheirOwn()
        {
            Start("Localization");
            string[] Texts() => new[] { "DressName", "HatName", "TestLocalizedMono", "LocalizationExample" }.Select(Shown).ToArray();
            // The tip is read before the switch, to show later that a text with its own
            // localization service keeps its wording after the global language changes.
            string tip = Shown("OwnLocalizedTip");
            Assert.Equal(new[] { "englishKey3", "englishKey4", "englishKey1", "englishKey2" }, Texts());
            Assert.StartsWith("Przesuń w lewo", tip);
            Localizer.Instance.ChangeLanguage("pl");
            // The short wait lets the language change reach the texts before they are read again.
            Do("wait 0.1");
            Assert.Equal(new[] { "polishKey3", "polishKey4", "polishKey1", "polishKey2" }, Texts());
            Assert.Equal(("polishKey3", tip), (Object.FindObjectOfType<LocalizationExample>().Key3, Shown("OwnLocalizedTip")));

            // Start with no scene plays the full player start, loader then menu, over about 5.2
            // seconds of game time.
            Start();
            // The half-second waits let the settings panel open and close before the label and
            // logo are read.
            Do("click SettingsButton", "wait 0.5", "click Language.pl", "click SettingsBackButton", "wait 0.5");
            Assert.Equal(("BIEGNIJ", "logo_pl"), (Shown("StartRunButtonLabel"), Find("GameLogo").GetComponent<Image>().sprite.texture.name));
        }

        [Fact]
        public void J20_TheLoaderPagesItsTipsThenLoadsTheGameWithTheMenu()
        {
            Start("Loader");
            HorizontalScrollSnap tips = Object.FindObjectOfType<HorizontalScrollSnap>();
            Assert.Equal((0, "Swipe left or right to change lanes and to turn at corners."), (tips.CurrentScreen(), Shown("LoaderTip(Clone)")));
            // Tips page on their own: after 2.5 seconds the pager has moved from screen 0 to 1,
            // and the second page toggle follows it.
            Do("wait 2.5");
            Assert.Equal((1, "Swipe up to jump over low obstacles.", true), (tips.CurrentScreen(), Shown("LoaderTip(Clone)"), Find("Page2").GetComponent<Toggle>().isOn));
            Do("click NextButton", "wait 0.3");
            Assert.Equal(2, tips.CurrentScreen());
            // The drag ends on PrevButton's position, and the pager advances from 2 to 3.
            Do("drag TipsScroll PrevButton", "wait 0.3");
            Assert.Equal(3, tips.CurrentScreen());

            // By now the loader's time is up: the menu is shown, one preserved holder exists, and
            // no Loading-tagged objects remain.
            Do("wait 2.5");
            Assert.Equal(("MenuPanel", 1), (Shown("panels"), Object.FindObjectsOfType<ScriptHolderPreserv>().Length));
            Assert.True(GameObject.FindGameObjectsWithTag("Loading").Length == 0 && Find("MenuUILoader") == null);
            // Restarting must not duplicate the preserved holder, so the count is still 1 after
            // the reload settles.
            GameManager.instance.RestartScene();
            Do("wait 6");
            Assert.Equal(("MenuPanel", 1), (Shown("panels"), Object.FindObjectsOfType<ScriptHolderPreserv>().Length));
        }

        [Fact]
        public void TipsStopAtTheirEndsAndAShortDragSnapsBack()
        {
            Start("Loader");
            HorizontalScrollSnap tips = Object.FindObjectOfType<HorizontalScrollSnap>();
            // On the first screen there is nothing before, so the previous button starts disabled.
            Assert.False(tips.PrevButton.interactable);
            // A drag toward Page5 is too short to change page, so the pager snaps back to 0.
            Do("drag TipsScroll Page5", "wait 0.5");
            Assert.Equal(0, tips.CurrentScreen());
            // Seven clicks move from screen 0 to 7, the last of eight pages, where Next is
            // disabled and Page8 is on.
            for (int i = 0; i < 7; i++)
                Do("click NextButton", "wait 0.4");
            Assert.Equal((7, false, true), (tips.CurrentScreen(), tips.NextButton.interactable, Find("Page8").GetComponent<Toggle>().isOn));
            // Calling NextScreen directly on the last page leaves the pager on 7.
            tips.NextScreen();
            Do("wait 0.5");
            Assert.Equal(7, tips.CurrentScreen());
        }

        [Fact]
        public void ScenesLoadAtOnceOrAfterTheirDelayAndTheLoadScreenActivatesItsSceneLate()
        {
            Start("Cutscene");
            // With no delay the scene swaps at once; 0.1 s later the new scene's objects exist and
            // the manager has survived.
            SceneLoadManager.instance.LoadScene("Localization");
            Do("wait 0.1");
            Assert.True(Find("LocalizerMock") != null && Find("SceneLoadManager") != null); // kept alive
            // With a 1 second delay, the old scene is still there at 0.5 s and gone at 1.1 s.
            SceneLoadManager.instance.LoadSceneAsync("Cutscene", 1f);
            Do("wait 0.5");
            Assert.NotNull(Find("LocalizerMock"));
            Do("wait 0.6");
            Assert.True(Find("LocalizerMock") == null && Find("CutsceneDirector") != null);

            // A Loading-tagged object is expected to be removed once the load screen activates its
            // scene.
            new GameObject("Tip") { tag = "Loading" };
            // The load screen is configured after AddComponent; its scene is absent at 0.5 s and
            // present at 1.1 s, after the 1 second delay.
            LoadScreen screen = new GameObject("LoadScreen").AddComponent<LoadScreen>();
            screen.levelName = "Menu";
            screen.loadDelayInSeconds = 1f;
            Do("wait 0.5");
            Assert.Null(Find("MenuCanvas"));
            Do("wait 0.6");
            Assert.True(Find("MenuCanvas") != null && Find("Tip") == null);
            Assert.Contains("Loading complete", log);
        }

        [Fact]
        public void J21_SoundsAreFoundByLabelOrCollectionAndGoWhenPlayedAsEffectsDo()
        {
            Start();
            Do("click SettingsButton");
            // Each played sound gets a temporary object named after its label; this one plays at
            // half volume and is removed within 0.2 s.
            AudioSource click = Find("Sound: Click").GetComponent<AudioSource>();
            Assert.Equal(("Click", true, 0.5f), (click.clip.name, click.isPlaying, click.volume));
            Do("wait 0.2");
            Assert.Null(Find("Sound: Click"));

            SoundManager sounds = SoundManager.instance;
            // Master volume scales a requested volume: 0.4 times 0.5 gives the 0.2 checked below.
            sounds.soundMasterVolume = 0.5f;
            string Clip(string name) => sounds.Play(name).GetComponent<AudioSource>().clip.name;
            // A dotted name picks one clip from a collection by clip name; a bare collection label
            // picks one of its clips.
            Assert.Equal(("Coin", "Wood2", 0.2f), (Clip("Coin"), Clip("HitWood.Wood2"), sounds.Play("Land", 0.4f).GetComponent<AudioSource>().volume));
            // Twenty plays with World's fixed random seed show both clips; Distinct and OrderBy
            // make the comparison independent of play order.
            Assert.Equal(new[] { "Wood1", "Wood2" }, Enumerable.Range(0, 20).Select(_ => Clip("HitWood")).Distinct().OrderBy(n => n));
            var speaker = new GameObject("Speaker").AddComponent<PlaySoundByName>();
            speaker.clipName = "HitMagic";
            speaker.Play();
            Assert.Equal("Magic1", Find("Sound: HitMagic").GetComponent<AudioSource>().clip.name);

            // The object shown for Collect.Ingredient is named CollectIngredient, without the dot.
            ParticleEffects.instance.Play("HitSmoke", Vector3.zero);
            ParticleEffects.instance.Play("Collect.Ingredient", Vector3.zero);
            Do("wait 0.5");
            Assert.True(Find("HitSmoke(Clone)") != null && Find("CollectIngredient(Clone)") != null);
            // Both effects live about a second: present at 0.5 s, gone at 1.1 s.
            Do("wait 0.6");
            Assert.True(Find("HitSmoke(Clone)") == null && Find("CollectIngredient(Clone)") == null);
        }

        [Fact]
        public void J22_OfflineOrWithNoAdReadyTheReviveAdIsTheLocalOneAndTheRunsEndIsReported()
        {
            Start();
            Assert.Contains("Advertisement.Initialize(YOUR_UNITY_ADS_GAME_ID, False)", log);
            Do("click StartRunButton");
            // Until advances 0.1 s at a time, for up to a minute, until the unsteered runner dies.
            Until(() => Runner.IsDead);
            Do("wait 0.5", "click ReviveAfterAdButton", "wait 0.2");
            // With no ad available, a local 5 second video plays while the orientation switcher is
            // active; afterwards orientation returns to auto-rotation and one revive is counted.
            Assert.Equal(("Video ends in 5 seconds", true), (Shown("SecondsLeft"), Object.FindObjectOfType<OrientationSwitcher>().isActive));
            Do("wait 5.5");
            Assert.Equal((null, ScreenOrientation.AutoRotation, 1, false), (Shown("SecondsLeft"), UnityEngine.Screen.orientation, Run.revives, Runner.IsDead));
            Until(() => Runner.IsDead);
            // Platform and reachability are set only for this click, then cleared so later steps
            // and tests run as before.
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android"); // online on Android the ads stand-in is asked first
            Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", "ReachableViaLocalAreaNetwork");
            Do("wait 0.5", "click ReviveAfterAdButton", "wait 0.2");
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
            Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", null);
            // The last ads call in the log shows the service was asked and had nothing ready, so
            // the local video still plays.
            Assert.Equal(("Advertisement.IsReady() -> false", "Video ends in 5 seconds"), (log.Last(l => l.StartsWith("Advertisement.")), Shown("SecondsLeft")));
            Do("wait 5.5");
            Assert.Equal((2, false), (Run.revives, Runner.IsDead));
            Until(() => Runner.IsDead);
            // Leaving to the menu ends the run, which reports a game-over analytics event carrying
            // the score.
            Do("click RetryMenuButton", "wait 2");
            Assert.Contains(log, l => l.StartsWith("UnityAnalytics.CustomEvent(GameOver: Score="));
        }

        [Fact]
        public void J23_LinksOpenTheirAddressesPTakesAScreenshotAndSavedDataCanBeDeleted()
        {
            // The console is redirected to capture opened links and restored before the asserts,
            // so failure output stays visible.
            TextWriter console = Console.Out, printed = new StringWriter();
            Console.SetOut(printed);
            Start("Loader");
            // Any earlier screenshot is deleted, so the existence check proves that P wrote a new
            // one.
            File.Delete("Screenshot.png");
            // The 5.5 s wait lets the loader give way to the menu; four clicks produce three
            // printed addresses, so one click opens none.
            Do("key P", "wait 5.5", "click WebsiteButton", "click RateGameButton");
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
            Do("click RateGameButton", "click StoreButton");
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
            Console.SetOut(console);
            // Carriage returns are stripped so the comparison holds on any platform's line
            // endings.
            Assert.Equal("OpenURL: http://www.example.com/\nOpenURL: http://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID\nOpenURL: https://play.google.com/store/apps/developer?id=PrilaTo\n", printed.ToString().Replace("\r", ""));
            Assert.True(File.Exists("Screenshot.png"));
            File.Delete("Screenshot.png");
            // A missing SoundVolume key is taken as the sign that saved data was deleted.
            Do("click SettingsButton", "wait 0.5", "click PlayerPrefsResetter");
            Assert.False(PlayerPrefs.HasKey("SoundVolume"));
        }

        [Fact]
        public void J24_TheCutsceneSwitchesCamerasSlowsTimeAndDrivesTheRunner()
        {
            Start("Cutscene");
            // Cameras are read in order 1 to 3, so each expected array shows which one is enabled.
            bool[] Cameras() => Enumerable.Range(1, 3).Select(i => Find("CutsceneCamera" + i).GetComponent<Camera>().enabled).ToArray();
            Assert.Equal(new[] { true, false, false }, Cameras());
            Assert.Null(Find("MenuCanvas"));
            // By 2.7 s the cutscene has started the run and lifted the runner above 1.5.
            Do("wait 2.7");
            Assert.True(Runner.startRun && Runner.height > 1.5f);
            // Shadow, Confused and Magnet follow the runner, matching its z to one decimal place.
            Assert.All(new[] { "Shadow", "Confused", "Magnet" }, n => Assert.Equal(At.z, Find(n).transform.position.z, 1));
            Do("wait 2");
            Assert.Equal(new[] { false, true, false }, Cameras());
            Do("wait 1.5");
            // Slow motion: the time scale is 0.3 at 6.2 s and back to 1, with the third camera on,
            // by 9.7 s.
            Assert.Equal(0.3f, Time.timeScale, 2);
            Do("wait 3.5");
            Assert.Equal(new[] { false, false, true }, Cameras());
            Assert.Equal(1f, Time.timeScale, 2);
            // After the slow motion, game time still reads under ten seconds of the 10 second
            // total.
            Assert.Matches(@"^0:0\d \| 0:10$", Shown("CutsceneTime")); // game time behind after the slow motion
            Do("wait 5");
            // The cutscene ends with the runner turned to 90 degrees and still alive.
            Assert.Equal(90f, Runner.transform.eulerAngles.y, 1);
            Assert.False(Runner.IsDead);
        }

        [Fact]
        public void ACutsceneCameraWithTheFirstIdIsShownAtTheStart()
        {
            // The camera child is added while the manager is inactive, so it exists before the
            // manager wakes; one Host step later it must be enabled.
            var director = Make<CutsceneCamerasManager>(m => new GameObject("Camera0", typeof(Camera), typeof(CutsceneCamera)).transform.SetParent(m.transform, false));
            Host.Step();
            Assert.True(director.GetComponentInChildren<Camera>().enabled);
        }

        [Fact]
        public void J25_BroadcastReachesTheSubscribedHandlersAndTheLoggerWritesToTheLogThenTheConsole()
        {
            TextWriter console = Console.Out, printed = new StringWriter();
            Console.SetOut(printed);
            // Starting Messaging sends two pieces of news; the first is checked in the log and the
            // second in the console.
            Start("Messaging");
            Console.SetOut(console);
            // The first news reaches three listeners, in this order, through the Unity logger; the
            // second reaches only AlwaysListener, through the console logger.
            Assert.Equal(new[] { "Listener", "AlwaysListener", "PlainListener" }.Select(l => l + " hears the first news through UnityLogger"), log);
            Assert.Equal("AlwaysListener hears the second news through ConsoleLogger\n", printed.ToString().Replace("\r", ""));

            Logger.Current = new UnityLogger();
            Object.Destroy(Find("AlwaysListener"));
            // The wait lets Destroy take effect before the broadcast; the count staying at 3 shows
            // the last news adds no log line.
            Do("wait 0.1");
            Broadcast.Send<Example.MessagingScene.INewsHandler>(h => h.Hear("the last news"));
            Assert.Equal(3, log.Count);
        }
    }
}
