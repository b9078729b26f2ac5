/*
 * Patrols an enemy NavMeshAgent around looping waypoints and diverts it toward the player while
 * the player is within AttackRange. The static playerindex, set by GameManager when the player
 * changes form, picks which PlayerTransform entry to chase. Every instance shares that index, and
 * each instance's Start resets it to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MovetoWayPoint : MonoBehaviour
{

    public GameObject[] wayPoints;
    private Transform thisTransform;
    public Transform[] PlayerTransform;
    public static int playerindex; 

    public float Stop;
    private int wayPointIndex;
    private NavMeshAgent NavAgent;
    public float rotationSpeed = 3f;

    public float AttackRange = 50;
    // Start is called before the first frame update
    void Start()
    {
        NavAgent = this.gameObject.GetComponent<NavMeshAgent>();

        NavAgent.SetDestination(wayPoints[wayPointIndex].transform.position);
        thisTransform = transform;
        wayPointIndex = 0;
        playerindex = 0;
    }

    // Update is called once per frame
    void Update()
    {


        Debug.Log("player distance and index number" + playerindex);
        float distance = Vector3.Distance(thisTransform.position, wayPoints[wayPointIndex].transform.position);
        float PlayerDistance = Vector3.Distance(thisTransform.position, PlayerTransform[playerindex].position);

        // Reaching a waypoint takes precedence over chasing. The index advances and wraps even
        // with the player in range, and the chase resumes on the next frame.
        if (distance < Stop)
        {
           
            if (wayPointIndex < wayPoints.Length - 1)
            {
                wayPointIndex++;
            }
            else
            {
                wayPointIndex = 0;
            }
            NavAgent.SetDestination(wayPoints[wayPointIndex].transform.position);
        }
        else if (PlayerDistance < AttackRange)
        {
        
            NavAgent.SetDestination(PlayerTransform[playerindex].position);
        }

        else
        {
            NavAgent.SetDestination(wayPoints[wayPointIndex].transform.position);
        }

    }
}
