/*
 * Inspector attribute holding a Type given at construction, readonly once set.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.GUI
{
  public class ImplementsAttribute : PropertyAttribute
  {
    public readonly Type TargetType;

    public ImplementsAttribute(Type targetType)
    {
      TargetType = targetType;
    }
  }
}
