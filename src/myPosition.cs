/*
 * Tracks the player's race standing, clock and rewards, and draws the in-race HUD, pause menu and
 * results screen with Unity's immediate-mode GUI. Start caches the AI bike scripts, loads saved XP
 * and credits, and launches a coroutine that starts the clock four seconds later. Each frame
 * Update ranks the player against the AI bikes by waypoint count and formats the elapsed time.
 * Once myLap reaches 3 it picks opponent names, starts Finish and awards points. OnGUI picks the
 * HUD, pause or results panel from the shared flags show, showPause and FinishDone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class myPosition:MonoBehaviour {

	[System.NonSerialized]
	public static int  ads_looper;
	public int  Position;
	public int  myLap;
	public int  myCheckpoints;
	/// <summary>
	/// Sizes the AI arrays; Start fills them in FindGameObjectsWithTag order, so more than six
	/// Enemy-tagged objects would index past the end.
	/// </summary>
	private int  total_players = 6;
	
	/// <summary>
	/// Field size of six AI bikes plus the player. It is the starting rank that calculate_position
	/// counts down from, the denominator in the HUD, and the number of result rows.
	/// </summary>
	private int  pos_sys = 7;
	private int  myBikeDist;
	private int [] bike_distance;
	private GameObject[] Bikes;
	private AI_Bike[] bike_aiscripts;

	public GameObject anim;
	private int  counter;
	private int  last_pos;
	
	private bool  flag_anim;
	private string [] selected_names;
	private bool  flag_finished;
	
	private float  native_width = 1280;
	private float  native_height = 800;
	public Rect r1;
	public Rect r2;
	public Rect r3;
	public Rect r4;
	public Rect r5;
	public GUISkin mySkin;
	public string [] Names;
	public Texture2D PosTex;
	public Rect PosR;
	public Texture2D LapsTex;
	public Rect LapsR;
	public Texture2D Speedometer;
	public Rect SMR;
	public GUIStyle PauseStyle;
	public Rect PauseButtonR;
	public bool  show = true;

	public float  timecount;
	private float  factor;
	private float  starttime;
	private string  timeCounter = string.Empty;
	public long  TimeMiliSec;
	public bool  start;
	
	public Texture2D FinishTex;
	public Rect FinishR;
	public bool  FinishDone;
	
	[System.NonSerialized]
	public  static bool  isDone;
	public Rect StatsR;
	public Texture2D StatsTex;
	
	public Rect Pos1R;
	public Rect Pos2R;
	public Rect Pos3R;
	public Rect Pos4R;
	public Rect[] final_posR;
	public Rect myRect;
	public Rect SpeedR;
	public Texture2D SpeedTex;

	public Rect RestartR;
	public GUIStyle RestartStyle;
	public Rect ContinueR;
	public GUIStyle ContinueStyle;
	public Texture2D PausedTex;
	public bool  showPause;
	public Rect ResumeR;
	public GUIStyle ResumeStyle;
	public Rect Restart2R;
	public GUIStyle Restart2Style;
	public Rect MainMenuR;
	public GUIStyle MainMenuStyle;
	public Rect QuitR;
	public GUIStyle QuitStyle;

	public int  TotalMoney;
	public int  TotalXP;
	
	[System.NonSerialized]
	public  static int [] myXp;
	[System.NonSerialized]
	public  static int [] myMoney;
	
	public bool  once = true;
	
	public GameObject PlayServices;
	public GameObject fb_obj;
	public GUIStyle fb;
	private Rect fbR = new Rect(499.9f, 545.3f, 256.2f, 103.7f);
	
	private int  flag_anim_counter = 1;
	private int  takeoff_checker;
	
	private int  temp_t;
	private bool  flag_ended;
	
	public virtual void  Start (){
		var ChosenBike = PlayerPrefs.GetInt("BikeIndex");
		
		// Speedometer multiplier, growing with the chosen bike: BikeIndex 2 gives 1.8 + 2 × 0.07 =
		// 1.94, applied to MotoBike_01.mySpeed in OnGUI.
		factor = 1.8f + ChosenBike*0.07f;
		anim = GameObject.FindGameObjectWithTag("anim_player");
		// Starting at last place lets the first overtake be detected as a drop below 7.
		last_pos = pos_sys;
		bike_aiscripts = new AI_Bike[total_players];
		bike_distance = new int [total_players];
		selected_names = new string [pos_sys];
		PlayServices = GameObject.Find("PlayServices");
		
		Bikes = GameObject.FindGameObjectsWithTag("Enemy");
		var  i = 0;
		foreach (GameObject bike in Bikes){
			bike_aiscripts[i]= (AI_Bike)bike.GetComponent("AI_Bike");
			i+=1;
		}
		
		TotalXP = PlayerPrefs.GetInt("XP");
		TotalMoney = PlayerPrefs.GetInt("Credits");
		StartCoroutine(startTime());
		isDone = false;
		FinishDone = false;
	}

	public virtual void  Update (){
		
		if(Application.platform == RuntimePlatform.Android){

		if(Input.GetKeyDown(KeyCode.Escape) && FinishDone == false)
		{					
			Camera.main.SendMessage("Click");
			AudioListener.pause = true;
			myPosition.isDone = true;
			Time.timeScale = 0;
			
			Camera.main.GetComponent<BlurEffect>().enabled = true;
			showPause = true;
			show = false;
		}
	}
		// The first seven frames only advance counter before ranking begins. Ranking stops at lap
		// 3, which freezes the final Position.
		if (counter > 6 && myLap<3) {
			calculate_position();
		} else {
			counter++;
		}
		// Only ranks 1–4 have a rect; for ranks 5–7 myRect keeps whatever it last held.
		if (Position == 1) {
			myRect = Pos1R;
		}
		if (Position == 2) {
			myRect = Pos2R;
		}
		if (Position == 3) {
			myRect = Pos3R;
		}
		if (Position == 4) {
			myRect = Pos4R;
		}

		
		if (start) {
			timecount = Time.time-starttime;
			// Example: timecount 75.34 gives minutes 1, seconds 15 and tenths 3, formatted
			// "01:15:03". The third field is tenths, zero-padded to two digits.
			var  minutes = (int)Mathf.Floor(timecount/60);
			var  seconds = (int)(timecount % 60);
			var  tenths = (int)(timecount*10 % 10);
			
			TimeMiliSec=((long)(timecount*1000));
			
			timeCounter = string.Format ("{0:00}:{1:00}:{2:00}",minutes,seconds,tenths);						
		}
		
		// This block runs every frame after the finish. The flags limit name picking and the
		// camera switch to one call, and AddPoints guards itself with once.
		if (myLap == 3) {
			
			if(!flag_finished) {
				flag_finished = true;
				read_names();
			}
			show = false;
			StartCoroutine(Finish());
			AddPoints();

			gameObject.SendMessage("Auto");
			if(!flag_ended) {
				flag_ended = true;
				var cam = GameObject.FindGameObjectWithTag("MainCamera");
				cam.SendMessage("change_target");
			}
		}
	}
	
	public virtual void  OnGUI (){
		
		// Nothing is drawn until start_animations.flag_active is set.
		if(!start_animations.flag_active)
			return;
		
		// Layouts are authored for 1280×800 and scaled per axis. On 1920×1080 that is x 1.5 and y
		// 1.35, so aspect ratio is not preserved.
		var  x = (Screen.width / native_width);
		var  y = (Screen.height / native_height);
		GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (x, y, 1));
		if (show==true) {
				
			GUI.DrawTexture (PosR,PosTex,ScaleMode.ScaleToFit,true);
			GUI.Label (r1,Position.ToString()+"/"+pos_sys.ToString(),mySkin.customStyles[2]);
			GUI.DrawTexture (LapsR,LapsTex);
			GUI.Label (r2,"Checks : "+myCheckpoints.ToString(),mySkin.customStyles[5]);
			GUI.Label (r3,myLap.ToString()+"/2",mySkin.customStyles[2]);
			GUI.DrawTexture (SMR,Speedometer,ScaleMode.ScaleToFit,true);
			GUI.DrawTexture (SpeedR,SpeedTex,ScaleMode.ScaleToFit,true);
			GUI.Label (r4,(MotoBike_01.mySpeed*factor).ToString("0"),mySkin.customStyles[2]);

			// Pausing zeroes timeScale. Time.time then stops advancing, so the race clock excludes
			// paused time.
			if(GUI.Button(PauseButtonR,string.Empty,PauseStyle)) {
			
				Camera.main.SendMessage("Click");
				AudioListener.pause = true;
				myPosition.isDone = true;
				Time.timeScale = 0;
				
				Camera.main.GetComponent<BlurEffect>().enabled = true;
				showPause = true;
				show = false;
			}
			
			GUI.Label(r5,timeCounter,mySkin.customStyles[5]);
		}
		if(showPause == true) {
			
			if(GUI.Button(ResumeR,string.Empty,ResumeStyle)) {
				
				AudioListener.pause = false;
				Camera.main.SendMessage("Click");
				
				Time.timeScale = 1;
				myPosition.isDone = false;
				Camera.main.GetComponent<BlurEffect>().enabled = false;
				show = true;
				showPause = false;
				
			}
			
			if(GUI.Button(Restart2R,string.Empty,Restart2Style)) {
				
				AudioListener.pause = false;
				Camera.main.SendMessage("Click");
				Time.timeScale = 1;
				myPosition.isDone = false;
				Application.LoadLevel(Application.loadedLevel);
				
			}
			
			if(GUI.Button(MainMenuR,string.Empty,MainMenuStyle)) {
				
				AudioListener.pause = false;
				Camera.main.SendMessage("Click");
				MenuGUI.per_show_ads = true;
				Time.timeScale = 1;
				Application.LoadLevel("Menu");
				
			}
		
		}
		// In the gap between finishing and Finish setting FinishDone, the finish banner shows and
		// the clock is stopped.
		if (!show) {if (FinishDone == false && showPause == false) {
				GUI.DrawTexture (FinishR, FinishTex, ScaleMode.ScaleToFit, true);
				start = false;
			} else {if (FinishDone == true) {
					GUI.DrawTexture (StatsR,StatsTex);
					// Row Position−1 shows "You" with the player's time; every other row shows a
					// name picked by read_names.
					for (var i=0; i<pos_sys; i++) {
						if (i+1!=Position) {
							GUI.Label (final_posR [i], selected_names [i], mySkin.customStyles [6]);
						} else {
							GUI.Label (final_posR [i], "You\t\t\t\t\t"+timeCounter, mySkin.customStyles [6]);
						}
					}
					if(GUI.Button(RestartR,string.Empty,RestartStyle)) {
				
						Camera.main.SendMessage("Click");
						myPosition.isDone = false;
						Application.LoadLevel(Application.loadedLevel);
				
					}
				
					if(GUI.Button(ContinueR,string.Empty,ContinueStyle)) {
				
						Camera.main.SendMessage("Click");
						myPosition.isDone = false;
						MenuGUI.per_show_ads = false;
						Application.LoadLevel("Menu");
				
					}
				}
			}
		}
	}
	
	public virtual  void  GetCheckpoits ( int  Val  ){
		// Checkpoint count, shown only in the HUD label.
		myCheckpoints = Val;
	}
	
	public virtual  void  Getlaps (int  Val  ){
		// A value of 3 is what Update treats as race completion.
		myLap = Val;
	}
	
	public virtual  IEnumerator startTime (){
		// WaitForSeconds uses scaled time, so a pause during the countdown delays the clock start.
		yield return new WaitForSeconds(4);
		starttime = Time.time;
		start = true;
	}
	
	public virtual  IEnumerator Finish (){
		// Gives the finish banner 1.2 s on screen before the results panel replaces it.
		yield return new WaitForSeconds(1.2f);
		audio.mute = true;
		
		FinishDone = true;
		myPosition.isDone = true;
		Debug.Log("Finish Called");
		
	}
	
	/// <summary>
	/// Reward amounts come from the static arrays myXp and myMoney, which must be filled before the
	/// finish. Only ranks 1–3 earn anything; for example, rank 2 adds myXp[1] and myMoney[1].
	/// </summary>
	public virtual  void  AddPoints (){
		if (once==true) {
			
			long  LastScore;
				if(PlayerPrefs.HasKey("MyScore"))LastScore = PlayerPrefs.GetInt("MyScore");
					else LastScore =0;
				// Stores the elapsed race time in milliseconds, truncated to int, whenever it
				// exceeds the saved value.
				if(LastScore < TimeMiliSec)PlayerPrefs.SetInt("MyScore", ((int)TimeMiliSec));
   			
   				if(Position == 1) {
					TotalXP += myXp[0];
					TotalMoney +=  myMoney[0];
					PlayerPrefs.SetInt("XP", TotalXP);
					PlayerPrefs.SetInt("Credits", TotalMoney);
				} else if(Position == 2) {
				
					TotalXP += myXp[1];
					TotalMoney +=  myMoney[1];
					PlayerPrefs.SetInt("XP", TotalXP);
					PlayerPrefs.SetInt("Credits", TotalMoney);
				} else if(Position == 3) {
				
					TotalXP += myXp[2];
					TotalMoney +=  myMoney[2];
					PlayerPrefs.SetInt("XP", TotalXP);
					PlayerPrefs.SetInt("Credits", TotalMoney);
				}

			if(Application.platform == RuntimePlatform.Android){
				show_ads();
			}
				
					}
		once = false;
	}
	
	/// <summary>
	/// Position starts at 7 and drops by one for each AI bike with strictly fewer waypoints, so
	/// ties rank behind. takeoff_checker becomes the smallest lead over any passed bike, and 0 if
	/// none is passed. Example: player at waypoint 20 and AI at 17, 19, 25 and three others at 30
	/// gives Position 5 and takeoff_checker 1.
	/// </summary>
	public virtual  void  calculate_position (){
		if(flag_finished == true) return;
		
		takeoff_checker = 1000;
		
		myBikeDist = gameObject.GetComponent<MotoBike_01>().myWayPoint;
		Position = pos_sys;
		
		for(var  i = 0; i<total_players; i++) {
			bike_distance[i]= bike_aiscripts[i].myWayPoint;
			
			if(bike_distance[i]<myBikeDist) {
				Position--;
				
				var  diff_ = myBikeDist - bike_distance[i];
				if(takeoff_checker > diff_) takeoff_checker = diff_;
			}
		}
		
		if(takeoff_checker == 1000) takeoff_checker = 0;
		
		
		// An overtake counts only with a lead of at least two waypoints. The take animation plays
		// on every other such overtake, and DriveLoop resumes once neither clip is playing.
		if(Position<last_pos && flag_anim == false && takeoff_checker>=2) {
			if(flag_anim_counter%2==1) {
				print("here");
				anim.animation.CrossFade("act_take");
				flag_anim = true;
			}
			flag_anim_counter++;
			last_pos = Position;
		} else if(flag_anim == true && 
		 anim.animation.IsPlaying("DriveLoop") ==  false && anim.animation.IsPlaying("act_take") == false) {
			
			anim.animation.CrossFade("DriveLoop", 0.01f);
			flag_anim = false;
			
		}
		
		
		// Losing places moves last_pos back down only under the same lead and idle-animation
		// conditions.
		if(Position>last_pos && flag_anim == false && takeoff_checker >= 2) {
			last_pos = Position;
		}
	}

	/// <summary>
	/// Names is read in pairs: row i takes Names[2i] or Names[2i+1], because the integer
	/// Random.Range excludes its upper bound. It therefore needs at least 14 entries.
	/// </summary>
	public virtual  void  read_names (){
		
		var  j = 0;
		for(var  i = 0; i<pos_sys; i++) {
			j=i*2;
			selected_names[i]  = Names[ Random.Range(j,j+2)];
		}
		
	}
	
	public virtual  void  show_ads (){
		// The interstitial component is attached by type name to a new, otherwise empty
		// GameObject.
		GameObject go = new GameObject();
		go.AddComponent("AdmobInterstitial");
	}
	
	public virtual void  Main () {}
	
}
