using UnityEngine;

[System.Serializable]
public class TriggerSpeed : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	/// <summary>
	/// SendMessage needs a receiver on the enemy object, else Unity logs an error.
	/// </summary>
	public virtual void OnTriggerEnter (Collider other) {
		if(other.collider.tag == "Enemy")
		{
			other.SendMessage("Turn", 1);
			other.SendMessage("Speed", 0);
		}
	}
}
