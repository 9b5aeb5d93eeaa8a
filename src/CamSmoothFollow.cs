using UnityEngine;

public class CamSmoothFollow : MonoBehaviour 
{
	public GameObject Bike;
	public Transform target;
	public float distance = 10;
	public float height = 5;
	public float targetHeightRatio = 0.5f;
	public float heightDamping = 2;
	public float rotationDamping = 3;

	/// <summary>
	/// Snaps the camera onto the target so the damping starts from the bike and not from the
	/// camera's scene position.
	/// </summary>
	void OnEnable () 
	{
		transform.position = target.position;
		// The bike is found by name, so the scene must contain "MotoEnemy_A".
		Bike = GameObject.Find("MotoEnemy_A");
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// LateUpdate is called once per frame
	void LateUpdate () 
	{
		// Camera stays still while there is no target or the target is inactive.
		if (!target || !target.active)
			return;
		
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Placed distance behind along the damped yaw only. The height is then replaced by the
		// damped value.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		transform.LookAt(target.position + Vector3.up * height * targetHeightRatio );
	}
	
	void Lost()
	{
		target = Bike.transform;
		Bike.SendMessage("Win");
	}
	
	/// <summary>
	/// Every Enemy-tagged object needs an AudioSource. Its engine sound is switched off.
	/// </summary>
	void change_target()
	{
		target = Bike.transform;
		GameObject[] enemies;
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in enemies)
        {
			AudioSource engine_sound = (AudioSource)enemy.GetComponent("AudioSource");
            engine_sound.enabled = false;
        }
		
	}
	
}
