// Stand-in for the Unity engine's Object: names, null-after-Destroy, Destroy, Instantiate, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string n;
        public virtual string name { get => n; set => n = value; }
        internal bool destroyed, dying;

        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object obj) => Host.Destroy(obj);
        /// <summary>
        /// This marks the root of the target's hierarchy, even when the target is a child object.
        /// Unity acts only on a root GameObject or a component on one, and for any other object it
        /// only logs a warning.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).transform.root.gameObject.keep = true;

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type) =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Prepend<Object>(g)).Where(type.IsInstanceOfType).ToArray();

        public static Object Instantiate(Object original) => Instantiate(original, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate(original, t =>
        {
            t.position = position;
            t.rotation = rotation;
        });

        static Object Instantiate(Object original, Action<Transform> place)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c)
                    CopyFields(c, pair.Value, c.GetType(), map);
            copy.transform._parent = null;
            place?.Invoke(copy.transform);
            Host.Enter(copy);
            return map[original];
        }

        static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.transform.GetType()) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.comps.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.comps.Add(n);
                Host.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
                Clone(child.gameObject, map);
            return g;
        }

        // Copies what the engine would serialize: the stand-in's own fields, and the scripts'
        // public or [SerializeField] fields of serializable types. References into the copied
        // hierarchy point at the copies.
        static readonly Dictionary<Type, List<FieldInfo>> copied = new Dictionary<Type, List<FieldInfo>>();

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            if (!copied.TryGetValue(type, out List<FieldInfo> fields))
            {
                copied[type] = fields = new List<FieldInfo>();
                for (Type t = type; t != typeof(Component) && t != typeof(object); t = t.BaseType)
                {
                    bool engine = t.Assembly == typeof(Object).Assembly;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))
                            && (engine || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType)))
                            fields.Add(f);
                }
            }
            foreach (FieldInfo f in fields) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        /// <summary>
        /// Any struct counts as serializable here, and arrays or lists nested inside arrays or
        /// lists pass too. Unity requires [Serializable] on a custom struct and does not serialize
        /// nested arrays or lists.
        /// </summary>
        static bool Serializable(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType
            || t.IsArray && Serializable(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])
            || t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) nl.Add(Copy(e, map));
                    return nl;
            }
            Type t = v.GetType();
            if (t.IsValueType || !t.IsDefined(typeof(SerializableAttribute), false) || v is Delegate || t.IsGenericType) return v;
            object n = Activator.CreateInstance(t, true);
            CopyFields(v, n, t, map);
            return n;
        }
    }
}
