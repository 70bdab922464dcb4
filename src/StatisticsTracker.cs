/*
 * Accumulates one run's statistics from CharacterController events and per-frame distance, and
 * recomputes the score every frame while counting. Counting starts at run start, stops at death
 * and resumes on revive. All values are cleared on enable, at run start and when the game ends.
 * Several counters measure the distance since the last stumble, revive, coin or ingredient.
 * Assigning the matching count through its property resets that counter. The static instance is
 * set in Awake.
 */
using System;
using UnityEngine;

public class StatisticsTracker : MonoBehaviour {
    public static StatisticsTracker instance;

    public bool displayDebug;

    private int _coinsCollected;
    /// <summary>
    /// One slot per IngredientType value, recreated empty by InitIngredients.
    /// </summary>
    public int[] collectedIngredientsByType;
    private int _collectedIngredientsValue;
    private int _stumbles;
    private int _revives;

    /// <summary>
    /// True while a run is being counted. Update does nothing otherwise.
    /// </summary>
    private bool work;
    private float frameDistance;

    public int score { get; private set; }
    public float distance { get; private set; }
    public float distanceNoStumb { get; private set; }
    public float distanceNoRevive { get; private set; }
    public float distanceNoCoins { get; private set; }
    public float distanceNoIngredients { get; private set; }
    /// <summary>
    /// The smaller of the no-coin and no-ingredient distances, recomputed only on counted frames.
    /// </summary>
    public float distanceNoCollect { get; private set; }

    public int coinsCollected {
        get { return _coinsCollected; }
        // Any assignment, even of the same value, restarts the no-coin distance.
        set {
            _coinsCollected = value;
            distanceNoCoins = 0;
        }
    }

    public int collectedIngredientsValue {
        get { return _collectedIngredientsValue; }
        set {
            _collectedIngredientsValue = value;
            distanceNoIngredients = 0;
        }
    }

    /// Turns counting
    public int leftTurns { get; set; }
    public int rightTurns { get; set; }

    public int stumbles {
        get { return _stumbles; }
        set {
            _stumbles = value;
            distanceNoStumb = 0;
        }
    }

    public int revives {
        get { return _revives; }
        set {
            _revives = value;
            distanceNoRevive = 0;
        }
    }
    public int physicalTrapStumbles { get; set; }
    public int nonphysicalTrapStumbles { get; set; }
    public int moveLefts { get; set; }
    public int moveRights { get; set; }

    /// <summary>
    /// Derived and not stored: the sum of lane moves reported by the controller events.
    /// </summary>
    public int lineChanges { get { return moveRights + moveLefts; } }

    private void Awake() {
        instance = this;
        work = false;
        InitIngredients();
    }

    private void Start() {
        // Subscribing here requires CharacterController.instance and GameManager.instance to be
        // set already.
        CharacterController.instance.OnRunStart += OnStart;
        CharacterController.instance.OnDeath += OnDeath;
        CharacterController.instance.OnRevive += OnRevive;
        CharacterController.instance.OnMoveLeft += () => ++moveLefts;
        CharacterController.instance.OnMoveRight += () => ++moveRights;

        GameManager.instance.OnGameEnded += Reset;
    }

    private void Update() {
        if (work) {
            // Speed times frame time. A realSpeed of 10 over a 0.02 s frame adds 0.2 to each
            // distance counter.
            frameDistance = CharacterController.instance.realSpeed*Time.deltaTime;
            distance += frameDistance;
            
            distanceNoStumb += frameDistance;
            distanceNoRevive += frameDistance;

            distanceNoCoins += frameDistance;
            distanceNoIngredients += frameDistance;

            distanceNoCollect = Mathf.Min(distanceNoCoins, distanceNoIngredients);

            RecalculateScore();
        }
    }

    /// <summary>
    /// OnEnable runs right after Awake, so values start cleared. They clear again each time the
    /// component is re-enabled.
    /// </summary>
    private void OnEnable() {
        Reset();
    }

    private void OnGUI() {
        if (displayDebug) {
            GUILayout.BeginArea(new Rect(0, Screen.height/2, 300, 300));

            GUILayout.Label("STATISTICS:");
            GUILayout.Space(30);
            GUILayout.Label("Distance: " + distance);
            GUILayout.Label("DistanceNoStumb: " + distanceNoStumb);
            GUILayout.Label("DistanceNoRevive: " + distanceNoRevive);
            GUILayout.Label("DistanceNoCoins: " + distanceNoCoins);
            GUILayout.Label("DistanceNoAlchemy: " + distanceNoIngredients);
            GUILayout.Label("DistanceNoCollect: " + distanceNoCollect);

            GUILayout.Label("Coins: " + coinsCollected);
            GUILayout.Label("Ingredients: " + collectedIngredientsValue);

            GUILayout.Label("Left turns: " + leftTurns);
            GUILayout.Label("Right turns: " + rightTurns);

            GUILayout.Label("Stumbles: " + stumbles);
            GUILayout.Label("Revives: " + revives);
            GUILayout.Label("Phys. traps hit: " + physicalTrapStumbles);
            GUILayout.Label("N-phys. traps hit: " + nonphysicalTrapStumbles);

            GUILayout.EndArea();
        }
    }

    private void RecalculateScore() {
        // The cast applies to distance before doubling. A distance of 12.7 with 5 coins and an
        // ingredient value of 3 gives 12*2+5+3 = 32.
        score = (int)distance*2 + (coinsCollected) + (collectedIngredientsValue);
    }

    private void OnDeath() {
        work = false;
    }

    private void OnRevive() {
        // Incrementing through the property also zeroes distanceNoRevive.
        revives += 1;
        work = true;
    }

    private void OnStart() {
        // Resetting before counting makes every run start from zero, even if the previous run
        // never reached game end.
        Reset();
        work = true;
    }

    private void InitIngredients() {
        int ingredientsCount = Enum.GetNames(typeof (IngredientType)).Length;
        collectedIngredientsByType = new int[ingredientsCount];
    }

    /// <summary>
    /// Counts assigned through their properties zero their distance counters again.
    /// </summary>
    private void Reset() {
        InitIngredients();

        score = 0;
        distance = 0;
        distanceNoStumb = 0;
        distanceNoRevive = 0;
        distanceNoCoins = 0;
        distanceNoIngredients = 0;
        distanceNoCollect = 0;
        coinsCollected = 0;
        collectedIngredientsValue = 0;
        leftTurns = 0;
        rightTurns = 0;
        moveLefts = 0;
        moveRights = 0;
        stumbles = 0;
        revives = 0;
        physicalTrapStumbles = 0;
        nonphysicalTrapStumbles = 0;
    }
}
