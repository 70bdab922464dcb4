/*
 * Drives the in-run tonic button. At each game start it shows the equipped tonic with a
 * five-second cooldown, or a dimmed placeholder when none is equipped. While a tonic is equipped,
 * Update advances the shared Potion tonic cooldown, sets the fill, shows the blocked icon during
 * cooldown and drinks on a double tap.
 */
using UnityEngine;
using UnityEngine.UI;

public class TonicButton : MonoBehaviour
{
    public Image potionIcon;
    public Image liquidIcon;
    public Image blockedIcon;
    public Sprite defaultPotionIcon;
    public Sprite defaultLiquidIcon;
    private Image fill;

    private bool isEmpty;

    void Awake()
    {
        fill = GetComponent<Image>();
        // Subscribed in Awake, so setup runs for each game started afterwards.
        GameManager.instance.OnGameStarted += SetupForRun;
    }

    void Update()
    {
        if (!isEmpty)
        {
            // With no tonic equipped, this component does not tick the cooldown.
            Potion.TickTonicCooldown(Time.deltaTime);
            float coolDownProgress = Potion.normalizedTonicCooldown;
            // The fill shows readiness: a normalized cooldown of 0.25 gives a fill of 0.75.
            fill.fillAmount = 1f - coolDownProgress;

            if (coolDownProgress > 0f)
            {
                blockedIcon.gameObject.SetActive(true);
            }
            else
            {
                blockedIcon.gameObject.SetActive(false);
            }

            if (InputHandler.InputDoubleTap)
            {
                TryDrink();
            }
        }
    }

    void SetupForRun()
    {
        if (CharacterInventory.instance.personalEquipment.tonic == null)
        {
            blockedIcon.gameObject.SetActive(true);
            liquidIcon.color = new Color(1f, 1f, 1f, 0.5f); 
            potionIcon.sprite = defaultPotionIcon;
            liquidIcon.sprite = defaultLiquidIcon;
            fill.fillAmount = 0f;
            isEmpty = true;
        }
        else
        {
            Potion.HardSetTonicCooldown(5f);
            blockedIcon.gameObject.SetActive(false);
            potionIcon.sprite = CharacterInventory.instance.personalEquipment.tonic.icon;
            liquidIcon.sprite = CharacterInventory.instance.personalEquipment.tonic.liquidIcon;
            liquidIcon.color = CharacterInventory.instance.personalEquipment.tonic.tint;
            isEmpty = false;
        }

    }

    public void TryDrink()
    {
        // Drinking needs an equipped tonic, a living character and a finished cooldown.
        if (!isEmpty && ! CharacterController.instance.IsDead && Potion.normalizedTonicCooldown <= 0f)
        {
            CharacterInventory.instance.DrinkTonic();
        }
    }
}
