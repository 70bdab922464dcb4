/*
 * On start, sets the mock keys; only DressNameKey raises a change event.
 */
using UnityEngine;

public class ChangeMockKey : MonoBehaviour
{
    public MockKeyProvider Provider;
	void Start ()
	{
        Provider.DressNameKey = "key3";
        Provider.HatNameKey = "key4";
	}	
}
