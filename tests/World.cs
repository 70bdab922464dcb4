// Fresh engine state for each test, and the few objects the game reaches outside the class under test.
using System;
using System.Collections.Generic;
using System.IO;
using BrivoVia.Localization;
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
            File.Delete(prefs);
            Host.Reset();
            Localizer.Instance = null;
            log.Clear();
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
