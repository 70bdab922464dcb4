/*
 * Demo helpers for particle effects. Some pick a random rotation or direction once in Start.
 * Others rotate or move their transform every frame, scaled by Time.deltaTime so that speeds are
 * per second. Two remove an effect: one when its particle systems are no longer alive, the other
 * when it has no children left. CFX_ShurikenThreadFix keeps emission off for one frame after
 * enabling, then restarts its systems.
 */
using System.Collections;
using UnityEngine;

public class CFX_Demo_RandomDir : MonoBehaviour
{
    public Vector3 min = new Vector3(0,0,0);
    public Vector3 max = new Vector3(0,360,0);

    void Start()
    {
        transform.eulerAngles=new Vector3(Random.Range(min.x,max.x),Random.Range(min.y,max.y),Random.Range(min.z,max.z));
    }
}
public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public float speed = 30.0f;
    public bool gravity;
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    private Vector3 dir;

    void Start()
    {
        // Each component starts as an angle in 0..360 and the vector is normalized to length 1.
        // Scale then keeps only the axis components, so with the default axis (0,0,1) dir becomes
        // (0,0,z). baseDir is added last.
        dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;
        dir.Scale(axis);
        dir += baseDir;
    }

    void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);

        if (gravity)
        {
            transform.Translate(Physics.gravity * Time.deltaTime);
        }
    }
}
public class CFX_Demo_RotateCamera : MonoBehaviour
{
    /// <summary>
    /// Static, so one assignment pauses or resumes every camera rotator at once.
    /// </summary>
    public static bool rotating = true;

    public Transform rotationCenter;
    public float speed = 30.0f;

    void Update()
    {
        if (rotating)
        {
            transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
        }
    }
}


public class CFX2_AutoRotate : MonoBehaviour {

    public Vector3 speed = new Vector3(0f, 40f, 0f);

    void Update () {

        transform.Rotate(speed * Time.deltaTime);

    }
}
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour

{
    public bool OnlyDeactivate;


    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive ()
    {
        while(true) {
            // Checks twice a second rather than every frame; IsAlive(true) also counts child
            // particle systems.
            yield return new WaitForSeconds(0.5f);
            if(!GetComponent<ParticleSystem>().IsAlive(true))
            {
                if(OnlyDeactivate)
                {
                    gameObject.SetActive(false);
                }
                else
                    GameObject.Destroy(gameObject);
                break;
            }
        }
    }

}
public class CFX_AutoRotate : MonoBehaviour
{
    public Vector3 rotation;
    public Space space = Space.Self;

    void Update()
    {
        if (space == Space.World)
        {
            transform.Rotate(rotation * Time.deltaTime, Space.World);
        }
        else
        {
            transform.Rotate(rotation * Time.deltaTime, Space.Self);
        }
    }
}

public class CFX_AutodestructWhenNoChildren : MonoBehaviour
{
    void Update()
    {
        // Checked every frame, so an object that starts with no children is destroyed on its first
        // Update.
        if (transform.childCount == 0)
            GameObject.Destroy(gameObject);
    }
}

public class CFX_ShurikenThreadFix : MonoBehaviour {

    ParticleSystem[] systems;

    void OnEnable()
    {
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach (var ps in systems)
        {
            ps.enableEmission = false;
        }
        // Emission stays off until WaitFrame resumes one frame later and turns it back on;
        // Play(true) restarts the child systems too.
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame()
    {
        yield return null;

        foreach (var ps in systems)
        {
            ps.enableEmission = true;
            ps.Play(true);
        }
    }

}
