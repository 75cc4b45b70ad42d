/*
 * Makes an animal flee once any object tagged "Stone" exists. It runs on the NavMesh to the
 * "hiddenpoint" object and starts the firing sound through the scene's restart component on the
 * first such frame. When it gets within 5 units of that point, it calls restart.GameLost once.
 */
using UnityEngine;
using UnityEngine.AI;

public class FireDetection : MonoBehaviour {

    public GameObject[] Bullets;
    public GameObject hiddenPoint;
    public GameObject status;
    public Animation anim;
    public NavMeshAgent agent;
    public bool gamecomplete;
    public bool fired;

    public float[] speed = { 7, 7.5f, 8.2f, 9.2f, 10 };

    void Start ()
    {

        anim = GetComponentInChildren<Animation>();
        agent = GetComponent<NavMeshAgent>();
        hiddenPoint = GameObject.FindGameObjectWithTag("hiddenpoint");    // hidden position
        status = GameObject.FindGameObjectWithTag("status");

        gamecomplete = false;
      fired=false;
        // The int overload of Random.Range excludes the maximum, so each animal gets a
        // whole-number speed from 5 to 10.
        agent.speed = UnityEngine.Random.Range(5, 11);

    }

    // Update is called once per frame
    void Update ()
    {
        Bullets = GameObject.FindGameObjectsWithTag("Stone");
        if (Bullets.Length > 0)
        {
          
            agent.SetDestination(hiddenPoint.transform.position);
            anim.Play("run");
            // fired keeps SoundAfterFire to the first frame in which a stone is seen.
            if (!fired)
            {
                status.GetComponent<restart>().SoundAfterFire();
                fired = true;
            }
        }

        // A remaining distance of 0 skips agents with no path yet. gamecomplete limits GameLost to
        // one call.
        if (agent.remainingDistance != 0 && agent.pathStatus == NavMeshPathStatus.PathComplete && agent.remainingDistance <= 5 && !gamecomplete)
        {
            gamecomplete = true;
            status.GetComponent<restart>().GameLost();
        }
    }
}
