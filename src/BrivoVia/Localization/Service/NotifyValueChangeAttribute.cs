/*
 * Marker attribute that carries no data and is allowed only on methods.
 */
using System;

namespace BrivoVia.Localization.Service
{
    [AttributeUsage(AttributeTargets.Method)]
    public class NotifyValueChangeAttribute : Attribute
    {
    }
}
