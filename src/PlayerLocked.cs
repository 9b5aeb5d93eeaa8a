/*
 * Handles one rider on a selection screen and keeps its lock state in PlayerPrefs under the key
 * PlayerName. While show is true it draws a lock, a price tag and a buy button. Buying with enough
 * stored Credits unlocks the rider, deducts the price and refreshes CreditManager. Once the rider
 * is unlocked, the same rectangle becomes a select button that saves playerIndex and loads the
 * Menu scene.
 */
using UnityEngine;

public class PlayerLocked : MonoBehaviour {

	public string PlayerName = string.Empty;
	public int PlayerPrice;
	public int playerIndex;
	
	public bool locked = false;
	public bool show = false;
	
	public Rect SelectR = new Rect(0,0,0,0);
	public GUIStyle SelectStyle;
	public GUIStyle BuyStyle;
	
	public Rect LockR = new Rect(0,0,0,0);
	public Texture2D Lock;
	
	public Rect PriceTagR = new Rect(0,0,0,0);
	public Texture2D PriceTag;
	
	private float native_width = 1280;
	private float native_height = 800;
	
	public Rect PriceR = new Rect(0,0,0,0);//rectangle to display price text
	
	public GUISkin mySkin;
	
	public int TotalCredits;
	
	public GameObject creditManager;
	
	public Texture2D back;
	
	
	// Use this for initialization
	void Start () {
		show = true;
		creditManager = GameObject.Find("CreditManager");
		
		TotalCredits = PlayerPrefs.GetInt("Credits");
		
		// "Player_1" is written as unlocked on every start, so that rider is always selectable.
		if(PlayerName == "Player_1")
		{
			PlayerPrefs.SetString(PlayerName,"Unlocked");	
		}
		
		// A missing key is saved as "Locked". Any stored value other than "Locked" or "Unlocked"
		// leaves locked at its field value and show true.
		if(string.IsNullOrEmpty(PlayerPrefs.GetString(PlayerName)))
		{
			PlayerPrefs.SetString(PlayerName,"Locked");
			locked = true;
			show = true;
		}
		else if(PlayerPrefs.GetString(PlayerName) == "Locked")
		{
			locked = true;
			show = true;
		}
		else if(PlayerPrefs.GetString(PlayerName) == "Unlocked")
		{
			locked = false;	
			show = false;
		}
	}
	
	void OnGUI()
	{
		float rx = Screen.width / native_width;
    	float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1)); 
				
		
		if(show)
		{
			GUI.DrawTexture(LockR,Lock);
			GUI.DrawTexture(PriceTagR,PriceTag);
			GUI.Label(PriceR,"$ " + PlayerPrice.ToString(),mySkin.customStyles[7]);
			
			
			if(GUI.Button(SelectR,string.Empty,BuyStyle)) 
			{
				TotalCredits = PlayerPrefs.GetInt("Credits");
				
				// Credits are read again from PlayerPrefs at click time instead of using the value
				// cached in Start. For example, 1000 credits and a price of 600 leave 400 stored.
				if((TotalCredits >= PlayerPrice) && locked)
				{
					Camera.main.SendMessage("Buy");
					PlayerPrefs.SetString(PlayerName,"Unlocked");
					int  temp_credit = TotalCredits - PlayerPrice;
					PlayerPrefs.SetInt("Credits",temp_credit);
					locked = false;
					
					creditManager.GetComponent<CreditManager>().UpdateCredits();
					show = false;
				}
				else
				{
					Camera.main.SendMessage("Click");	
				}
			}
		}
		
		if(show == false && GUI.Button(SelectR,string.Empty,SelectStyle))
		{
			
			if(locked == false)
			{
				Camera.main.SendMessage("Click");
				
				PlayerPrefs.SetInt("PlayerIndex",playerIndex);
				PlayerIndex.myIndex = playerIndex;
				MenuGUI.per_show_ads = false;
				Application.LoadLevel("Menu");	
			}
		}
	}
}
