using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each beam hit on this object takes 10 off the shared health slider.
/// </summary>
public class DamageController : MonoBehaviour
{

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

        if (c.gameObject.tag == "Beam")
        {
            GameObject.FindWithTag("Slider").GetComponent<Slider>().value -= 10;

        }
    }
}
