/*
 * Drives the player's race HUD and results. Each frame it ranks the player against the
 * Enemy-tagged bikes by comparing stored distances, runs the race timer, and at lap 3 switches to
 * the finish and stats screens. On finishing it saves XP, credits and a best time to PlayerPrefs.
 * OnGUI draws the HUD, the pause menu and the standings on a 1280x800 canvas scaled to the screen.
 * Lap and checkpoint counts arrive through the GetCheckpoits and Getlaps messages, and pause state
 * is shared through the static isDone flag and Time.timeScale.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class myPos : MonoBehaviour {
	public static int ads_looper;
	public int Position;
	public int myLap;
	public int myCheckpoints;
	
	int total_players = 6;
	/// <summary>
	/// pos_sys is the number of racers in the standings, one more than total_players. Position
	/// counts down from it.
	/// </summary>
	int pos_sys = 7;
	
	/// <summary>
	/// Compared in calculate_position: each bike_distance below myBikeDist counts as a bike the
	/// player is ahead of.
	/// </summary>
	int myBikeDist;
	int[] bike_distance;
	GameObject[] Bikes;
	/// <summary>
	/// Sized to total_players, so Start needs at most six Enemy-tagged objects in the scene.
	/// </summary>
	AI_Bike[] bike_aiscripts;
	
	public GameObject anim;
	int counter;
	int last_pos;
	/// <summary>
	/// True while the overtake animation is playing, which blocks a new one from starting.
	/// </summary>
	bool flag_anim;
	
	/// <summary>
	/// Holds one name per place, filled once by read_names when the race ends.
	/// </summary>
	string[] selected_names;
	bool flag_finished;
	
	/// <summary>
	/// Virtual resolution that every GUI Rect below is authored in.
	/// </summary>
	float native_width = 1280;
	float native_height = 800;
	public Rect r1 = new Rect(0,0,0,0);
	public Rect r2 = new Rect(0,0,0,0);
	public Rect r3 = new Rect(0,0,0,0);
	public Rect r4 = new Rect(0,0,0,0);
	public Rect r5 = new Rect(0,0,0,0);
	
	public GUISkin mySkin;
	
	public string[] Names;
	public Texture2D PosTex;
	public Rect PosR = new Rect(0,0,0,0);
	public Texture2D LapsTex;
	public Rect LapsR = new Rect(0,0,0,0);
	public Texture2D Speedometer;
	public Rect SMR = new Rect(0,0,0,0);
	public GUIStyle PauseStyle;
	public Rect PauseButtonR = new Rect(0,0,0,0);
	public bool show = true;
	
	public float timecount;
	float starttime;
	string timeCounter = string.Empty;
	public long TimeMiliSec;
	public bool start;
	public Texture2D FinishTex;
	public Rect FinishR = new Rect(0,0,0,0);
	
	public bool FinishDone;
	/// <summary>
	/// Static, so other scripts can read it; it is true while the game is paused or the race is
	/// finished.
	/// </summary>
	public static bool isDone;
	
	public Rect StatsR = new Rect(0,0,0,0);
	public Texture2D StatsTex;
	public Rect Pos1R = new Rect(0,0,0,0);
	public Rect Pos2R = new Rect(0,0,0,0);
	public Rect Pos3R = new Rect(0,0,0,0);
	public Rect Pos4R = new Rect(0,0,0,0);
	public Rect[] final_posR;
	public Rect myRect = new Rect(0,0,0,0);
	
	public Rect SpeedR = new Rect(0,0,0,0);
	public Texture2D SpeedTex;
	public Rect RestartR = new Rect(0,0,0,0);
	public GUIStyle RestartStyle;
	public Rect ContinueR = new Rect(0,0,0,0);
	public GUIStyle ContinueStyle;
	
	public Texture2D PausedTex;
	public bool showPause;
	public Rect ResumeR = new Rect(0,0,0,0);
	public GUIStyle ResumeStyle;
	public Rect Restart2R = new Rect(0,0,0,0);
	public GUIStyle Restart2Style;
	public Rect MainMenuR = new Rect(0,0,0,0);
	public GUIStyle MainMenuStyle;
	public Rect QuitR = new Rect(0,0,0,0);
	public GUIStyle QuitStyle;
	
	public int TotalMoney;
	public int TotalXP;
	/// <summary>
	/// AddPoints reads entries 0 to 2 for first to third place; nothing in this class assigns them.
	/// </summary>
	public static int[] myXp;
	public static int[] myMoney;
	/// <summary>
	/// Update calls AddPoints every frame after lap 3, and this flag limits the rewards to a single
	/// grant.
	/// </summary>
	public bool once = true;
	
	public GameObject PlayServices;
	
	public GameObject fb_obj;
	public GUIStyle fb;
	private Rect fbR = new Rect(499.9f, 545.3f, 256.2f, 103.7f);
	
	/// <summary>
	/// Starts at 1 so the first overtake plays the animation; after that only every other overtake
	/// plays it.
	/// </summary>
	private int flag_anim_counter = 1;
	
	// Use this for initialization
	public virtual void Start () {
		int bike_index = PlayerPrefs.GetInt("BikeIndex");
		// Scales the speed readout, e.g. BikeIndex 2 gives 1.8 + 0.14 = 1.94.
		factor = 1.8f+(bike_index*0.07f);

		anim = GameObject.FindGameObjectWithTag("anim_player");
		// Starting in last place lets the first gained position count as an overtake.
		last_pos = pos_sys;
		
		bike_aiscripts = new AI_Bike[total_players];
		bike_distance = new int[total_players];
		selected_names = new string[pos_sys];
		
		Bikes = GameObject.FindGameObjectsWithTag("Enemy");
		int count=0;
		foreach(GameObject bike in Bikes)
		{
			bike_aiscripts[count] = (AI_Bike)bike.GetComponent("AI_Bike");
			count++;
		}
		TotalXP = PlayerPrefs.GetInt("XP");
		TotalMoney = PlayerPrefs.GetInt("Credits");
		
		// The timer starts only after the 4-second countdown delay in startTime.
		StartCoroutine(startTime());
		isDone = false;
		FinishDone = false;
	}
	
	// Update is called once per frame
	public virtual void Update () {  
		if(Application.platform == RuntimePlatform.Android)
		{
			// The Android back key opens the same pause state as the pause button, but not after
			// the finish.
			if(Input.GetKeyDown(KeyCode.Escape) && !FinishDone)
			{
				Camera.main.SendMessage("Click");
				AudioListener.pause = true;
				isDone = true;
				Time.timeScale = 0;
				Camera.main.GetComponent<BlurEffect>().enabled = true;
				showPause = true;
				show = false;
			}
		}
		// Skips the first seven frames, then ranks every frame until lap 3.
		if(counter > 6 && myLap < 3)
			 	calculate_position();
			 else
			 	counter++;
		// myRect changes only for places 1 to 4; any other place keeps the last value.
		if(Position == 1) myRect = Pos1R;
		if(Position == 2) myRect = Pos2R;
		if(Position == 3) myRect = Pos3R;
		if(Position == 4) myRect = Pos4R;
		if(start)
		{
			timecount = Time.time - starttime;
			// For 75.37 s: minutes 1, seconds 15, tenths 3, giving "01:15:03" and TimeMiliSec
			// 75370.
			int minutes = (int)Mathf.Floor(timecount/60);
			int seconds = (int)(timecount%60);
			int tenths = (int)((timecount*10)%10);
			TimeMiliSec = (long)(timecount * 1000);
			timeCounter = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, tenths);	
		}
		// This branch runs every frame after lap 3. The flags make read_names and the camera
		// switch happen once, and once guards AddPoints.
		if(myLap == 3)
		{
			if(!flag_finished)
			{
				flag_finished = true;
				read_names();
			}
			show = false;
			StartCoroutine(Finish());
			AddPoints();
			this.gameObject.SendMessage("Auto");
			if(!flag_ended)
			{
				flag_ended = true;
				GameObject mainCam = GameObject.FindGameObjectWithTag("MainCamera");
				mainCam.SendMessage("change_target");
			}
		}
	}
	
	public virtual void OnGUI () {
		// A 1920x1200 screen gives rx = ry = 1.5, so every Rect stretches from 1280x800.
		var rx = Screen.width / native_width;
  		var ry = Screen.height / native_height;
  		GUI.matrix = Matrix4x4.TRS (new Vector3(0,0,0), Quaternion.identity, new Vector3 (rx, ry, 1));
  		
  		if(show)
  		{
			GUI.DrawTexture(PosR, PosTex, ScaleMode.ScaleToFit, true, 0);
			GUI.Label(r1, Position.ToString() + "/" + pos_sys.ToString(), mySkin.customStyles[2]);
			GUI.DrawTexture(LapsR, LapsTex);
			GUI.Label(r2, "Checks : " + myCheckpoints.ToString(), mySkin.customStyles[5]);
			GUI.Label(r3, myLap.ToString() + "/2", mySkin.customStyles[2]);
			GUI.DrawTexture(SMR, Speedometer, ScaleMode.ScaleToFit, true, 0);
			GUI.DrawTexture(SpeedR, SpeedTex, ScaleMode.ScaleToFit, true, 0);
			GUI.Label(r4, (MotoBike_01.mySpeed * factor).ToString("0"), mySkin.customStyles[2]);
			if(GUI.Button(PauseButtonR, "", PauseStyle))
			{
				Camera.main.SendMessage("Click");
				AudioListener.pause = true;
				isDone = true;
				Time.timeScale = 0;
				Camera.main.GetComponent<BlurEffect>().enabled = true;
				showPause = true;
				show = false;
			}
			GUI.Label(r5, timeCounter, mySkin.customStyles[5]);
		}
		
		if(showPause)
		{
			if(GUI.Button(ResumeR, "", ResumeStyle))
			{
				AudioListener.pause = false;
				Camera.main.SendMessage("Click");
				// Restores normal time, which the pause set to 0.
				Time.timeScale = 1;
				isDone = false;
				Camera.main.GetComponent<BlurEffect>().enabled = false;
				show = true;
				showPause = false;
			}
			if(GUI.Button(Restart2R, "", Restart2Style))
			{
				AudioListener.pause = false;
				Camera.main.SendMessage("Click");
				Time.timeScale = 1;
				isDone = false;
				Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button(MainMenuR, "", MainMenuStyle))
			{
				AudioListener.pause = false;
				Camera.main.SendMessage("Click");
				MenuGUI.per_show_ads = true;
				Time.timeScale = 1;
				Application.LoadLevel("Menu");
			}
		}
		
		if(!show)
		{
			// FinishTex shows during the 1.2 s before Finish sets FinishDone, and clearing start
			// freezes the timer.
			if(!FinishDone && !showPause)
			{
				GUI.DrawTexture(FinishR, FinishTex, ScaleMode.ScaleToFit, true, 0);
				start = false;
			}
			else if(FinishDone)
			{
				GUI.DrawTexture(StatsR, StatsTex);
				// Row i is place i+1. The player's row shows "You" and the time; final_posR needs
				// pos_sys entries.
				for(int i=0; i<pos_sys; i++)
				{
					if(i+1 != Position)
					GUI.Label(final_posR[i], selected_names[i], mySkin.customStyles[6]);
					else
					GUI.Label(final_posR[i], "You" + "\t\t\t\t\t" + timeCounter, mySkin.customStyles[6]);
				}
				if(GUI.Button(RestartR, "", RestartStyle))
				{
					Camera.main.SendMessage("Click");
					isDone = false;
					Application.LoadLevel(Application.loadedLevel);				
				}
				if(GUI.Button(ContinueR, "", ContinueStyle))
				{
					Camera.main.SendMessage("Click");
					isDone = false;
					MenuGUI.per_show_ads = false;
					Application.LoadLevel("Menu");				
				}
			}
		}
	}
	
	/// <summary>
	/// Receives the checkpoint count sent by another script.
	/// </summary>
	public virtual void GetCheckpoits(int Val) {
		myCheckpoints = Val;
	}
	
	public virtual void Getlaps(int Val) {
		myLap = Val;
	}
	
	public virtual IEnumerator startTime()
	{
	
		yield return new WaitForSeconds(4);
		starttime = Time.time;
		start = true;
	
	}
	
	public virtual IEnumerator Finish()
	{
		// WaitForSeconds uses scaled time, so this delay stalls while timeScale is 0.
		yield return new WaitForSeconds(1.2f);
		audio.mute = true;
		FinishDone = true;
		isDone = true;
		Debug.Log("Finish Called");
	}
	
	public virtual void AddPoints () {
		if(once == true)
		{
			//Time Calc
			long TimeComp;
			if(PlayerPrefs.HasKey("MyScore"))
			{
				TimeComp = PlayerPrefs.GetInt("MyScore");
			}
			else {
				TimeComp = 0;
			}		
			// Stores TimeMiliSec only when it is larger than the saved value, cast to int.
			if(TimeComp < TimeMiliSec)
				PlayerPrefs.SetInt("MyScore", (int)TimeMiliSec);
			
			//Points
			if(Position == 1)
			{
				TotalXP += myXp[0];
				TotalMoney += myMoney[0];
				PlayerPrefs.SetInt("XP", TotalXP);
				PlayerPrefs.SetInt("Credits", TotalMoney);
			}
			else if(Position == 2)
			{
				TotalXP += myXp[1];
				TotalMoney += myMoney[1];
				PlayerPrefs.SetInt("XP", TotalXP);
				PlayerPrefs.SetInt("Credits", TotalMoney);
			}
			else if(Position == 3)
			{
				TotalXP += myXp[2];
				TotalMoney += myMoney[2];
				PlayerPrefs.SetInt("XP", TotalXP);
				PlayerPrefs.SetInt("Credits", TotalMoney);
			}
			if(Application.platform == RuntimePlatform.Android)
				show_ads();
		}
		once = false;
	}
	
	/// <summary>
	/// Position is 7 minus the number of bikes behind the player. takeoff_checker is the smallest
	/// lead over a passed bike, or 0 if none. For distances 10 to 60 in steps of 10 and myBikeDist
	/// 35, Position is 4 and the lead is 5.
	/// </summary>
	public virtual void calculate_position () {
		if(flag_finished)
			return;
		takeoff_checker = 1000;
		Position = pos_sys;
		for(int i=0; i<total_players; i++)
		{
			if(bike_distance[i] < myBikeDist)
			{
				Position--;
				int temp_t = myBikeDist - bike_distance[i];
				
				if(takeoff_checker > temp_t)
					takeoff_checker = temp_t;
			}
		}
		
		if(takeoff_checker == 1000)
			takeoff_checker = 0;
		
		

					// An overtake counts only when the place improves, no animation is playing and
					// the lead is at least 2.
					if(Position < last_pos && !flag_anim && takeoff_checker >= 2)
					{
						
						if(flag_anim_counter%2==1)
						{
							print("here");
							anim.animation.CrossFade("act_take");
							flag_anim = true;
						}
						flag_anim_counter++;
						last_pos = Position;
					}
					else if(flag_anim && !anim.animation.IsPlaying("DriveLoop") && !anim.animation.IsPlaying("act_take"))
					{
						anim.animation.CrossFade("DriveLoop", 0.01f);
						flag_anim = false;
					}
					// Records a lost place so a later regain triggers the overtake check again.
					if(Position > last_pos && !flag_anim && takeoff_checker >= 2)
						last_pos = Position;
	
	
	}
	
	public virtual void read_names () {
		int iname = 0;
		for(int i=0; i<pos_sys; i++)
		{
			iname = i*2;
			// Random.Range excludes its upper bound, so place i takes Names[2i] or Names[2i+1];
			// Names needs 14 entries.
			selected_names[i] = Names[Random.Range(iname,iname+2)];
		}
	}
	
	public virtual void show_ads () {
		// Creates a new object that carries the AdmobInterstitial component, added by name.
		GameObject adBannerObject = new GameObject();
		adBannerObject.AddComponent("AdmobInterstitial");
	}
	
	/// <summary>
	/// Smallest distance lead over a passed bike, recomputed in calculate_position.
	/// </summary>
	int takeoff_checker;
	int temp_t;
	float factor;
	bool flag_ended;
}
