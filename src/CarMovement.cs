/*
 * Drives a NavMeshAgent around a closed loop of waypoint objects. Start aims it at the first
 * waypoint. Each frame Update measures the straight-line distance to the current waypoint,
 * advances the index (wrapping from the last back to 0) once that distance drops below Stop, and
 * re-sends the destination.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class CarMovement : MonoBehaviour
{
    public GameObject[] wayPoints;
    private Transform thisTransform;
    private int playerindex;

    public float Stop;
    private int wayPointIndex;
    private NavMeshAgent NavAgent;
    public float rotationSpeed = 3f;

    // Start is called before the first frame update
    void Start()
    {
        NavAgent = this.gameObject.GetComponent<NavMeshAgent>();

        NavAgent.SetDestination(wayPoints[wayPointIndex].transform.position);
        thisTransform = transform;
        wayPointIndex = 0;
    }

    // Update is called once per frame
    void Update()
    {
        float distance = Vector3.Distance(thisTransform.position, wayPoints[wayPointIndex].transform.position);
        // Example with three waypoints: the index runs 0, 1, 2, 0. If the agent never gets closer
        // than Stop, the index never advances.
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

        else {
            NavAgent.SetDestination(wayPoints[wayPointIndex].transform.position);
               

        }

    }
}
