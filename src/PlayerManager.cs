using UnityEngine;

/// <summary>
/// Shows one rider model at a time and cycles through them.
/// </summary>
public class PlayerManager : MonoBehaviour {

	public Texture2D back;
	
	public GameObject[] PlayerInUse;//Array of gameobjects

    int PlayerToSelect;
	// Use this for initialization
	void Start () 
	{
		// Defaults to 0 when nothing is saved. The saved index must lie inside PlayerInUse.
		PlayerToSelect = PlayerPrefs.GetInt("PlayerIndex");
		PlayerInUse[PlayerToSelect].SetActive(true);
	}
	
	public void fwd()
	{
		// The current model is hidden before the index moves, so only one stays active.
		PlayerInUse[PlayerToSelect].SetActive(false);
		if (PlayerToSelect < PlayerInUse.Length - 1)
		{
			PlayerToSelect++; // Move forward
		}
		else if (PlayerToSelect == PlayerInUse.Length - 1)
		{
			// Wraps from the last rider back to the first. Back wraps the other way.
			PlayerToSelect = 0; // Go back to the first one
		}
		PlayerInUse[PlayerToSelect].SetActive(true);
	}
	
	public void Back()
	{
		PlayerInUse[PlayerToSelect].SetActive(false);
		if (PlayerToSelect > 0)
		{
			PlayerToSelect--; // Move back
		}
		else if (PlayerToSelect == 0)
		{
			PlayerToSelect = PlayerInUse.Length - 1; // Go to the end
		}
		
		PlayerInUse[PlayerToSelect].SetActive(true);
	}
}
