using UnityEngine;

[System.Serializable]
public class backTrigger : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	/// <summary>
	/// Only objects tagged Enemy get StopNow; other colliders are ignored.
	/// </summary>
	public virtual void OnTriggerEnter (Collider other) {
		if(other.collider.tag == "Enemy")
			other.SendMessage("StopNow");
	}
}
