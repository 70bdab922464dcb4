/*
 * Memberless marker attribute that may only be placed on fields.
 */
using System;
using UnityEngine;

namespace BrivoVia.Localization
{
  [AttributeUsage(AttributeTargets.Field)]
  public class ChooseLanguageAttribute : PropertyAttribute
  {
  }
}
