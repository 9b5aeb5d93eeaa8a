/*
 * Drives the game through a scripted session: each step queues a tap or key through Host, then
 * runs frames so that the game's Start, Update and OnGUI handlers react. After each step it prints
 * the events recorded since the last print and what the latest OnGUI drew. Components are found by
 * the object names that Scenes gives, and are looked up again after a scene load, since a load
 * destroys the objects that are not kept. Credits and XP are seeded in PlayerPrefs before the
 * first scene, so the shops start with a balance.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the host's part: builds the scenes, runs the frames, taps the buttons and prints each
/// screen as text, walking the menus, the shops, the track selection and one race.
/// </summary>
public static class Program
{
	/// <summary>
	/// Works only for names that the builder of the loaded scene created.
	/// </summary>
	public static T Find<T> (string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>
	/// One frame is needed because GUI.Button sees a tap only during OnGUI, and Host clears the
	/// taps left over at the end of that frame.
	/// </summary>
	public static void Tap (Rect r)
	{
		Host.Tap(r);
		Host.Frames(1);
	}

	static void Show (string title)
	{
		Console.WriteLine("== " + title + " [scene " + Application.loadedLevelName + "]");
		// Collapses runs of equal events: for a, a, b it prints "a (x2)" and then "b". repeats is
		// set to 0 because the loop's increment brings it back to 1.
		for (int i = 0, repeats = 1; i < Host.events.Count; i++, repeats++)
			if (i + 1 == Host.events.Count || Host.events[i + 1] != Host.events[i])
			{
				Console.WriteLine("   * " + Host.events[i] + (repeats > 1 ? " (x" + repeats + ")" : string.Empty));
				repeats = 0;
			}
		Host.events.Clear();
		foreach (string line in Host.drawn)
			Console.WriteLine("   " + line);
	}

	public static void Main ()
	{
		Scenes.Register();
		PlayerPrefs.SetInt("Credits", 2500);
		PlayerPrefs.SetInt("XP", 40);
		Host.Load("splash");
		Host.Frames(1);
		Host.Load("Menu");
		Host.Frames(2);
		Show("Main menu, background " + RenderSettings.skybox.name);

		MenuGUI menu = Find<MenuGUI>("MenuGUI");
		Tap(menu.CustomR);
		Show("Customize");
		Tap(menu.BackR);
		Tap(menu.ControlsR);
		Show("Controls");
		Tap(menu.BikeR);
		Show("Touch chosen, controls: \"" + MotoBike_01.Controls + "\"");
		Tap(menu.MultiR);
		Host.Frames(1);
		Show("Multiplayer");
		Host.Load("Menu");
		Host.Frames(1);
		// The earlier MenuGUI belonged to the scene that the reload destroyed.
		menu = Find<MenuGUI>("MenuGUI");
		Tap(menu.fbR);
		Tap(menu.MoreGamesR);
		Show("Links, menu again (background " + RenderSettings.skybox.name + ", controls: \"" + MotoBike_01.Controls + "\")");
		Host.Press(KeyCode.Escape);
		Host.Frames(3);
		Show("Exit dialog");
		Tap(menu.likeusR);
		Tap(menu.rate_usR);
		Host.Press(KeyCode.Escape);
		Host.Frames(3);
		Show("Like, rate, Escape closes the dialog");

		Tap(menu.CustomR);
		Tap(menu.PlayerR);
		Host.Frames(1);
		Show("Rider selection");
		GarageGUI shop = Find<GarageGUI>("PlayerGUI");
		Tap(shop.R_ArrowR);
		Host.Frames(1);
		Show("Next rider");
		Tap(Find<PlayerLocked>("Player_2").SelectR);
		Show("Rider bought");
		Tap(Find<PlayerLocked>("Player_2").SelectR);
		Host.Frames(1);
		Show("Rider selected");

		menu = Find<MenuGUI>("MenuGUI");
		Tap(menu.CustomR);
		Tap(menu.BikeR);
		Host.Frames(1);
		shop = Find<GarageGUI>("GarageGUI");
		Tap(shop.R_ArrowR);
		Host.Frames(1);
		Tap(Find<BikeLocked>("CBR_Blue").SelectR);
		// The title assumes that Player_2's price of 1500 came out of the 2500 seeded credits,
		// which leaves 1000 against the 2000 asked.
		Show("Garage: buying CBR_Blue for 2000 with too few credits");
		Tap(shop.L_ArrowR);
		Host.Frames(1);
		Tap(Find<BikeLocked>("CBR_Red").SelectR);
		Host.Frames(1);
		Show("CBR_Red selected");

		Tap(Find<MenuGUI>("MenuGUI").QuickR);
		Host.Frames(1);
		Show("Track selection");
		shop = Find<GarageGUI>("TrackGUI");
		Tap(shop.R_ArrowR);
		// Right then left leaves the selection where it started; PlayR then loads the race scene
		// named TrackToSelect + 1.
		Tap(shop.L_ArrowR);
		Tap(Find<TrackGUI>("TrackManager").PlayR);

		Race();

		Host.Press(KeyCode.Escape);
		Host.Frames(3);
		Tap(Find<MenuGUI>("MenuGUI").NoR);
		// Seconds rounds up to whole frames of 1/30 s, about 93 here.
		Host.Seconds(3.1f);
		Show("Exit dialog: No");
	}

	static void Race ()
	{
		// Ride moves the bikes and runs one frame for every 1/30 s, about 15 frames for 0.5 s.
		Track.Ride(0.5f);
		Show("Start animation");
		Track.Ride(0.6f);
		Show("Countdown");
		Track.Ride(4f);
		Show("Go!");
		Host.Tilt(new Vector3(0.3f, 0, 0));
		Track.Ride(3f);
		// With "Sensor" controls the front wheel turns by SteerAngle times the tilt, 20 × 0.3 = 6
		// with the default field value.
		Show("Racing, tilted right: front wheel steers " + Find<MotoBike_01>("Player").WheelF.steerAngle);
		myPosition hud = Find<myPosition>("Player");
		Tap(hud.PauseButtonR);
		Show("Paused");
		Tap(hud.ResumeR);
		Host.Tilt(new Vector3(0, 0, 0));
		// Rides on in 0.1 s steps until the HUD's lap count reaches 3.
		while (hud.myLap < 3)
			Track.Ride(0.1f);
		Show("Finish banner");
		Track.Ride(1.5f);
		Show("Standings (credits now " + PlayerPrefs.GetInt("Credits") + ", XP " + PlayerPrefs.GetInt("XP") + ", camera on " + Find<CamSmoothFollow>("Main Camera").target.gameObject.name + ")");
		Tap(hud.ContinueR);
		Host.Frames(1);
		Show("Back to the menu");
	}
}
