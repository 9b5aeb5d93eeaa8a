/*
 * Draws the garage HUD with Unity's immediate-mode GUI: credit and XP counters plus three buttons.
 * Rects are laid out on a 1280x800 canvas that is scaled to the real screen each frame. Every
 * button first sends "Click" to the main camera. The arrows then send "fwd" or "Back" to
 * bikeManager, and the back button loads the Menu scene.
 */
using System;
using UnityEngine;

[Serializable]
public class GarageGUI : MonoBehaviour
{
	private float native_width = 1280f;

	private float native_height = 800f;

	public Rect R_ArrowR = new Rect(0f, 0f, 0f, 0f);

	public Rect L_ArrowR = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle L_Arrow;

	public GUIStyle R_Arrow;

	public Rect CreditR = new Rect(0f, 0f, 0f, 0f);

	public Texture2D Credit;

	public Rect XPr = new Rect(0f, 0f, 0f, 0f);

	public Texture2D XP;

	public Rect myXPr = new Rect(0f, 0f, 0f, 0f);

	public GUISkin mySkin;

	public static int myCredits;

	public Rect myCreditsR = new Rect(0f, 0f, 0f, 0f);

	public int TotalXP;

	public GameObject bikeManager;

	public Rect BackR = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle BackStyle;

	public Rect LogoR = new Rect(0f, 0f, 0f, 0f);

	public Texture2D Logo;

	public virtual void Start()
	{
		// TotalXP is read only once, so later changes to "XP" do not show until the scene reloads.
		// A missing key gives 0.
		TotalXP = PlayerPrefs.GetInt("XP");
	}

	public virtual void OnGUI()
	{
		// Maps design space to the screen. For example, 1920x1200 gives 1.5 on both axes, so x=100
		// draws at 150 pixels.
		float rx = Screen.width/native_width;
		float ry = Screen.height/native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, new Vector3(rx, ry, 1f));
		GUI.DrawTexture(CreditR, Credit, ScaleMode.ScaleToFit, true, 0f);
		// customStyles needs at least 9 entries for index 8.
		GUI.Label(myCreditsR, "$ " + myCredits, mySkin.customStyles[8]);
		GUI.DrawTexture(XPr, XP, ScaleMode.ScaleToFit, true, 0f);
		GUI.Label(myXPr, TotalXP.ToString(), mySkin.customStyles[8]);
		if (GUI.Button(R_ArrowR, string.Empty, R_Arrow))
		{
			Camera.main.SendMessage("Click");
			bikeManager.SendMessage("fwd");
		}
		if (GUI.Button(L_ArrowR, string.Empty, L_Arrow))
		{
			Camera.main.SendMessage("Click");
			bikeManager.SendMessage("Back");
		}
		if (GUI.Button(BackR, string.Empty, BackStyle))
		{
			Camera.main.SendMessage("Click");
			MenuGUI.per_show_ads = false;
			Application.LoadLevel("Menu");
		}
	}

	public virtual void Main()
	{
	}
}
