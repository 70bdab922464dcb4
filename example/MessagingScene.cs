// Scene 5: the BrivoVia messaging library and the Logger, which no part of the game calls. Two
// subscribers (one receives when disabled) and a plain object hear a broadcast through the default
// UnityLogger (Debug.Log); then one subscriber is disabled, the plain object unsubscribed and the
// logger set to a ConsoleLogger, and a second broadcast reaches only the one that receives when disabled.
using BrivoVia.Messaging;
using UnityEngine;
using Make = Example.Build;

namespace Example
{
    public static class MessagingScene
    {
        public interface INewsHandler : IMessageHandler
        {
            void Hear(string news);
        }

        public class Listener : MessagedMonoBehaviour, INewsHandler
        {
            public void Hear(string news) => Report(name, news);
        }

        public class AlwaysListener : Listener
        {
            protected override bool ReceiveWhenDisabled => true;
        }

        class PlainListener : INewsHandler
        {
            public void Hear(string news) => Report("PlainListener", news);
        }

        class Newsreader : MonoBehaviour
        {
            void Start()
            {
                var plain = new PlainListener();
                Broadcast.Subscribe(plain);
                Broadcast.Send<INewsHandler>(h => h.Hear("the first news"));
                GameObject.Find("Listener").GetComponent<Listener>().enabled = false;
                Broadcast.UnSubscribe(plain);
                Logger.Current = new ConsoleLogger();
                Broadcast.Send<INewsHandler>(h => h.Hear("the second news"));
            }
        }

        static void Report(string listener, string news)
        {
            Logger.Current.Log(listener + " hears " + news + " through " + Logger.Current.GetType().Name);
        }

        public static void Build()
        {
            Make.Object("Listener", null, typeof(Listener));
            Make.Object("AlwaysListener", null, typeof(AlwaysListener));
            Make.Object("Newsreader", null, typeof(Newsreader));
        }
    }
}
