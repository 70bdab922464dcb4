/*
 * Copies the coins collected in the current run into the attached Text every frame, in LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class CoinsDisplayer : MonoBehaviour
{
    private Text label;

    void Awake()
    {
        label = GetComponent<Text>();
    }

    void LateUpdate()
    {
        label.text = StatisticsTracker.instance.coinsCollected.ToString();
    }
}
