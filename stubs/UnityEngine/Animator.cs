// Stand-in for the Unity engine's Animator (parameters, and clips from a table the host fills) and legacy Animation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Not Unity API: one clip of the table (see RuntimeAnimatorController).
    public class AnimatorClip
    {
        public string state, trigger, boolName, next;
        public bool boolValue = true;
        public float length;
        public List<AnimatorCurve> curves = new List<AnimatorCurve>();
        public List<AnimatorEvent> events = new List<AnimatorEvent>();
    }

    public class AnimatorCurve
    {
        public string parameter;
        public float[] times, values;

        internal float Evaluate(float t)
        {
            int i = 0;
            while (i < times.Length - 1 && times[i + 1] < t) i++;
            if (i == times.Length - 1 || t <= times[i]) return values[i];
            return Mathf.Lerp(values[i], values[i + 1], (t - times[i]) / (times[i + 1] - times[i]));
        }
    }

    public class AnimatorEvent
    {
        public float time;
        public string function;
    }

    public class RuntimeAnimatorController : Object
    {
        public List<AnimatorClip> clips = new List<AnimatorClip>();
        public string entryState;
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state != null && (state == name || state.Substring(state.LastIndexOf('.') + 1) == name);
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public AnimatorUpdateMode updateMode;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly HashSet<string> triggers = new HashSet<string>(), changed = new HashSet<string>();
        [System.NonSerialized] string state;
        [System.NonSerialized] AnimatorClip clip;
        [System.NonSerialized] float t;
        [System.NonSerialized] bool entered;

        /// <summary>
        /// Unset parameters read as false or 0 without a warning here, and setting one creates it;
        /// Unity's Animator warns about names its controller lacks.
        /// </summary>
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && v is bool b && b;
        public float GetFloat(string name) => values.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);

        public void SetBool(string name, bool value)
        {
            if (GetBool(name) != value) changed.Add(name);
            values[name] = value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };

        void Enter(string name)
        {
            state = name;
            clip = runtimeAnimatorController?.clips.FirstOrDefault(c => c.state == name);
            t = 0;
            if (clip != null) Play(-1f);
        }

        // Moves the curves and sends the events of the clip from time `from` to the current time.
        void Play(float from)
        {
            // A "Component.field" curve also moves that component's float field (CanvasGroup.alpha, a script's value), as clips animate them.
            foreach (AnimatorCurve c in clip.curves) { values[c.parameter] = c.Evaluate(t); int d = c.parameter.IndexOf('.'); Component m = d < 0 ? null : GetComponents<Component>().FirstOrDefault(s => s.GetType().Name == c.parameter.Remove(d)); m?.GetType().GetField(c.parameter.Substring(d + 1))?.SetValue(m, values[c.parameter]); }
            foreach (AnimatorEvent e in clip.events)
                if (e.time > from && e.time <= t) gameObject.SendMessage(e.function, null, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// States change at once here, with no blended transition as Unity can have; the first clip
        /// in table order whose trigger is set or whose bool just turned to its value wins.
        /// </summary>
        internal override void Tick()
        {
            if (runtimeAnimatorController == null) return;
            if (!entered)
            {
                entered = true;
                Enter(runtimeAnimatorController.entryState);
            }
            foreach (AnimatorClip c in runtimeAnimatorController.clips)
                if (c.trigger != null && triggers.Remove(c.trigger) || c.boolName != null && changed.Contains(c.boolName) && GetBool(c.boolName) == c.boolValue)
                {
                    changed.Clear();
                    Enter(c.state);
                    return;
                }
            changed.Clear();
            if (clip == null) return;
            AnimatorClip playing = clip;
            float from = t;
            t = Mathf.Min(t + (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed, clip.length);
            Play(from);
            if (clip == playing && t >= clip.length)
            {
                clip = null;
                if (playing.next != null) Enter(playing.next);
            }
        }
    }

    /// <summary>
    /// Play here only sets isPlaying, which stays true until Stop; Unity's Animation plays its clip
    /// and clears isPlaying when the clip ends.
    /// </summary>
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
