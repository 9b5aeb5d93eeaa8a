using UnityEngine;

/// <summary>
/// Puts the saved credits into the balance that GarageGUI shows, when the scene starts and after
/// each purchase.
/// </summary>
public class CreditManager : MonoBehaviour {

	void Start () {
		UpdateCredits();
	}
	
	public void UpdateCredits () {
		GarageGUI.myCredits = PlayerPrefs.GetInt("Credits");
	}
}
