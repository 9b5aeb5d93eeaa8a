using UnityEngine;

public class test : MonoBehaviour {
	
	
	public WheelCollider WheelR;
	public WheelCollider WheelF;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Pushes the rear wheel with torque 5 every frame and holds the front wheel straight.
		WheelR.motorTorque = 5;
		WheelF.steerAngle = 0;
	}
}
