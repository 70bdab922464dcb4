// Fresh engine state for each test, and the few objects the game reaches outside the class under test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrivoVia.Localization;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class World
    {
        static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests.prefs");
        protected static readonly List<string> log = new List<string>();

        static World()
        {
            Host.log += log.Add;
        }

        protected World()
        {
            Environment.SetEnvironmentVariable("UNITY_PREFS_PATH", prefs);
            Environment.SetEnvironmentVariable("UNITY_RANDOM_SEED", "1");
            File.Delete(prefs);
            Host.Reset();
            Localizer.Instance = null;
            log.Clear();
        }

        // The start as the example's: its scenes, the one named loaded (past the tutorial unless it is due), the menu added.
        // With no scene named, the start as a player has it: the loader, then the game with its menu.
        protected static void Start(string scene = null, bool tutorial = false)
        {
            if (!tutorial)
                PlayerPrefs.SetInt("showTutorial", 0);
            Scenes.RegisterAll();
            Host.LoadScene(scene ?? "Loader");
            Do(scene == null ? "wait 5.2" : "wait 0.2");
        }

        // Quits (prefs saved) and starts the game again from what was saved.
        protected static void Restart()
        {
            Do("quit");
            Host.Reset();
            Start(tutorial: true);
        }

        protected static GameObject Find(string name)
        {
            return GameObject.Find(name);
        }

        // Typed commands, as a player types them; what they print.
        protected static string Do(params string[] lines)
        {
            var output = new StringWriter();
            foreach (string line in lines)
                Commands.Execute(line, output);
            return output.ToString();
        }

        // What `screen` shows on the object named ("panels" for the open panels); null when it shows nothing there.
        protected static string Shown(string name)
        {
            return Do("screen").Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).FirstOrDefault();
        }

        protected static CharacterController Runner => CharacterController.instance;
        protected static Vector3 At => Runner.transform.position;
        protected static StatisticsTracker Run => StatisticsTracker.instance;
        protected static CharacterInventory Inventory => CharacterInventory.instance;

        // Lets the game go on a tenth of a second at a time until done (at most a minute), when asked
        // turning at each crossing the way its piece turns.
        protected static void Until(Func<bool> done, string what = null, bool steer = false)
        {
            var turned = new List<Collider>();
            for (int i = 0; i < 600 && !done(); i++)
            {
                Collider area = steer ? UnityEngine.Object.FindObjectsOfType<Collider>().FirstOrDefault(c => c.tag == "Turn" && !turned.Contains(c) && c.bounds.Contains(At)) : null;
                if (area != null)
                    turned.Add(area);
                Do(area == null ? "wait 0.1" : area.transform.root.name.StartsWith("TurnLeft") ? "key LeftArrow" : "key RightArrow");
            }
            Assert.True(done(), what);
        }

        protected static T Add<T>() where T : Component
        {
            return new GameObject(typeof(T).Name).AddComponent<T>();
        }

        // Built inactive, wired, then woken, as a scene's objects are.
        protected static T Make<T>(Action<T> wire) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T c = go.AddComponent<T>();
            wire(c);
            go.SetActive(true);
            return c;
        }

        protected static LocalizedText Label(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            go.transform.SetParent(parent, false);
            var text = go.AddComponent<LocalizedText>();
            text.Key = "";
            go.SetActive(true);
            return text;
        }

        protected static string Shown(LocalizedText text)
        {
            return text.GetComponent<Text>().text;
        }

        // The main camera, the sounds and the interface's notification and quest popup.
        protected static InterfaceManager Ui()
        {
            new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
            Make<SoundManager>(s =>
            {
                s.gameMusic = new GameObject("GameMusic", typeof(AudioSource)).GetComponent<AudioSource>();
                s.menuMusic = new GameObject("MenuMusic", typeof(AudioSource)).GetComponent<AudioSource>();
                s.sounds = new List<LabeledSound>();
                foreach (string label in new[] { "LevelUp", "QuestComplete" })
                    s.sounds.Add(new LabeledSound { label = label, clip = new AudioClip(label, 1f) });
            });
            return Make<InterfaceManager>(ui =>
            {
                ui.menuPanel = new GameObject("Menu").AddComponent<MenuPanel>();
                ui.notification = new GameObject("Notification");
                ui.notificationText = Label("NotificationText", ui.notification.transform);
                ui.questPopup = new GameObject("QuestPopup");
                ui.questPopupTitle = Label("Title", ui.questPopup.transform);
                ui.questPopupDescription = Label("Description", ui.questPopup.transform);
                ui.notification.SetActive(false);
                ui.questPopup.SetActive(false);
            });
        }
    }
}
