/*
 * Shows a translated string in the attached Text, taking its key from a field or property of
 * another component. In Awake, PropertyPath of the form "ComponentType.member" is resolved by
 * reflection into a getter delegate. The first key is read and assigned, and the component
 * subscribes to the target's change events if it offers them. After that the key is read again on
 * matching change events, or every Update, LateUpdate or FixedUpdate as UpdateOn selects. Every
 * new key triggers Localize.
 */
using BrivoVia.Localization.Attributes;
using BrivoVia.Utility;
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace BrivoVia.Localization
{
  [RequireComponent(typeof(Text))]
  public class BindTextWithLocalizationKey : LocalizedMonoBehaviour
  {
    public GameObject Target;
    [HideInInspector]
    public string PropertyPath;
    [HideInInspector]
    public UpdateEvent UpdateOn;

    private string key;
    private Text uiText;
    private Component bindedComponent;
    private Func<string> getBindedKeyFromTarget;
    private INotifyProperyChanged properyChangedNotifier;
    private string propertyName;
    public string Key
    {
      get
      {
        return key;
      }
      set
      {
        // Assigning the same key again returns early, so per-frame polling only relocalizes when
        // the value really changes.
        if (value == key)
        {
          return;
        }
        key = value;
        Localize();
      }
    }

    private void Awake()
    {
      try
      {
        uiText = GetComponent<Text>();
        ExtractPropertyPath();
        Key = GetBindedKey();
        RegisterToPropertyChangeNotification();
      }
      catch (Exception e)
      {
        Debug.LogException(e);
      }
      // Runs even when binding failed, because the exception above is only logged.
      base.Awake();
  }

    private string GetBindedKey()
    {
      // If the path was never resolved there is no delegate, and the key is null.
      if (getBindedKeyFromTarget != null)
      {
        return getBindedKeyFromTarget();
      }
      return null;
    }

    private void RegisterToPropertyChangeNotification()
    {
      properyChangedNotifier = bindedComponent as INotifyProperyChanged;
      if (properyChangedNotifier != null)
      {
        properyChangedNotifier.OnPropertyChanged += OnPropertyChange;
      }
    }

    /// <summary>
    /// Only events naming the bound member read the key again; the sender is ignored.
    /// </summary>
    private void OnPropertyChange(object sender, string name)
    {
      if (name == propertyName)
      {
        Key = getBindedKeyFromTarget();
      }
    }

    private void OnDestroy()
    {
      if (properyChangedNotifier != null)
      {
        properyChangedNotifier.OnPropertyChanged -= OnPropertyChange;
      }
      base.OnDestroy();
    }

    private void LateUpdate()
    {
      if(UpdateOn == UpdateEvent.LateUpdate)
      {
        Key = GetBindedKey();
      }
    }

    private void Update()
    {
      if (UpdateOn == UpdateEvent.Update)
      {
        Debug.Log("Update key");
        Key = GetBindedKey();
        Debug.Log(Key);
      }
    }

    private void FixedUpdate()
    {
      if (UpdateOn == UpdateEvent.FixedUpdate)
      {
        Key = GetBindedKey();
      }
    }

    private void ExtractPropertyPath()
    {
      try
      {
        string[] pathElements = PropertyPath.Split('.');
        // Example: "Score.LabelKey" picks the first MonoBehaviour on Target whose class name is
        // "Score" and binds its member "LabelKey". First throws when none matches, and a path
        // without a dot throws on pathElements[1]; both are rewrapped below.
        bindedComponent = Target.GetComponents<MonoBehaviour>().First(comp => comp.GetType().Name == pathElements[0]);
        Debug.Log(bindedComponent);

        Type type = bindedComponent.GetType();
        propertyName = pathElements[1];
        // A public property is tried first, then a public field of the same name. If neither
        // exists, the delegate returns null.
        PropertyInfo property = type.GetProperty(propertyName);
        if (property != null)
        {
          MethodInfo getter = property.GetGetMethod();
          getBindedKeyFromTarget = () => getter != null ? (string)getter.Invoke(bindedComponent, null) : null;
        }
        else
        {
          FieldInfo field = type.GetField(propertyName);
          getBindedKeyFromTarget = () => field != null ? (string)field.GetValue(bindedComponent) : null;
        }
      }
      catch (Exception e)
      {
        throw new Exception("Incorrect binded property path " + e);
      }
    }

    protected override void Localize()
    {
      if (uiText != null)
      {
        if (Key != null)
        {
          uiText.text = Localization.Get(Key);
        }
        else
        {
          // A null key shows a fixed placeholder instead of a lookup.
          uiText.text = "Incorrect key";
        }
      }
      else
      {
        Debug.LogError("No UI Text");
      }
    }
  }
}
