using UnityEngine;
using UnityEngine.AI;

public class CompanionAI : MonoBehaviour
{
    public float walkdistance;
    public float attackdistance;



    public Animator animator;
    public NavMeshAgent agent;
    public Transform Player;
    public GameObject[] enemies;
    /// <summary>
    /// Beyond this distance from the enemy, the companion follows the player.
    /// </summary>
    public float radius = 50.0f;


    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        enemies = GameObject.FindGameObjectsWithTag("human");

    }


    // Update is called once per frame
    void Update()
    {
        // Needs at least one object tagged "human" when Start ran; only the first one found is
        // ever checked or chased. Once it is destroyed it counts as out of reach.
        float dist = enemies[0] ? Vector3.Distance(transform.position, enemies[0].transform.position) : Mathf.Infinity;
        // Read before SetDestination, so it measures last frame's path; Infinity means the
        // distance is not yet known.
        float remaining = agent.remainingDistance;
        if (dist > radius)
        {
            agent.SetDestination(Player.transform.position);
            animator.SetBool("shoot", false);
            if (remaining != Mathf.Infinity && agent.pathStatus == NavMeshPathStatus.PathComplete && agent.remainingDistance <= 5)
            {
                animator.SetBool("walking", false);
                print(" reached");
            }
            else
            {
                animator.SetBool("walking", true);
            }
        }
        else
        {
            agent.SetDestination(enemies[0].transform.position);
            if (remaining != Mathf.Infinity && agent.pathStatus == NavMeshPathStatus.PathComplete && agent.remainingDistance <= 10)
            {
                animator.SetBool("walking", false);
            }
            else
            {
                animator.SetBool("shoot", true);
            }
        }
    }
}
