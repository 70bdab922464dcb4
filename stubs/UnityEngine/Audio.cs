// Stand-in for the Unity engine's AudioClip and AudioSource: a source plays its clip for the clip's length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        [System.NonSerialized] float left;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            left = clip?.length ?? 0;
        }

        public void Stop() => isPlaying = false;

        // Sound runs in real time, faster or slower with the pitch.
        internal override void Tick()
        {
            if (!isPlaying || loop) return;
            left -= Time.unscaledDeltaTime * System.Math.Abs(pitch);
            if (left <= 1e-4f) isPlaying = false;
        }
    }
}
