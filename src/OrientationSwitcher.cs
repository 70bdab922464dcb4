/*
 * Makes the screen orientation follow the physical device while active. Activate applies the
 * current device orientation at once, and Update reapplies it whenever Input.deviceOrientation
 * changes; face-up, face-down and unknown readings leave the screen as it is. Deactivate hands
 * control back to auto-rotation, going through portrait first if the screen is landscape.
 */
using UnityEngine;

public class OrientationSwitcher : MonoBehaviour {
    public bool isActive;

    private DeviceOrientation prevDeviceOrientation;
    private DeviceOrientation currentDeviceOrientation;

    void Awake()
    {
        isActive = false;
    }

    void Update()
    {
        if (isActive)
        {
            currentDeviceOrientation = Input.deviceOrientation;
            // Only a change since the last applied reading leads to a new Screen.orientation
            // assignment.
            if (currentDeviceOrientation != prevDeviceOrientation)
            {
                SetLayoutOrientation(currentDeviceOrientation);
                prevDeviceOrientation = currentDeviceOrientation;
            }
        }
    }

    public void Activate()
    {
        if(!isActive)
        {
            isActive = true;
            SetLayoutOrientation(Input.deviceOrientation);
		}
    }

    public void Deactivate()
    {
        if (isActive)
        {
            isActive = false;
            // A forced landscape screen is switched to portrait before auto-rotation is
            // re-enabled.
            if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
            {
                Screen.orientation = ScreenOrientation.Portrait;
            }
            Screen.orientation = ScreenOrientation.AutoRotation;
        }
    }

    private void SetLayoutOrientation(DeviceOrientation currentDeviceOrientation)
    {
            if (currentDeviceOrientation == DeviceOrientation.Portrait)
            {   
                Screen.orientation = ScreenOrientation.Portrait;
            }
            else if (currentDeviceOrientation == DeviceOrientation.PortraitUpsideDown)
            {
                Screen.orientation = ScreenOrientation.PortraitUpsideDown;
            }
            else if (currentDeviceOrientation == DeviceOrientation.LandscapeLeft)
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
            else if (currentDeviceOrientation == DeviceOrientation.LandscapeRight)
            {
                Screen.orientation = ScreenOrientation.LandscapeRight;
            }
    }
}
