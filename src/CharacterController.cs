/*
 * The runner. It moves forward at realSpeed, stands at the height the animations give, and steers
 * from InputInterpreter (unless tutorialLock is set): left and right change the lane through
 * LineChanging, or turn by 90 degrees while inside a turn area (a trigger tagged "Turn" whose
 * position is the crossing's centre); up jumps and down slides.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(LineChanging))]
public class CharacterController : MonoBehaviour
{
    public static CharacterController instance;

    public event Action OnRunStart;
    public event Action OnDeath;
    public event Action OnRevive;
    public event Action OnJump;
    public event Action OnSlide;
    public event Action OnMoveLeft;
    public event Action OnMoveRight;

    public float speed;
    public float realSpeed;
    public float backSpeed;
    public float speedMultiplier = 1f;
    public float height;
    public float startHeight = 1f;
    public float jumpHeight = 2f;
    public float characterTurnCameraTilt;
    public bool isPaused;
    public bool isCollidable = true;
    public bool isHit;
    public bool startRun;
    public bool changingLines;
    public bool tutorialLock;
    public LineChanging characterLineChanging;

    private bool isDead;
    private int lineDirection;
    private float lineChangeEnd;
    private Collider turnArea;

    public bool IsDead
    {
        get { return isDead; }
        set
        {
            bool dies = value && !isDead;
            isDead = value;
            if (dies)
            {
                startRun = false;
                if (OnDeath != null)
                    OnDeath();
            }
        }
    }

    private bool CanAct
    {
        get { return startRun && !isPaused && !isDead; }
    }

    void Awake()
    {
        instance = this;
        characterLineChanging = GetComponent<LineChanging>();
        height = startHeight;
    }

    void Start()
    {
        InputInterpreter input = InputInterpreter.Instance;
        input.Left += () => { if (!tutorialLock) MoveLeft(); };
        input.Right += () => { if (!tutorialLock) MoveRight(); };
        input.Up += () => { if (!tutorialLock) Jump(); };
        input.Down += () => { if (!tutorialLock) Slide(); };
    }

    void Update()
    {
        if (changingLines && Time.time >= lineChangeEnd)
        {
            changingLines = false;
            characterTurnCameraTilt = 0;
        }
        // A hit while changing lanes (a tall obstacle at the side) throws the runner back.
        if (isHit)
        {
            isHit = false;
            if (changingLines)
                ChangeLine(-lineDirection);
        }
        realSpeed = CanAct ? speed * speedMultiplier - backSpeed : 0;
        // While the lane tween runs it carries the runner forward itself.
        if (!changingLines)
            transform.position += transform.forward * realSpeed * Time.deltaTime;
    }

    void LateUpdate()
    {
        Vector3 position = transform.position;
        position.y = height;
        transform.position = position;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Turn")
            turnArea = other;
    }

    public void StartRun()
    {
        isDead = false;
        startRun = true;
        if (OnRunStart != null)
            OnRunStart();
    }

    public void FireOnRevive()
    {
        if (OnRevive != null)
            OnRevive();
    }

    public void Jump()
    {
        if (CanAct && OnJump != null)
            OnJump();
    }

    public void Slide()
    {
        if (CanAct && OnSlide != null)
            OnSlide();
    }

    public void MoveLeft()
    {
        if (!CanAct)
            return;
        Move(-1);
        if (OnMoveLeft != null)
            OnMoveLeft();
    }

    public void MoveRight()
    {
        if (!CanAct)
            return;
        Move(1);
        if (OnMoveRight != null)
            OnMoveRight();
    }

    private void Move(int direction)
    {
        if (turnArea == null || !turnArea.bounds.Contains(transform.position))
        {
            ChangeLine(direction);
            return;
        }
        // The lanes are laid anew through the crossing's centre, and the runner goes to the
        // nearest one.
        transform.Rotate(new Vector3(0, 90 * direction, 0));
        CalibrationPlanes.instance.transform.position = turnArea.transform.position;
        CalibrationPlanes.instance.transform.rotation = transform.rotation;
        turnArea = null;
        characterLineChanging.UpdateCurrentTrack();
        ChangeLine(0);
        if (direction < 0)
            StatisticsTracker.instance.leftTurns++;
        else
            StatisticsTracker.instance.rightTurns++;
    }

    private void ChangeLine(int direction)
    {
        lineDirection = direction;
        changingLines = true;
        lineChangeEnd = Time.time + 0.5f;
        characterTurnCameraTilt = direction;
        characterLineChanging.ChangeCurrentTrack(direction, realSpeed);
    }
}
