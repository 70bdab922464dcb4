/*
 * Tutorial checkpoint placed on a collider. When something enters, the character and its animator
 * slow to a stop over half a second, the character and camera pause, and a hint is shown. The run
 * resumes after the required input, which a private InputEventContainer routes to both Continue
 * and the matching character move. For Tonic, it resumes after a tonic is drunk. Continue restores
 * speed, unpauses, restarts difficulty scaling and disables the component. The last trigger also
 * lifts the character's tutorial lock.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour
{
    public enum RequiredInput
    {
        Left,
        Right,
        Jump,
        Slide,
        Room,
        Tonic
    }
    private enum State
    {
        waitingForTrigger,
        waitingForInput,
        done
    }

    public RequiredInput requiredInput;
    public bool isLast;

    private State state;
    /// <summary>
    /// Handlers are bound in Start but take effect only after Register is called, once the
    /// character has stopped.
    /// </summary>
    private InputEventContainer tutorialInputContainer;

    private string messageKey;

    /// <summary>
    /// The character's speed before the slow-down, restored in Continue.
    /// </summary>
    float backupCharacterSpeed;

    // Use this for initialization
    void Start()
    {
        // Tonic needs no container bindings. Its message key and handler are set when the trigger
        // fires.
        tutorialInputContainer = new InputEventContainer();

        if (requiredInput == RequiredInput.Left)
        {
            messageKey = "tutorial.turnLeft";
            // Continue is added before the move, so the game is unpaused before the character
            // turns.
            tutorialInputContainer.Left += Continue;
            tutorialInputContainer.Left += CharacterController.instance.MoveLeft;
        }
        else if (requiredInput == RequiredInput.Right)
        {
            messageKey = "tutorial.turnRight";
            tutorialInputContainer.Right += Continue;
            tutorialInputContainer.Right += CharacterController.instance.MoveRight;
        }
        else if (requiredInput == RequiredInput.Jump)
        {
            messageKey = "tutorial.jump";
            tutorialInputContainer.Up += Continue;
            tutorialInputContainer.Up += CharacterController.instance.Jump;
        }
        else if (requiredInput == RequiredInput.Slide)
        {
            messageKey = "tutorial.slide";
            tutorialInputContainer.Down += Continue;
            tutorialInputContainer.Down += CharacterController.instance.Slide;
        }
        else if (requiredInput == RequiredInput.Room)
        {
            // Room accepts either direction.
            messageKey = "tutorial.room";
            tutorialInputContainer.Right += Continue;
            tutorialInputContainer.Left += Continue;
            tutorialInputContainer.Right += CharacterController.instance.MoveRight;
            tutorialInputContainer.Left += CharacterController.instance.MoveLeft;
        }

        state = State.waitingForTrigger;
    }

    void OnTriggerEnter(Collider other)
    {
        // The state check makes the trigger fire once. Reset re-arms it.
        if (state == State.waitingForTrigger)
        {
            state = State.waitingForInput;
            backupCharacterSpeed = CharacterController.instance.speed;
            DifficultyScaler.instance.work = false;
            // Both tweens take 0.5 seconds. The controller and camera pause when the speed tween
            // ends, and input is armed when the animator tween ends.
            Go.to(CharacterController.instance, 0.5f, new GoTweenConfig()
                .floatProp("speed", 0f)
                .onComplete(_ =>
                {
                    CharacterController.instance.isPaused = true;
                    ThirdPersonCamera.instance.isPaused = true;
                }));

            Go.to(CharacterAnimations.instance.animator, 0.5f, new GoTweenConfig()
                .floatProp("speed", 0f)
                .onComplete(_ =>
                {
                    if (requiredInput == RequiredInput.Tonic)
                    {
                        messageKey = "tutorial.tonic";
                        // The cooldown is cleared so the tonic can be drunk at once.
                        Potion.tonicCooldown = 0f;
                        CharacterInventory.instance.OnTonicDrink += Continue;
                        // Declared before assignment so the lambda can remove itself. After the
                        // first drink, it removes Continue and itself, so later drinks do not call
                        // Continue.
                        System.Action unsubscribe = null;
                        unsubscribe = () =>
                        {
                            CharacterInventory.instance.OnTonicDrink -= Continue;
                            CharacterInventory.instance.OnTonicDrink -= unsubscribe;
                        };
                        CharacterInventory.instance.OnTonicDrink += unsubscribe;
                    }
                    else
                    {
                        tutorialInputContainer.Register();
                    }
                    state = State.waitingForInput;
                    InterfaceManager.instance.ShowTutorialText(messageKey);
                }));
        }
    }

    void Continue()
    {
        // The animator speed returns to 1, not to a stored value.
        CharacterController.instance.speed = backupCharacterSpeed;
        CharacterAnimations.instance.animator.speed = 1f;
        CharacterController.instance.isPaused = false;
        ThirdPersonCamera.instance.isPaused = false;
        DifficultyScaler.instance.work = true;
        state = State.done;
        tutorialInputContainer.UnRegister();
        InterfaceManager.instance.CloseCurrentPanel();

        // Only the trigger marked last clears tutorialLock.
        if (isLast)
        {
            CharacterController.instance.tutorialLock = false;
        }

        this.enabled = false;
    }

    /// <summary>
    /// Re-arms the state only. It neither re-enables the component nor re-binds input.
    /// </summary>
    public void Reset()
    {
        state = State.waitingForTrigger;
    }
}
