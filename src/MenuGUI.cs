/*
 * Runs the main menu as panels drawn with Unity's immediate-mode GUI on a 1280x800 canvas scaled
 * to the screen. Boolean flags choose which panels OnGUI draws. Button handlers and the Escape key
 * in Update flip those flags, while other buttons load scenes, open external pages, or store the
 * control scheme in both PlayerPrefs and the static MotoBike_01.Controls. Quitting goes through
 * showAdAndExit, which creates an AdmobInterstitial object and starts a coroutine that ends the
 * application after a delay.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// Static, so other scenes can set it before the menu loads. Start clears it.
	/// </summary>
	public static bool per_show_ads;

	public static int ads_looper1 = 1;

	public static bool is_posted = true;

	private bool isCustom;

	/// <summary>
	/// Panel flags. OnGUI tests them one after another in a single pass, so a flag set by a button
	/// in an earlier block makes a later block draw in that same pass.
	/// </summary>
	private bool isMain = true;

	private bool isControls;

	private bool isCareer;

	private bool ShowDialog;

	private bool show_dialogue2;

	private float native_width = 1280f;

	private float native_height = 800f;

	public Rect QuickR = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle QuickStyle;

	public Rect CareerR = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle CareerStyle;

	public Rect CustomR = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle CustomStyle;

	public Rect ControlsR = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle ControlsStyle;

	public Rect PlayerR = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle PlayerStyle;

	public Rect BikeR = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle BikeStyle;

	public GUIStyle SensorStyle;

	public GUIStyle TouchStyle;

	public Rect BackR = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle BackStyle;

	public Rect TrackR = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle Track1Style;

	public Rect ExitR = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle Exit;

	public Rect LogoR = new Rect(0f, 0f, 0f, 0f);

	public Texture2D Logo;

	public GUIStyle LeaderBoard;

	public Rect LeaderBoardR = new Rect(0f, 0f, 0f, 0f);

	public GameObject PlayServices;

	public GUIStyle MoreGames;

	public Rect MoreGamesR = new Rect(0f, 0f, 0f, 0f);

	public Texture2D Dialog;

	public Rect DialogR = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle YesStyle;

	public Rect YesR = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle NoStyle;

	public Rect NoR = new Rect(0f, 0f, 0f, 0f);

	public GameObject fb_obj;

	public GUIStyle fb;

	public Rect fbR = new Rect(0f, 0f, 100f, 100f);

	public GUIStyle google;

	public Rect googleR = new Rect(0f, 0f, 250f, 100f);

	public GUIStyle gp;

	public Rect gpR = new Rect(0f, 0f, 250f, 100f);

	public Texture2D Dialog2;

	public GUISkin myskin;

	public Rect dia_labelR = new Rect(0f, 0f, 0f, 0f);

	public Rect google1R = new Rect(0f, 0f, 250f, 100f);

	public Rect label2 = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle rate_us;

	public Rect rate_usR = new Rect(0f, 0f, 250f, 100f);

	public Rect likeusR = new Rect(0f, 0f, 250f, 100f);

	public Texture2D logo1;

	public Rect logo1R;

	public Rect MultiR;

	public GUIStyle MultiStyle;

	public virtual void OnEnable()
	{
		GameObject adObject = new GameObject();
		// The string form of AddComponent looks up the type by name at run time. A new object is
		// created each time the menu is enabled.
		adObject.AddComponent("AdmobInterstitial");
	}

	public virtual void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		GameObject lobby = GameObject.Find("Lobby");
		Destroy(lobby);
		// Each menu start resets the scheme to Sensor, both in memory and in PlayerPrefs, which
		// overrides an earlier touch choice.
		MotoBike_01.Controls = "Sensor";
		PlayerPrefs.SetString("Controls", "Sensor");
		if (per_show_ads)
		{
			per_show_ads = false;
		}
	}

	public virtual void Update()
	{
		// Escape goes back one level: from the main panel it opens the exit dialog, and from
		// either dialog it returns to main. In the Custom or Controls panels no branch matches, so
		// Escape does nothing there.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (isMain)
			{
				isMain = false;
				ShowDialog = true;
			}
			else if (show_dialogue2)
			{
				show_dialogue2 = false;
				isMain = true;
			}
			else if (ShowDialog)
			{
				ShowDialog = false;
				isMain = true;
			}
		}
	}

	public virtual void OnGUI()
	{
		float rx = Screen.width/native_width;
		float ry = Screen.height/native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, new Vector3(rx, ry, 1f));
		if (isMain)
		{
			if (GUI.Button(MultiR, string.Empty, MultiStyle))
			{
				Application.LoadLevel("Lobby");
			}
			GUI.DrawTexture(LogoR, Logo);
			GUI.DrawTexture(logo1R, logo1);
			if (GUI.Button(fbR, string.Empty, fb))
			{
				Application.OpenURL("https://www.facebook.com/examplestudiogames");
			}
			if (GUI.Button(QuickR, string.Empty, QuickStyle))
			{
				Camera.main.SendMessage("Click");
				isMain = false;
				Application.LoadLevel("TrackSelection");
			}
			if (GUI.Button(CustomR, string.Empty, CustomStyle))
			{
				Camera.main.SendMessage("Click");
				// The isCustom block follows this one, so the Custom panel is also drawn in this
				// same pass.
				isCustom = true;
				isMain = false;
			}
			if (GUI.Button(ControlsR, string.Empty, ControlsStyle))
			{
				Camera.main.SendMessage("Click");
				isControls = true;
				isMain = false;
			}
			if (GUI.Button(MoreGamesR, string.Empty, MoreGames))
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio-3D");
			}
		}
		if (isCustom)
		{
			GUI.DrawTexture(LogoR, Logo);
			if (GUI.Button(PlayerR, string.Empty, PlayerStyle))
			{
				Camera.main.SendMessage("Click");
				Application.LoadLevel("PlayerSelection");
			}
			if (GUI.Button(BikeR, string.Empty, BikeStyle))
			{
				Camera.main.SendMessage("Click");
				Application.LoadLevel("Garage");
			}
			if (GUI.Button(BackR, string.Empty, BackStyle))
			{
				Camera.main.SendMessage("Click");
				// The main block has already run in this pass, so the main panel reappears on the
				// next pass.
				isMain = true;
				isCustom = false;
			}
		}
		if (isControls)
		{
			GUI.DrawTexture(LogoR, Logo);
			if (GUI.Button(PlayerR, string.Empty, SensorStyle))
			{
				Camera.main.SendMessage("Click");
				MotoBike_01.Controls = "Sensor";
				PlayerPrefs.SetString("Controls", "Sensor");
				isMain = true;
				isControls = false;
			}
			if (GUI.Button(BikeR, string.Empty, TouchStyle))
			{
				Camera.main.SendMessage("Click");
				// The touch-styled button clears the stored scheme; only Sensor is written as a
				// name.
				MotoBike_01.Controls = string.Empty;
				PlayerPrefs.SetString("Controls", string.Empty);
				isMain = true;
				isControls = false;
			}
			if (GUI.Button(BackR, string.Empty, BackStyle))
			{
				Camera.main.SendMessage("Click");
				isMain = true;
				isControls = false;
			}
		}
		// The exit dialog opened by Escape. Yes opens the store page and returns to main, and No
		// quits after an ad. The last two buttons open external pages without closing the dialog.
		if (ShowDialog)
		{
			GUI.DrawTexture(DialogR, Dialog2);
			// customStyles needs at least 11 entries for index 10.
			GUI.Label(label2, "Do You Want to Check out" + "\n" + "More Games", myskin.customStyles[10]);
			if (GUI.Button(YesR, string.Empty, YesStyle))
			{
				Camera.main.SendMessage("Click");
				isMain = true;
				ShowDialog = false;
				Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio-3D");
			}
			if (GUI.Button(NoR, string.Empty, NoStyle))
			{
				Camera.main.SendMessage("Click");
				showAdAndExit();
			}
			if (GUI.Button(likeusR, string.Empty, fb))
			{
				Application.OpenURL("https://www.facebook.com/examplestudiogames");
			}
			if (GUI.Button(rate_usR, string.Empty, rate_us))
			{
				Application.OpenURL("market://details?id=com.examplestudio.cityracer");
			}
		}
		if (show_dialogue2)
		{
			GUI.DrawTexture(DialogR, Dialog2);
			GUI.Label(dia_labelR, "Sign in To See Leaderboard", myskin.customStyles[10]);
			if (GUI.Button(google1R, string.Empty, google))
			{
				Camera.main.SendMessage("Click");
				// SendMessage delivers SignIn to the assigned PlayServices object, which must have
				// a method of that name.
				PlayServices.SendMessage("SignIn");
				show_dialogue2 = false;
				isMain = true;
			}
		}
	}

	public virtual void show()
	{
	}

	public virtual void showAdAndExit()
	{
		// A fresh ad object is created, and the quit is deferred through the coroutine instead of
		// happening at once.
		GameObject adObject = new GameObject();
		adObject.AddComponent("AdmobInterstitial");
		StartCoroutine_Auto(exit1());
	}

	public virtual IEnumerator exit1()
	{
		// WaitForSeconds counts scaled time, so the delay stretches if Time.timeScale is lowered
		// and never ends at zero.
		yield return new WaitForSeconds(3f);
		Application.Quit();
	}

	public virtual void Main()
	{
	}
}
