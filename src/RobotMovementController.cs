using UnityEngine;

/// <summary>
/// Moves the marine2 enemy. Every frame its NavMeshAgent heads for the active player form.
/// </summary>
public class RobotMovementController : MonoBehaviour
{
    private NavMeshAgent NavAgent;

    void Start()
    {
        NavAgent = this.gameObject.GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        NavAgent.SetDestination(GameObject.FindWithTag("Player").transform.position);
    }
}
