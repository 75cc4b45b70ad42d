/*
 * Sends an animal toward the "hiddenpoint" object from its first frame and starts the firing sound
 * once through restart1. The animal is removed when it comes within 5 units of that point.
 */
using UnityEngine;
using UnityEngine.AI;

public class FireDetectionRun : MonoBehaviour
{

    public GameObject[] Bullets;
    public GameObject hiddenPoint;
    public GameObject status;
    public Animation anim;
    NavMeshAgent agent;
    public bool gamecomplete;
    public bool fired;

    public float[] speed = { 7, 7.5f, 8.2f, 9.2f, 10 };

    void Start()
    {

        anim = GetComponentInChildren<Animation>();
        agent = GetComponent<NavMeshAgent>();
        hiddenPoint = GameObject.FindGameObjectWithTag("hiddenpoint");    // hidden position
        status = GameObject.FindGameObjectWithTag("status");

        gamecomplete = false;
        fired = false;
        agent.speed = UnityEngine.Random.Range(5, 11);

    }

    // Update is called once per frame
    void Update()
    {
        agent.SetDestination(hiddenPoint.transform.position);
        if (!fired)
        {
            status.GetComponent<restart1>().SoundAfterFire();
            fired = true;
        }

        // A remaining distance of 0 skips frames before a path exists, and gamecomplete keeps this
        // block to a single run before the object is destroyed.
        if (agent.remainingDistance != 0 && agent.pathStatus == NavMeshPathStatus.PathComplete && agent.remainingDistance <= 5 && !gamecomplete)
        {
            gamecomplete = true;
            Destroy(gameObject);
        }
    }
}
