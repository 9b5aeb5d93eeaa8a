/*
 * Checks the main menu end to end through the host. Tests tap the menu's buttons, press Escape and
 * advance frames or seconds, then read what was drawn, which level is loaded, what PlayerPrefs
 * hold and which events the host recorded. Each test first calls Play.Scene, which resets the
 * host, registers the scenes, saves the starting credits, loads the scene and runs one frame of
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Loads the menu with the given credits saved and returns the MenuGUI script on the object of
	/// that name, whose button rectangles the tests tap.
	/// </summary>
	static MenuGUI Menu (int credits = 0)
	{
		Play.Scene("Menu", credits);
		return Program.Find<MenuGUI>("MenuGUI");
	}

	[Fact]
	public void QuickAndCustomizeLeadToTheirScreens ()
	{
		MenuGUI menu = Menu();
		Program.Tap(menu.CustomR);
		Assert.True(Play.Shows("[Player]"));
		Program.Tap(menu.BackR);
		// One frame is stepped after Back so that the check reads what is drawn after the
		// customize screen has closed.
		Host.Frames(1);
		Assert.False(Play.Shows("[Player]"));
		Program.Tap(menu.QuickR);
		Assert.Equal("TrackSelection", Application.loadedLevelName);
	}

	[Fact]
	public void TheMenuShowsItsAdOnceAndOpensTheLinksAndTheLobby ()
	{
		MenuGUI menu = Menu();
		Program.Tap(menu.fbR);
		Program.Tap(menu.MoreGamesR);
		Program.Tap(menu.MultiR);
		// Three buttons are tapped but the interstitial must appear only once, so the ad belongs
		// to the menu visit and not to each link.
		Assert.Single(Host.events, "interstitial ad shown");
		Assert.Contains("url https://www.facebook.com/examplestudiogames", Host.events);
		Assert.Contains("url https://play.google.com/store/apps/developer?id=ExampleStudio-3D", Host.events);
		Assert.Equal("Lobby", Application.loadedLevelName);
	}

	[Fact]
	public void TouchIsSavedAndEveryMenuStartSetsSensorAgain ()
	{
		MenuGUI menu = Menu();
		Program.Tap(menu.ControlsR);
		Program.Tap(menu.BikeR);
		// Touch steering is stored as an empty Controls string, both in the static field and in
		// the saved preference; loading the menu again puts Sensor back in both.
		Assert.Equal("", MotoBike_01.Controls);
		Assert.Equal("", PlayerPrefs.GetString("Controls"));
		Host.Load("Menu");
		Host.Frames(1);
		Assert.Equal("Sensor", MotoBike_01.Controls);
		Assert.Equal("Sensor", PlayerPrefs.GetString("Controls"));
	}

	[Fact]
	public void EscapeOpensTheExitDialogAndNoQuitsThreeSecondsAfterTheAd ()
	{
		MenuGUI menu = Menu();
		// Escape toggles the exit dialog: the first press opens it, the second closes it, and the
		// third opens it again for the No tap; three frames let each press take effect.
		Host.Press(KeyCode.Escape);
		Host.Frames(3);
		Assert.True(Play.Shows("More Games"));
		Host.Press(KeyCode.Escape);
		Host.Frames(3);
		Assert.False(Play.Shows("More Games"));
		Host.Press(KeyCode.Escape);
		Host.Frames(3);
		Host.events.Clear();
		Program.Tap(menu.NoR);
		// The quit must land between 2.9 and 3.1 seconds after No, while the ad is already shown
		// before 2.9 seconds.
		Host.Seconds(2.9f);
		Assert.Contains("interstitial ad shown", Host.events);
		Assert.DoesNotContain("quit", Host.events);
		Host.Seconds(0.2f);
		Assert.Contains("quit", Host.events);
	}

	[Fact]
	public void TheExitDialogLinksOpenTheirPages ()
	{
		MenuGUI menu = Menu();
		Host.Press(KeyCode.Escape);
		Host.Frames(3);
		Program.Tap(menu.likeusR);
		Program.Tap(menu.rate_usR);
		Program.Tap(menu.YesR);
		Host.Frames(1);
		// The three links open in tap order: like us, then rate us, then Yes, which also closes
		// the dialog, so the menu's Quick button is drawn again.
		Assert.Equal(new[] { "url https://www.facebook.com/examplestudiogames", "url market://details?id=com.examplestudio.cityracer", "url https://play.google.com/store/apps/developer?id=ExampleStudio-3D" }, Host.events.Where(e => e.StartsWith("url")));
		Assert.True(Play.Shows("[Quick]"));
	}

	[Fact]
	public void EachVisitShowsTheNextEnvironmentAndSkipsSlotZero ()
	{
		List<string> skies = new List<string>();
		Play.Scene("Menu");
		for (int i = 0; i < 3; i++)
		{
			skies.Add(RenderSettings.skybox.name);
			// Visits alternate between environments 1 and 2 and never pick slot 0: visit 0 shows
			// Environment 1 with Sky 1, visit 1 Environment 2 with Sky 2, and visit 2 is back to
			// 1.
			Assert.True(GameObject.Find("Environment " + (i == 1 ? 2 : 1)));
			Host.Load("Menu");
		}
		Assert.Equal(new[] { "Sky 1", "Sky 2", "Sky 1" }, skies);
	}

	[Fact]
	public void TheMenuCameraOrbitsTheCenter ()
	{
		Play.Scene("Menu");
		Transform cam = Camera.main.transform;
		Vector3 start = cam.position;
		Host.Seconds(1);
		Assert.True(Vector3.Distance(start, cam.position) > 1);
		// The camera moves more than one unit in a second, but its distance from the origin stays
		// sqrt(153), about 12.369, and it keeps facing the origin to within 0.1 degrees.
		Assert.Equal(Mathf.Sqrt(153), cam.position.magnitude, 3);
		Assert.True(Vector3.Angle(cam.forward, -cam.position) < 0.1f);
	}

	[Fact]
	public void MusicFollowsTheSceneAndKeepsPlayingBetweenMenus ()
	{
		Play.Scene("splash");
		AudioSource music = Program.Find<AudioSource>("Music");
		Host.Load("Menu");
		Host.Frames(1);
		// The menu plays its music at volume 0.5; a later load of the Garage must not restart it.
		Assert.Equal(0.5f, music.volume);
		Host.events.Clear();
		Host.Load("Garage");
		Host.Frames(1);
		Assert.DoesNotContain("play menu music", Host.events);
		Host.Load("2");
		Host.Frames(1);
		// Level 2 swaps in the night clip at volume 0.3. Levels 1 and PlayerSelection are checked
		// with no frame stepped, so their clip changes during the load itself.
		Assert.Equal("night music", music.clip.name);
		Assert.Equal(0.3f, music.volume);
		Host.Load("1");
		Assert.Equal("day music", music.clip.name);
		Host.Load("PlayerSelection");
		Assert.Equal("menu music", music.clip.name);
	}
}
