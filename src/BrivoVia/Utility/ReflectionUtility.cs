/*
 * Extension helpers that test for, or fetch, a single attribute on a member.
 */
using System;
using System.Linq;
using System.Reflection;

namespace BrivoVia.Utility
{
    public static class ReflectionUtility
    {
        public static bool HasAttribute<T>(this MemberInfo m) where T : Attribute
        {
            return Attribute.IsDefined(m, typeof(T));
        }

        public static T GetAttribute<T>(this MemberInfo m) where T : Attribute
        {
            // Returns the first match, also searching inherited attributes, or null if there is
            // none.
            return m.GetCustomAttributes(typeof(T), true).FirstOrDefault() as T;
        }
    }
}
