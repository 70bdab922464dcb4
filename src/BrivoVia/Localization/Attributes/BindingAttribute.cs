/*
 * Two memberless marker attributes, each limited to fields, tagging a binding property or a
 * binding target.
 */
using System;
using UnityEngine;

namespace BrivoVia.Localization.Attributes
{
  [AttributeUsage(AttributeTargets.Field)]
  public class BindingPropertyAttribute : PropertyAttribute
  {
  }

  [AttributeUsage(AttributeTargets.Field)]
  public class BindingTargetAttribute : PropertyAttribute
  {
  }
}
