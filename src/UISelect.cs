/*
 * Steps an integer through a range with previous and next buttons. InitSelect sets the value and
 * bounds; each press shifts the value by one, clamps or wraps it, updates which buttons are usable
 * and reports the result through onSelectUpdated. Callers set the shown text through
 * UpdateValueText.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UISelect : MonoBehaviour
{
    public Button prevButton;
    public Button nextButton;
    public Text valueText;
    public bool isRollable;
    public Action<int> onSelectUpdated;

    int currentValueIterator;
    int minValue;
    int maxValue;


    void Awake()
    {
        nextButton.onClick.AddListener(NextValue);
        prevButton.onClick.AddListener(PrevValue);
    }

    public void InitSelect(int defaultValue, int minValue, int maxValue)
    {
        currentValueIterator = defaultValue;
        this.minValue = minValue;
        this.maxValue = maxValue;

        HandleEdgeValues();
        HandleButtonsState();
    }

    public int GetCurrentValueId()
    {
        return currentValueIterator;
    }

    public void NextValue()
    {
        ModifyCurrentValueIterator(1);
    }

    public void PrevValue()
    {
        ModifyCurrentValueIterator(-1);
    }

    public void UpdateValueText(string text)
    {
        valueText.text = text;
    }

    void ModifyCurrentValueIterator(int value)
    {
        currentValueIterator += value;

        HandleEdgeValues();
        HandleButtonsState();

        // Runs on every press, even when clamping leaves the value unchanged. InitSelect never
        // calls it.
        if (onSelectUpdated != null)
            onSelectUpdated(currentValueIterator);
    }

    /// <summary>
    /// With min 0 and max 3, stepping up from 3 gives 4. That becomes 0 when isRollable is set and
    /// 3 otherwise, and going below min works the mirror way.
    /// </summary>
    void HandleEdgeValues()
    {
        if (currentValueIterator < minValue)
        {
            if (isRollable)
                currentValueIterator = maxValue;
            else
                currentValueIterator = minValue;
        }
        else if (currentValueIterator > maxValue)
        {
            if (isRollable)
                currentValueIterator = minValue;
            else
                currentValueIterator = maxValue;
        }
    }

    void HandleButtonsState()
    {
        prevButton.interactable = true;
        nextButton.interactable = true;

        // Buttons are only disabled when wrapping is off, because a rollable select can always
        // move both ways.
        if (isRollable == false)
        {
            if (currentValueIterator == minValue)
                prevButton.interactable = false;
            else if (currentValueIterator == maxValue)
                nextButton.interactable = false;
        }
    }
}
