// The typed commands: each line is what the player does (or asks to see), fed to the stand-in engine.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Turns one typed line into a command word and arguments, then either drives input through
    /// Host or writes a text report to the output writer. Execute is the single entry point. Swipe,
    /// Drag, Click and the key and tap cases set pointer or key state and follow it with Host.Step,
    /// so each input state lasts at least one frame before the next command. Screen and Inspect
    /// only read the scene. Any exception raised by a command is caught in Execute and printed as
    /// an error, so one bad line does not stop a script.
    /// </summary>
    public static class Commands
    {
        public static void Execute(string line, TextWriter output)
        {
            // Everything from the first '#' on is ignored, so "click Play # start" runs as "click
            // Play".
            int hash = line.IndexOf('#');
            // A null separator array splits on any whitespace, and RemoveEmptyEntries drops runs
            // of spaces, so "  key   Space " gives ["key", "Space"].
            string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Blank and comment-only input does nothing and writes nothing.
            if (words.Length == 0)
            {
                return;
            }
            // arg is only the first word after the command, while name rejoins all remaining words
            // with single spaces so object names may contain spaces: "click Start Button" gives
            // arg "Start" and name "Start Button". Both are null when there is no argument.
            string arg = words.Length > 1 ? words[1] : null, name = arg == null ? null : string.Join(" ", words, 1, words.Length - 1);
            try
            {
                switch (words[0])
                {
                    case "wait": Host.Run(Seconds(arg)); break;
                    // One Step after the press lets a frame process the key before the next
                    // command runs.
                    case "key": Host.PressKey(Key(arg)); Host.Step(); break;
                    case "swipe": Swipe(arg); break;
                    // Four frames at the screen centre with i = 0 and 2 pressed and i = 1 and 3
                    // released, giving two taps on consecutive frames.
                    case "doubletap": for (int i = 0; i < 4; i++) { Host.SetPointer(Centre(), i % 2 == 0); Host.Step(); } break;
                    case "click": Click(Find(name)); break;
                    // Drag takes single-word names for both of its objects; a missing second name
                    // reaches Find as null and is reported there.
                    case "drag": Drag(Find(arg), Find(words.Length > 2 ? words[2] : null)); break;
                    case "screen": Screen(output); break;
                    case "inspect": Inspect(Find(name), output); break;
                    case "quit": Application.Quit(); break;
                    // Unknown words throw, so the catch below reports them the same way as any
                    // other bad input.
                    default: throw new ArgumentException("unknown command " + words[0]);
                }
            }
            catch (Exception e)
            {
                // Only the message is written and the stack trace is dropped; Execute returns
                // normally and the caller can go on to the next input.
                output.WriteLine("error: " + e.Message);
            }
        }

        static Vector3 Centre()
        {
            // Width and height are ints, so the halves are whole pixels: a width of 1023 gives
            // 511.
            return new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0f);
        }

        static float Seconds(string text)
        {
            float seconds;
            // The invariant culture makes "0.5" parse the same under any system locale; a null
            // text fails the parse and raises the error.
            if (!float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
            {
                throw new ArgumentException("wait needs seconds");
            }
            return seconds;
        }

        static KeyCode Key(string name)
        {
            KeyCode key;
            // The parse ignores case, so "space" and "Space" both give KeyCode.Space; a null name
            // is rejected before parsing.
            if (name == null || !Enum.TryParse(name, true, out key))
            {
                throw new ArgumentException("unknown key " + name);
            }
            return key;
        }

        static GameObject Find(string name)
        {
            if (name == null)
            {
                throw new ArgumentException("an object name is missing");
            }
            // GameObject.Find does not return inactive objects.
            GameObject go = GameObject.Find(name);
            if (go == null)
            {
                throw new ArgumentException("no active object named " + name);
            }
            return go;
        }

        // A drag of 300 pixels over six frames from the screen centre, past the swipe threshold (a tenth of the width).
        static void Swipe(string direction)
        {
            Vector3 step;
            switch (direction)
            {
                case "left": step = new Vector3(-50f, 0f, 0f); break;
                case "right": step = new Vector3(50f, 0f, 0f); break;
                // Screen y grows upward, so "up" is a positive y step.
                case "up": step = new Vector3(0f, 50f, 0f); break;
                case "down": step = new Vector3(0f, -50f, 0f); break;
                default: throw new ArgumentException("swipe left, right, up or down");
            }
            Vector3 pos = Centre();
            // The press is held for one frame at the centre before any movement, so the gesture
            // starts there.
            Host.SetPointer(pos, true);
            Host.Step();
            for (int i = 0; i < 6; i++)
            {
                pos += step;
                Host.SetPointer(pos, true);
                Host.Step();
            }
            // The release happens at the final position, 300 pixels from the start.
            Host.SetPointer(pos, false);
            Host.Step();
        }

        static void Click(GameObject go)
        {
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            // A Button takes precedence over a Toggle when an object has both.
            if (button != null)
            {
                // A disabled button turns the command into an error and no frame is stepped.
                if (!button.interactable)
                {
                    throw new ArgumentException(go.name + " is not interactable");
                }
                // Listeners are invoked directly, without pointer events passing through the event
                // system.
                button.onClick.Invoke();
            }
            else if (toggle != null)
            {
                // Flipping isOn makes the Toggle raise its value-changed event when the value
                // actually changes.
                toggle.isOn = !toggle.isOn;
            }
            else
            {
                throw new ArgumentException(go.name + " has no Button or Toggle");
            }
            Host.Step();
        }

        static Vector3 RectCentre(GameObject go)
        {
            RectTransform rect = go.transform as RectTransform;
            // UI objects use the centre of their world rect; other objects use their transform
            // position instead.
            return rect != null ? (Vector3)rect.GetWorldRect().center : go.transform.position;
        }

        // Sends the drag to the nearest object from FROM upwards that handles it, as the event system does.
        static void Drag(GameObject from, GameObject to)
        {
            Transform handler = from.transform;
            // Walks from FROM towards the root until a transform has a component implementing
            // IDragHandler; when none is found, handler ends up null.
            while (handler != null && !handler.GetComponents<Component>().OfType<IDragHandler>().Any())
            {
                handler = handler.parent;
            }
            // With no handler, targets is empty: the pointer still moves and frames still step,
            // but no drag callbacks run.
            Component[] targets = handler == null ? new Component[0] : handler.GetComponents<Component>();
            Vector3 start = RectCentre(from), end = RectCentre(to);
            // A single PointerEventData is reused for the whole drag, so every handler sees the
            // same object with its position updated on each move.
            PointerEventData data = new PointerEventData(EventSystem.current) { position = start };
            Host.SetPointer(start, true);
            Host.Step();
            foreach (IBeginDragHandler h in targets.OfType<IBeginDragHandler>()) h.OnBeginDrag(data);
            // i / 5 runs from 0.2 to 1, so the last OnDrag lands exactly on END: a start at (0, 0)
            // and an end at (100, 0) give x = 20, 40, 60, 80, 100.
            for (int i = 1; i <= 5; i++)
            {
                data.position = Vector3.Lerp(start, end, i / 5f);
                Host.SetPointer(data.position, true);
                foreach (IDragHandler h in targets.OfType<IDragHandler>()) h.OnDrag(data);
                Host.Step();
            }
            // The pointer is released before OnEndDrag is called, and a final Step follows.
            Host.SetPointer(end, false);
            foreach (IEndDragHandler h in targets.OfType<IEndDragHandler>()) h.OnEndDrag(data);
            Host.Step();
        }

        // What a player sees: texts faded out with a CanvasGroup (alpha 0 on the text or above it) are left out,
        // and so are texts in a scroll whose centre is outside its viewport (its mask clips them).
        static void Screen(TextWriter output)
        {
            foreach (Text text in Object.FindObjectsOfType<Text>())
            {
                Transform t = text.transform;
                // Stops at the first transform, from the text itself upward, whose CanvasGroup has
                // alpha 0 or less, so t stays non-null. A null t means no such group was found.
                // Alphas of nested groups are not multiplied together.
                while (t != null && (t.GetComponent<CanvasGroup>() == null || t.GetComponent<CanvasGroup>().alpha > 0f))
                {
                    t = t.parent;
                }
                // The nearest ScrollRect at or above the text is used, and its own RectTransform
                // serves as the visible area.
                ScrollRect scroll = text.GetComponentInParent<ScrollRect>();
                if (text.enabled && t == null && (scroll == null || ((RectTransform)scroll.transform).GetWorldRect().Contains(((RectTransform)text.transform).GetWorldRect().center)))
                {
                    // Newlines are escaped so each text stays on one output line; a null text
                    // prints as empty.
                    output.WriteLine(text.gameObject.name + ": " + (text.text ?? "").Replace("\n", "\\n"));
                }
            }
            // Lists the active Panel objects by name, leaving an empty list after "panels: " when
            // there are none.
            output.WriteLine("panels: " + string.Join(", ", Object.FindObjectsOfType<Panel>().Select(p => p.gameObject.name)));
        }

        // Public fields and settable properties of each component, leaving out what every component inherits from the engine's base classes.
        static void Inspect(GameObject go, TextWriter output)
        {
            output.WriteLine(go.name + " at " + go.transform.position);
            // GetMembers also returns inherited public members, so checking DeclaringType against
            // these types removes the engine's common members.
            Type[] bases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(UIBehaviour) };
            foreach (Component component in go.GetComponents<Component>())
            {
                Behaviour behaviour = component as Behaviour;
                // Disabled behaviours are still listed, just marked as disabled.
                output.WriteLine("  " + component.GetType().Name + (behaviour != null && !behaviour.enabled ? " (disabled)" : ""));
                foreach (MemberInfo member in component.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
                {
                    FieldInfo field = member as FieldInfo;
                    PropertyInfo property = member as PropertyInfo;
                    // Keeps public fields, plus properties that have both a public getter and a
                    // public setter and take no index parameters; methods, events and read-only
                    // properties are skipped.
                    if (bases.Contains(member.DeclaringType) || field == null && (property == null || property.GetGetMethod() == null || property.GetSetMethod() == null || property.GetIndexParameters().Length > 0))
                    {
                        continue;
                    }
                    string value;
                    try
                    {
                        // Reading a property runs the component's own getter, which may throw.
                        value = Show(field != null ? field.GetValue(component) : property.GetValue(component));
                    }
                    catch (Exception e)
                    {
                        // Reflection wraps a getter's exception in TargetInvocationException, so
                        // the inner message is shown when there is one.
                        value = "error: " + (e.InnerException ?? e).Message;
                    }
                    output.WriteLine("    " + member.Name + " = " + value);
                }
            }
        }

        static string Show(object value)
        {
            // Casting to Object makes the engine's overloaded == apply, so a destroyed object
            // prints as null even though the reference itself is not null.
            if (value == null || value is Object && (Object)value == null)
            {
                return "null";
            }
            // Arrays and lists print their elements recursively inside brackets, so float[] {1, 2}
            // shows as "[1, 2]". Strings and engine objects are printed whole instead.
            if (value is IEnumerable && !(value is string) && !(value is Object))
            {
                return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Show)) + "]";
            }
            return value.ToString();
        }
    }
}
