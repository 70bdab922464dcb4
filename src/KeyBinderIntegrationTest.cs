/*
 * Component whose Start is empty, so attaching it has no effect.
 */
using BrivoVia.Localization;
using UnityEngine;
using UnityEngine.UI;

public class KeyBinderIntegrationTest : MonoBehaviour
{
	void Start ()
	{
	    
	}
}
