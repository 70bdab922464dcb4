// Stand-in for the Unity engine's Time: a fixed frame of Host.FrameTime seconds, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; } = Host.FrameTime;
        public static float unscaledDeltaTime => Host.FrameTime;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
    }
}
