/*
 * Provider of two key strings; changing DressNameKey notifies listeners with the provider and the
 * property name.
 */
using BrivoVia.Utility;
using UnityEngine;
using System;

public class MockKeyProvider : MonoBehaviour, INotifyProperyChanged
{
	[SerializeField]string dressNameKey;
    public string HatNameKey;

    public event System.Action<object, string> OnPropertyChanged;

    public string DressNameKey
    {
        get { return dressNameKey; }
        set
        {
            // Equal values return early, so no event fires. HatNameKey is a plain field and never
            // notifies.
            if (dressNameKey == value)
                return;
            dressNameKey = value;
            FireOnPropertyChanged("DressNameKey");
        }
    }

    protected virtual void FireOnPropertyChanged(string name)
    {
        var handler = OnPropertyChanged;
        if (handler != null) handler(this, name);
    }
}
