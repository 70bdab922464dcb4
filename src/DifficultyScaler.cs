/*
 * Raises difficulty over time: while work is true, scale grows from 0 to 1 each frame and drives
 * both the character's speed and PrefabPlacer's empty-hallway interval. Game start and run start
 * turn growth on, death pauses it without losing progress, and game end resets scale to 0. The
 * growth rate comes from CharacterStats, so agility slows it.
 */
using UnityEngine;

public class DifficultyScaler : MonoBehaviour
{
    public static DifficultyScaler instance;
    
    public float scale;
    public float currentSpeed;

    public int easiestEmptyHallwaysInterval;
    public int hardestEmptyHallwaysInterval;
    
    public bool work;

    public float scalingSpeed = 0.05f;
    public float initScallingSpeed = 0.05f;
    public float maxSpeed = 16;
    public float minSpeed = 4;

    public static float Scale
    {
        get
        {
            if (instance != null)
                return instance.scale;
            else
                return 0;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start() {
        GameManager.instance.OnGameStarted += OnReviveEnded;
        GameManager.instance.OnGameEnded += Reset;
        CharacterController.instance.OnDeath += OnDeath;
        CharacterController.instance.OnRunStart += OnReviveEnded;
        CharacterController.instance.OnRunStart += UpdateScallingSpeed;
        UpdateScallingSpeed();
        work = false;
    }

    private void Update()
    {
        if(work)
        {
            currentSpeed = GetSpeed();
            CharacterController.instance.speed = currentSpeed;

            // Example: a scalingSpeed of 0.004 per second takes scale from 0 to 1 in 250 seconds,
            // after which speed stays at maxSpeed.
            scale += scalingSpeed * Time.deltaTime;
            scale = Mathf.Clamp(scale, 0, 1);

            PrefabPlacer.instance.emptyHallwaysInterval = GetEmptyHallwaysInterval();
        }
    }

    private void OnGUI() {
    }

    private void OnDeath()
    {
        work = false;
    }
    private void OnReviveEnded()
    {
        work = true;
    }
    private void Reset()
    {
        scale = 0;
        work = false;
    }
    private void UpdateScallingSpeed()
    {
        scalingSpeed = CharacterStats.instance.GetScalingSpeed();
        // 0.05 from CharacterStats becomes 0.004 per second after dividing by 12.5.
        scalingSpeed /= 12.5f;
    }

    private float GetSpeed()
    {
        return (maxSpeed - minSpeed) * scale + minSpeed;
    }
    private int GetEmptyHallwaysInterval()
    {
        // Interpolated from easiest to hardest as scale rises, then truncated toward zero by the
        // int cast.
        return (int)((hardestEmptyHallwaysInterval - easiestEmptyHallwaysInterval) * scale + easiestEmptyHallwaysInterval);
    }
}
