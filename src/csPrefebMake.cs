/*
 * Spawns MakePrefeb as a child at this position on Start. When DeadTime is positive, each frame
 * schedules that copy's destruction after DeadTime seconds, and once the copy is gone, a new one
 * replaces it.
 */
using UnityEngine;

public class csPrefebMake : MonoBehaviour 
{
	public Transform MakePrefeb;
	Transform _MakePrefeb;
    public float DeadTime;
	
	void Start () 
	{
		_MakePrefeb = Instantiate(MakePrefeb,transform.position,Quaternion.identity);
		_MakePrefeb.transform.parent = transform;
	}

	void Update () 
	{
        if (DeadTime <= 0)
            return;
		if(_MakePrefeb)
		{
			Destroy(_MakePrefeb.gameObject, DeadTime);
		}
        else if (!_MakePrefeb)
        {
            _MakePrefeb = Instantiate(MakePrefeb, transform.position, Quaternion.identity);
            _MakePrefeb.transform.parent = transform;
        }
	}
}
