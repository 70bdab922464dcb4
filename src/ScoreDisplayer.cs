/*
 * Copies the current run's score into the attached Text every frame, in LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ScoreDisplayer : MonoBehaviour
{
    private Text label;

    void Awake()
    {
        label = GetComponent<Text>();
    }

    void LateUpdate()
    {
        label.text = StatisticsTracker.instance.score.ToString();
    }
}
