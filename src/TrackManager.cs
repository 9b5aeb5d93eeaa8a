/*
 * Rotates through the TrackInUse objects as a wrap-around carousel. fwd and Back hide the object
 * at TrackToSelect, step the index by one and show the new object. Start only resets the index.
 */
using UnityEngine;

[System.Serializable]
public class TrackManager : MonoBehaviour {
	
	public GameObject[] TrackInUse;
	public int TrackToSelect;

	// Use this for initialization
	public virtual void Start () {
	    TrackToSelect = 0;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void fwd () {
		TrackInUse[TrackToSelect].SetActive(false);
		// With three tracks, index 2 wraps to 0 going forward.
		if(TrackToSelect < TrackInUse.Length - 1)
			TrackToSelect++;
		else if(TrackToSelect == TrackInUse.Length - 1)
			TrackToSelect = 0;
		TrackInUse[TrackToSelect].SetActive(true);
	}
	
	public virtual void Back () {
		TrackInUse[TrackToSelect].SetActive(false);
		if(TrackToSelect > 0)
			TrackToSelect--;
		else if(TrackToSelect == 0)
			TrackToSelect = TrackInUse.Length - 1;
		TrackInUse[TrackToSelect].SetActive(true);
	}
}
