// Stand-in for the Unity engine's Camera, CanvasGroup, ParticleSystem and GUILayout (nothing is drawn: there is no screen).
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop, enableEmission = true;
        [System.NonSerialized] float time;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Every enable starts the system. Unity does so only while playOnAwake is set.
        /// </summary>
        void OnEnable()
        {
            Play(false);
        }

        public void Play(bool withChildren = true)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
            {
                p.isPlaying = true;
                p.time = 0;
            }
        }

        public void Stop() => isPlaying = false;
        /// <summary>
        /// Unity also counts particles still alive. Here only the isPlaying flags count.
        /// </summary>
        public bool IsAlive(bool withChildren = true) => withChildren ? GetComponentsInChildren<ParticleSystem>().Any(p => p.isPlaying) : isPlaying;

        internal override void Tick()
        {
            time += Time.deltaTime;
            if (isPlaying && !loop && time >= duration) isPlaying = false;
        }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void Label(string text) { }
        public static void Space(float pixels) { }
    }
}
