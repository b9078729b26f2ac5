using UnityEngine;

/// <summary>
/// Empty behaviour; attaching it changes nothing at runtime.
/// </summary>
public class csAnimationPlay : MonoBehaviour {
	
	// Update is called once per frame
	void Update () 
    {
	}
}
