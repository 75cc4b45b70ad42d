using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Animal that charges the "Player"-tagged object once any "Bullet" exists. Coming within 5 units
/// of it loses the level.
/// </summary>
public class FireDetectandAttack : MonoBehaviour {
    
    public GameObject[] Bullets;
    public GameObject hiddenPoint;
    public GameObject status;
    public Animation anim;
    NavMeshAgent agent;
    public bool gamecomplete;
    public bool fired;


    void Start ()
    {

        anim = GetComponentInChildren<Animation>();
        agent = GetComponent<NavMeshAgent>();
        hiddenPoint = GameObject.FindGameObjectWithTag("Player");
        status = GameObject.FindGameObjectWithTag("status");

        gamecomplete = false;
        fired = false;
    }

    // Update is called once per frame
    void Update ()
    {
        Bullets = GameObject.FindGameObjectsWithTag("Bullet");
        if (Bullets.Length > 0)
        {
            agent.SetDestination(hiddenPoint.transform.position);
            agent.speed = 7f;
            anim.Play("run");
            // fired limits the fire sound to the first frame a bullet is seen.
            if (!fired)
            {
                status.GetComponent<restart>().SoundAfterFire();
                fired = true;
            }
        }

        // A remaining distance of 0 keeps an agent with no path yet from counting as arrived.
        // gamecomplete limits GameLost to one call per animal.
        if (agent.remainingDistance != 0 && agent.pathStatus == NavMeshPathStatus.PathComplete && agent.remainingDistance <= 5 && !gamecomplete)
        {
            gamecomplete = true;
            status.GetComponent<restart>().GameLost();
        }
    }
}
