using UnityEngine;

/// <summary>
/// The player's bike: throttle on the rear wheel, steering on the front one by tilt or touch, and
/// the waypoints and laps counted as the AI riders count theirs, so that myPosition can rank them.
/// </summary>
public class MotoBike_01 : MonoBehaviour {
	/// <summary>
	/// "Sensor" steers by tilting, an empty string by touch. MenuGUI writes it.
	/// </summary>
	public static string Controls = "Sensor";
	public static float mySpeed;
	
	public WheelCollider WheelF;
	public WheelCollider WheelR;
	public float Torque = 40;
	public float SteerAngle = 20;
	public float changer = 8; // the same reach radius as the AI riders
	public int myWayPoint;
	
	Transform[] waypoints;
	int currentWaypoint;
	int lap = 1;
	bool auto;
	
	void Start () {
		waypoints = AI_Bike.GetWaypoints(GameObject.FindGameObjectWithTag("container"));
		SendMessage("Getlaps", lap);
	}
	
	void Update () {
		mySpeed = rigidbody.velocity.magnitude;
		Vector3 tr = AI_Bike.Toward(transform, waypoints[currentWaypoint]);
		
		float steer = 0;
		if(auto)
			steer = tr.x / tr.magnitude;
		else if(Controls == "Sensor")
			steer = Input.acceleration.x;
		else
			foreach(Touch touch in Input.touches)
				steer = touch.position.x < Screen.width / 2 ? -1 : 1;
		WheelR.motorTorque = Torque;
		WheelF.steerAngle = SteerAngle * steer;
		
		// Passing the last waypoint and starting again at the first adds a lap; myPosition ends the
		// race at lap 3.
		if(tr.magnitude < changer)
		{
			currentWaypoint++;
			myWayPoint++;
			SendMessage("GetCheckpoits", myWayPoint);
			if(currentWaypoint >= waypoints.Length)
			{
				currentWaypoint = 0;
				lap++;
				SendMessage("Getlaps", lap);
			}
		}
	}
	
	/// <summary>
	/// Sent by myPosition after the finish: the bike rides on toward its waypoints by itself.
	/// </summary>
	void Auto () {
		auto = true;
	}
}
