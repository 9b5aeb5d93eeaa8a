/*
 * Disables the player's MotoBike_01 script and every enemy's AI_Bike script at scene start. Once
 * start_animations.flag_active turns true, it starts a coroutine that plays StartAudio and counts
 * down on a label, one step per second. After the countdown it makes the player's rigidbody
 * non-kinematic, does the same for each enemy rigidbody that exists, and re-enables all those
 * scripts so the race begins. OnGUI draws the label on a 1280x800 layout scaled to the actual
 * screen.
 */
using UnityEngine;
using System.Collections;

public class CountDown : MonoBehaviour {
	public int countMax; //Must be a positive integer (whole number)
	private int countDown;
	
	private float native_width = 1280;
    private float native_height = 800;
	
	public GameObject GUIButtons;
	
	public string LabelText= string.Empty;
	public Rect r1 = new Rect(0,0,0,0);
	
	public GUISkin mySkin;
	
	public AudioClip StartAudio;
	
	bool started=false;
	
	MotoBike_01 car;
	AI_Bike[] auto_cars;
	GameObject[] enemies;
	GameObject main_player;
	
	// Use this for initialization
	void Start () 
	{
		LabelText = string.Empty;
		main_player = GameObject.FindGameObjectWithTag("Player");
		car = (MotoBike_01)main_player.GetComponent("MotoBike_01");
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		auto_cars = new AI_Bike[enemies.Length];
		car.enabled = false;
		int cptr = 0;
		foreach(GameObject enemy in enemies)
		{
			auto_cars[cptr] = (AI_Bike)enemy.GetComponent("AI_Bike");
			auto_cars[cptr].enabled = false;
			cptr++;
		}
	}
	
	void Update()
	{
		if(!started)
		{
			if(start_animations.flag_active)
			{
				started = true;
				LabelText = countDown.ToString();
				StartCoroutine(StartRace());
			}
		}
		else
		{
			if(myPosition.isDone)
				GUIButtons.SetActive(false);
			else
				GUIButtons.active = true;
		}
	}
	
	IEnumerator StartRace()
	{
		audio.PlayOneShot(StartAudio,0.6f);
		// The loop counts from countMax down to 0 inclusive. With countMax 3 the label shows 3, 2,
		// 1 and Go!, each for one second, so four seconds pass before the loop exits at -1.
		countDown = countMax;
		while(countDown>-1)
		{
			if (countDown == 0)
				LabelText = "Go!";
			else
				LabelText = countDown.ToString();
			yield return new WaitForSeconds(1);
			countDown--;
		}
		LabelText = string.Empty;
		GUIButtons.active = true;
		
		main_player.rigidbody.isKinematic = false;
		car.enabled = true;
		
		int temp = 0;
		foreach(GameObject enemy in enemies)
		{
			if(enemy.rigidbody)
				enemy.rigidbody.isKinematic = false;
			auto_cars[temp] = (AI_Bike)enemy.GetComponent("AI_Bike");
			auto_cars[temp].enabled = true;
			temp++;
		}
	}
	
	void OnGUI()
	{
		float rx = Screen.width / native_width;
    	float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1)); 
		GUI.Label(r1,LabelText,mySkin.customStyles[0]);
	}
}
