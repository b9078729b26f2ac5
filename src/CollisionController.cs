using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Goes on an enemy. A hit from the player or a beam kills it, and only a hit from the player body
/// costs health.
/// </summary>
public class CollisionController : MonoBehaviour
{
  
    public GameObject[] explosion;
  
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter(Collision c)
    {

        Debug.Log("MiniGun Collideer ");

        // The agent is switched off at the first hit, so a dying enemy takes no second hit.
        if ((c.gameObject.tag == "Player" || c.gameObject.tag == "Beam") && gameObject.GetComponent<NavMeshAgent>().enabled)
        {
            Debug.Log("MiniGun Collideer after condetion ");
            // Only the first entry of explosion is ever spawned.
            Instantiate(explosion[0], transform.position, transform.rotation);
            // The enemy named marine2 moves with RobotMovementController and has a death
            // animation. All other enemies patrol with MovetoWayPoint.
            if (this.gameObject.name == "marine2")
            {
                gameObject.GetComponent<RobotMovementController>().enabled = false;
                gameObject.GetComponent<Animation>().Play("death2");
            }
            else
            {
                gameObject.GetComponent<MovetoWayPoint>().enabled = false;
            }
            // Movement stops here so the enemy stays still during the 0.5 s before it is
            // destroyed.
            gameObject.GetComponent<NavMeshAgent>().enabled = false;
            Destroy(gameObject, 0.5f);
            if (c.gameObject.tag == "Player")
            {

                // Costs the player 20 health. GameManager ends the level once the slider drops
                // below 1.
                GameObject.FindWithTag("Slider").GetComponent<Slider>().value -= 20;
            }
            Debug.Log("Destroy");
        }
    }


}
