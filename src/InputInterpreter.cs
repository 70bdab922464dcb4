/*
 * Turns arrow keys and swipes into four direction events for the rest of the game.
 * InputInterpreter polls each frame unless isBlocked is set, and each detected direction goes
 * first to subscribers of its Left, Right, Up or Down event and then to every registered
 * InputEventContainer in registration order. A swipe is read from InputHandler's held pointer and
 * fires at most once per touch, once it is long enough; releasing re-arms it. Containers reach the
 * interpreter through the static Instance, so one must exist in the scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Per-direction callbacks that a listener fills in and adds to the interpreter's list; unset
/// fields are skipped when firing.
/// </summary>
public class InputEventContainer
{
    public InputEvent Left;
    public InputEvent Right;
    public InputEvent Up;
    public InputEvent Down;
    public InputEvent Revive;

    public void Register()
    {
        // A container already in the list, compared by reference, is not added again, so repeated
        // Register calls are harmless.
        foreach (InputEventContainer container in InputInterpreter.Instance.inputEventContainers)
        {
            if (container == this)
                return;
        }

        InputInterpreter.Instance.inputEventContainers.Add(this);
    }

    public void UnRegister()
    {
        for (int i = 0; i < InputInterpreter.Instance.inputEventContainers.Count; i++)
        {
            if (InputInterpreter.Instance.inputEventContainers[i] == this)
            {
                // Removes only the first match, which is enough because Register keeps at most
                // one.
                InputInterpreter.Instance.inputEventContainers.RemoveAt(i);
                return;
            }
        }
    }
}

public class InputInterpreter : MonoBehaviour
{
    private static InputInterpreter instance;
    private bool recognizedSwipe;
    public List<InputEventContainer> inputEventContainers;
    public bool isBlocked;

    public static InputInterpreter Instance
    {
        get
        {
            if (instance != null)
                return instance;
            // Falls back to a scene search when Awake has not yet assigned the instance; stays
            // null if none exists.
            instance = (InputInterpreter)FindObjectOfType(typeof(InputInterpreter));
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    public event Action Left;
    public event Action Right;
    public event Action Up;
    public event Action Down;

    void Awake()
    {
        // Each Awake overwrites any earlier instance, so the last interpreter to wake becomes
        // Instance, starting with an empty container list.
        instance = this;
        inputEventContainers = new List<InputEventContainer>();
        isBlocked = false;
    }

    void Start()
    {
        recognizedSwipe = false;
    }

    void Update()
    {
        if (!isBlocked)
        {
            GetKeyboardInput();
            GetTouchInput();
        }
    }


    private void GetKeyboardInput()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
            FireLeft();
        if (Input.GetKeyDown(KeyCode.RightArrow))
            FireRight();
        if (Input.GetKeyDown(KeyCode.UpArrow))
            FireUp();
        if (Input.GetKeyDown(KeyCode.DownArrow))
            FireDown();
    }

    private void GetTouchInput()
    {
        if (InputHandler.InputHeld && !recognizedSwipe)
        {
            InputHandler.Swipe.end = InputHandler.InputPos;
            // Example: on a screen 1080 pixels wide the swipe must be longer than 108 before its
            // direction is computed and fired.
            if (InputHandler.Swipe.Length() > .1f * Screen.width)
            {
                InputHandler.Swipe.calcDir();

                if (InputHandler.Swipe.direction == SwipeDirection.LEFT)
                    FireLeft();
                if (InputHandler.Swipe.direction == SwipeDirection.RIGHT)
                    FireRight();
                if (InputHandler.Swipe.direction == SwipeDirection.UP)
                    FireUp();
                if (InputHandler.Swipe.direction == SwipeDirection.DOWN)
                    FireDown();

                // Latching here stops the same held touch from firing again on later frames.
                recognizedSwipe = true;
            }
        }
        if (InputHandler.InputUp)
        {
            recognizedSwipe = false;
        }
    }

    private void FireLeft()
    {
        if (Left != null)
            Left();
        // The count is re-read on each pass, so a handler that registers or removes containers
        // changes which ones this loop reaches.
        for (int i = 0; i < inputEventContainers.Count; i++)
        {
            if (inputEventContainers[i].Left != null)
                inputEventContainers[i].Left();
        }
    }

    private void FireRight()
    {
        if (Right != null)
            Right();
        for (int i = 0; i < inputEventContainers.Count; i++)
        {
            if (inputEventContainers[i].Right != null)
                inputEventContainers[i].Right();
        }
    }

    private void FireUp()
    {
        if (Up != null)
            Up();
        for (int i = 0; i < inputEventContainers.Count; i++)
        {
            if (inputEventContainers[i].Up != null)
                inputEventContainers[i].Up();
        }
    }

    private void FireDown()
    {
        if (Down != null)
            Down();
        for (int i = 0; i < inputEventContainers.Count; i++)
        {
            if (inputEventContainers[i].Down != null)
                inputEventContainers[i].Down();
        }
    }
}
