/*
 * Keeps the Image sprite in step with a Toggle on the same object and raises separate on and off
 * events. Awake hooks the toggle's value change and sets the starting sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


[RequireComponent(typeof(Toggle))]
[RequireComponent(typeof(Image))]
public class SwitchToggle : MonoBehaviour
{
    public Sprite enabledGraphic;
    public Sprite disabledGraphic;

    public UnityEvent OnTurnOn;
    public UnityEvent OnTurnOff;

    Toggle toggle;
    Image image;


    void Awake()
    {
        GetReferences();

        if (toggle != null)
        {
            toggle.onValueChanged.AddListener(HandleToggleSwitch);

            // The listener only runs on later changes, so the sprite for the starting state has to
            // be set here by hand.
            if (toggle.isOn)
                SetToggleGraphic(enabledGraphic);
            else
                SetToggleGraphic(disabledGraphic);
        }
    }

    void GetReferences()
    {
        toggle = GetComponent<Toggle>();
        image = GetComponent<Image>();
    }

    void HandleToggleSwitch(bool state)
    {
        if (state == true)
        {
            // The sprite is swapped before the event fires, so handlers already see the new
            // graphic.
            SetToggleGraphic(enabledGraphic);
            OnTurnOn.Invoke();
        }
        else
        {
            SetToggleGraphic(disabledGraphic);
            OnTurnOff.Invoke();
        }
    }

    void SetToggleGraphic(Sprite graphic)
    {
        image.sprite = graphic;
    }
}
