/*
 * Waits until Delay seconds have passed, then dims _light by Down per second and clamps it at
 * zero. Example: with Delay 0.5 and Down 1, intensity 2 reaches zero at 2.5 seconds.
 */
using UnityEngine;

public class csLightIntancityControl : MonoBehaviour {
    public Light _light;
    float _time;
    public float Delay = 0.5f;
    public float Down = 1;
    
	// Update is called once per frame
	void Update () 
    {
        _time += Time.deltaTime;
        if (_time > Delay)
        {
            if (_light.intensity > 0)
            {
                _light.intensity -= Time.deltaTime * Down;
            }
            if (_light.intensity <= 0)
            {
                _light.intensity = 0;
            }
        }
	}
}
