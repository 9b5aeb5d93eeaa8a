using UnityEngine;

/// <summary>
/// Plays the start animation of a race on its object; flag_active turns true once it has played.
/// </summary>
public class start_animations : MonoBehaviour {
	public static bool flag_active;
	
	void Start () {
		flag_active = false;
		animation.Play();
	}
	
	void Update () {
		if(!animation.isPlaying)
			flag_active = true;
	}
}
