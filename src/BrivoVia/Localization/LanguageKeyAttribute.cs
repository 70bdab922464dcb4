/*
 * Memberless marker attribute allowed only on fields and properties.
 */
using System;
using UnityEngine;

namespace BrivoVia.Localization
{
  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public class LanguageKeyAttribute : PropertyAttribute
  {
  }
}
