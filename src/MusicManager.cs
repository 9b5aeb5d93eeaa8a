/*
 * Keeps one audio player alive across scene loads and picks its clip from the scene name. Menu
 * scenes play menus, scenes "1", "3", "5" and "7" play day, and scenes "2", "4", "6" and "8" play
 * night. The static ptr records the current clip (1 menus, 2 day, 3 night), so loading another
 * scene of the same group keeps the track running.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	public AudioClip day, night, menus;
	private string last_clip;
	public static int ptr;
	
	void Awake()
	{
		DontDestroyOnLoad(this);
	}
	void Start()
	{
		audio.clip = menus;
		audio.Play();
		ptr = 1;
	}
	
	void Update()
	{
		// Volume is reset every frame: 0.5 in the menu scenes and 0.3 in any other scene.
		if(Application.loadedLevelName == "splash" || Application.loadedLevelName == "Menu" || Application.loadedLevelName == "TrackSelection" || Application.loadedLevelName == "PlayerSelection" || Application.loadedLevelName == "Garage")
			audio.volume = 0.5f;
        else
			audio.volume=0.3f;
	}
	
	void OnLevelWasLoaded(int level)
	{
		if(Application.loadedLevelName == "splash" || Application.loadedLevelName == "Menu" || Application.loadedLevelName == "TrackSelection" || Application.loadedLevelName == "PlayerSelection" || Application.loadedLevelName == "Garage")
		{
			if (ptr != 1)
			{
				audio.clip = menus;
				ptr = 1;
				audio.Play();
			}
		}
		else if(Application.loadedLevelName == "1" || Application.loadedLevelName == "3" || Application.loadedLevelName == "5" || Application.loadedLevelName == "7")
		{
			if (ptr != 2)
			{
				audio.clip = day;
				ptr = 2;
				audio.Play();
			}
		}
		else if(Application.loadedLevelName == "2" || Application.loadedLevelName == "4" || Application.loadedLevelName == "6" || Application.loadedLevelName == "8")
		{

			if (ptr != 3)
			{
				audio.clip = night;
				ptr = 3;
				audio.Play();
			}
		}
	}
}
