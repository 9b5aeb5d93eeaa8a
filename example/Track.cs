using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The physics of a race, which is the host's part: each released bike rides along the waypoints
/// at a pace of its own, its position, facing and velocity set every frame, and a rider that
/// comes near a trigger zone enters it.
/// </summary>
public static class Track
{
	public static float PlayerPace = 48, RiderPace = 38;
	static readonly Dictionary<GameObject, int> next = new Dictionary<GameObject, int>();
	static readonly HashSet<(GameObject, GameObject)> inside = new HashSet<(GameObject, GameObject)>();

	public static void Ride (float seconds)
	{
		for (int frame = 0; frame < seconds / Host.FrameTime; frame++)
		{
			Step();
			Host.Frames(1);
		}
	}

	static void Step ()
	{
		GameObject container = GameObject.FindGameObjectWithTag("container");
		if (container == null)
			return;
		Transform[] points = container.GetComponentsInChildren<Transform>().Skip(1).ToArray();
		GameObject[] riders = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject[] bikes = riders.Concat(GameObject.FindGameObjectsWithTag("Player")).ToArray();
		for (int i = 0; i < bikes.Length; i++)
		{
			Rigidbody body = bikes[i].rigidbody;
			if (body.isKinematic)
				continue;
			Transform bike = bikes[i].transform;
			if (!next.ContainsKey(bikes[i]))
				next[bikes[i]] = 0;
			Vector3 target = points[next[bikes[i]]].position;
			if (Vector3.Distance(bike.position, target) < 4)
				target = points[next[bikes[i]] = (next[bikes[i]] + 1) % points.Length].position;
			float pace = bikes[i].tag == "Player" ? PlayerPace : RiderPace - i;
			bike.LookAt(target);
			body.velocity = bike.forward * pace;
			bike.position = bike.position + body.velocity * Host.FrameTime * Time.timeScale;
		}
		foreach (GameObject zone in new[] { GameObject.Find("TriggerSpeed"), GameObject.Find("backTrigger") })
			foreach (GameObject rider in riders)
			{
				bool near = Vector3.Distance(zone.transform.position, rider.transform.position) < 6;
				if (near && inside.Add((zone, rider)))
					zone.SendMessage("OnTriggerEnter", rider.GetComponent<Collider>());
				else if (!near)
					inside.Remove((zone, rider));
			}
	}
}
