/*
 * The panel that opens when the runner dies. On show it prices the revive (reviveBasePrice times
 * GetRessPrice for the run's revives, less the greed discount) and shows the score and the best.
 * The runner is revived under a shield for coins or after an ad; else back to the menu or again.
 */
using UnityEngine;
using UnityEngine.UI;

public class RetryPanel : AnimatorPanel
{
    public int reviveBasePrice = 250;
    public Text priceText;
    public Text discountText;
    public Text scoreText;
    public Text highscoreText;

    int price;

    public override void Show()
    {
        base.Show();
        int discount = CharacterStats.instance.GetReviveDiscount();
        price = reviveBasePrice * CharacterStats.instance.GetRessPrice(StatisticsTracker.instance.revives) - discount;
        priceText.text = price.ToString();
        discountText.text = discount > 0 ? "-" + discount : string.Empty;
        scoreText.text = StatisticsTracker.instance.score.ToString();
        highscoreText.text = HighscoresManager.instance.highscore.ToString();
    }

    public void ReviveForCoins()
    {
        if (CharacterInventory.instance.Pay(price))
            Revive();
    }

    public void ReviveAfterAd()
    {
        AdsManager.instance.onAdEnd = Revive;
        AdsManager.instance.ShowAd();
    }

    public void BackToMenu()
    {
        GameManager.instance.BackToMenu();
    }

    public void PlayAgain()
    {
        GameManager.instance.PlayAgain();
    }

    void Revive()
    {
        InterfaceManager.instance.ShowGamePanel();
        CharacterReviver.instance.Revive(true);
        InterfaceManager.instance.ShowInitHP(CharacterHitPoints.Instance.hitPoints);
    }
}
