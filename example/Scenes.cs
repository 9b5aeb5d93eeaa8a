/*
 * Builds each scene's objects on demand: Register binds a scene name to a builder, and Host runs
 * that builder when the scene loads. The screens share helpers: Shop lays out the header, arrows
 * and back button of the garage, rider and track screens. Models and ForSale fill in the items to
 * cycle through and buy. Race, Grid and Painted put together the track, the bikes and the chase
 * camera. Field values are assigned right after AddComponent, so they are in place before Awake,
 * which Host calls only once the builder returns.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's scene builders: each creates only the objects, tags and field values that the
/// game's scripts look up, with blank placeholder textures and clips, laid out for 1280x800.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Names and prices are parallel arrays, read together by index, so entry i of Bikes costs
	/// BikePrices[i]; index 0 costs nothing.
	/// </summary>
	public static readonly string[] Bikes = { "CBR_Red", "CBR_Blue", "Ninja_Green", "Ducati_Black" };
	public static readonly int[] BikePrices = { 0, 2000, 4000, 8000 };
	public static readonly string[] Riders = { "Player_1", "Player_2", "Player_3", "Player_4" };
	public static readonly int[] RiderPrices = { 0, 1500, 3000, 6000 };

	public static void Register ()
	{
		Host.Register("splash", Splash);
		Host.Register("Menu", Menu);
		Host.Register("TrackSelection", TrackSelection);
		Host.Register("PlayerSelection", PlayerSelection);
		Host.Register("Garage", Garage);
		// TrackGUI loads scenes by the names "1" to "8", and all eight use the same Race builder,
		// so every track is the same loop.
		for (int i = 1; i <= 8; i++)
			Host.Register(i.ToString(), Race);
	}

	/// <summary>
	/// Placeholder assets carry only a name, which is what the stub GUI and audio print.
	/// </summary>
	static Texture2D Tex (string name) { return new Texture2D { name = name }; }
	static AudioClip Clip (string name) { return new AudioClip { name = name }; }
	static GUIStyle Style (string name) { return new GUIStyle { name = name }; }

	static float Sin (float degrees) { return (float)System.Math.Sin(degrees * Mathf.Deg2Rad); }
	static float Cos (float degrees) { return (float)System.Math.Cos(degrees * Mathf.Deg2Rad); }

	static GUISkin Skin ()
	{
		// Eleven custom styles, "style 0" to "style 10", so any index into customStyles from 0 to
		// 10 finds one.
		return new GUISkin { customStyles = Enumerable.Range(0, 11).Select(i => Style("style " + i)).ToArray() };
	}

	static GameObject Make (string name, string tag = "Untagged", GameObject parent = null, float x = 0, float z = 0)
	{
		GameObject o = new GameObject(name) { tag = tag };
		// A null parent leaves the object at the root; positions always lie on the ground plane, y
		// = 0.
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.position = new Vector3(x, 0, z);
		return o;
	}

	static GameObject MainCamera ()
	{
		// The MainCamera tag lets Camera.main find this object. SoundManager plays the Click and
		// Buy messages sent to it on the AudioSource added just before it.
		GameObject cam = Make("Main Camera", "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		SoundManager sounds = cam.AddComponent<SoundManager>();
		sounds.click = Clip("click");
		sounds.buy = Clip("buy");
		return cam;
	}

	static void Splash ()
	{
		GameObject music = Make("Music");
		music.AddComponent<AudioSource>();
		MusicManager manager = music.AddComponent<MusicManager>();
		manager.menus = Clip("menu music");
		manager.day = Clip("day music");
		manager.night = Clip("night music");
	}

	static void Menu ()
	{
		MainCamera().AddComponent<RotateAround>();
		// Tagged so that it can be found by tag rather than by name.
		Make("center", "center");
		menu_setting setting = Make("menu_setting").AddComponent<menu_setting>();
		setting.env_array = Enumerable.Range(0, 3).Select(i => Make("Environment " + i)).ToArray();
		// All three environments start inactive.
		foreach (GameObject env in setting.env_array)
			env.active = false;
		setting.sk_array = Enumerable.Range(0, 3).Select(i => new Material { name = "Sky " + i }).ToArray();

		MenuGUI menu = Make("MenuGUI").AddComponent<MenuGUI>();
		menu.myskin = Skin();
		menu.Logo = Tex("Logo");
		menu.logo1 = Tex("Studio logo");
		menu.Dialog2 = Tex("Dialog");
		menu.LogoR = new Rect(440, 30, 400, 150);
		menu.logo1R = new Rect(1080, 30, 170, 80);
		menu.MultiR = new Rect(30, 30, 250, 100);
		menu.MultiStyle = Style("Multiplayer");
		menu.QuickR = new Rect(490, 230, 300, 100);
		menu.QuickStyle = Style("Quick");
		menu.CustomR = new Rect(490, 350, 300, 100);
		menu.CustomStyle = Style("Customize");
		menu.ControlsR = new Rect(490, 470, 300, 100);
		menu.ControlsStyle = Style("Controls");
		menu.fbR = new Rect(30, 670, 100, 100);
		menu.fb = Style("Facebook");
		menu.MoreGamesR = new Rect(1000, 670, 250, 100);
		menu.MoreGames = Style("More games");
		// PlayerR, BikeR and BackR take the same places as QuickR, CustomR and ControlsR. A tap
		// there hits whichever of the two buttons OnGUI draws in that frame.
		menu.PlayerR = new Rect(490, 230, 300, 100);
		menu.PlayerStyle = Style("Player");
		menu.SensorStyle = Style("Sensor");
		menu.BikeR = new Rect(490, 350, 300, 100);
		menu.BikeStyle = Style("Bike");
		menu.TouchStyle = Style("Touch");
		menu.BackR = new Rect(490, 470, 300, 100);
		menu.BackStyle = Style("Back");
		// The exit dialog: YesR and NoR sit inside DialogR, with label2 above them.
		menu.DialogR = new Rect(290, 150, 700, 500);
		menu.label2 = new Rect(340, 200, 600, 150);
		menu.YesR = new Rect(390, 380, 200, 100);
		menu.YesStyle = Style("Yes");
		menu.NoR = new Rect(690, 380, 200, 100);
		menu.NoStyle = Style("No");
		menu.likeusR = new Rect(390, 520, 250, 100);
		menu.rate_usR = new Rect(640, 520, 250, 100);
		menu.rate_us = Style("Rate us");
	}

	/// <summary>
	/// The credits, XP, arrows and back button of the three selection screens; the arrows cycle the
	/// objects of the returned manager.
	/// </summary>
	static GameObject Shop (string title, GameObject manager)
	{
		// Each selection screen gets its own camera and CreditManager. The GarageGUI object is
		// named by title, GarageGUI, PlayerGUI or TrackGUI, which is how Program finds it.
		MainCamera();
		Make("CreditManager").AddComponent<CreditManager>();
		GarageGUI gui = Make(title).AddComponent<GarageGUI>();
		gui.mySkin = Skin();
		gui.Credit = Tex("Credits");
		gui.XP = Tex("XP");
		gui.CreditR = new Rect(30, 20, 60, 60);
		gui.myCreditsR = new Rect(100, 20, 200, 60);
		gui.XPr = new Rect(330, 20, 60, 60);
		gui.myXPr = new Rect(400, 20, 200, 60);
		gui.L_ArrowR = new Rect(40, 340, 120, 120);
		gui.L_Arrow = Style("<");
		gui.R_ArrowR = new Rect(1120, 340, 120, 120);
		gui.R_Arrow = Style(">");
		gui.BackR = new Rect(30, 680, 200, 100);
		gui.BackStyle = Style("Back");
		gui.bikeManager = manager;
		// Returns the manager it was given, so the caller can chain AddComponent on it.
		return manager;
	}

	static GameObject[] Models (string[] names)
	{
		GameObject[] models = names.Select(n => Make(n)).ToArray();
		// Only the first model stays active, so index 0 is the one shown at start.
		foreach (GameObject model in models.Skip(1))
			model.active = false;
		return models;
	}

	static void Garage ()
	{
		// The garage cycles its bikes through a TrackManager, whose TrackInUse holds the bike
		// models.
		TrackManager bikes = Shop("GarageGUI", Make("BikeManager")).AddComponent<TrackManager>();
		bikes.TrackInUse = Models(Bikes);
		for (int i = 0; i < Bikes.Length; i++)
		{
			BikeLocked bike = bikes.TrackInUse[i].AddComponent<BikeLocked>();
			bike.BikeName = Bikes[i];
			bike.BikePrice = BikePrices[i];
			bike.bikeIndex = i;
			bike.Specs = Tex(Bikes[i] + " specs");
			bike.SpecsR = new Rect(880, 150, 350, 300);
			// The loop index ties each bike's name, price and bikeIndex to the same entry.
			ForSale(bike);
		}
	}

	static void PlayerSelection ()
	{
		PlayerManager riders = Shop("PlayerGUI", Make("PlayerManager")).AddComponent<PlayerManager>();
		riders.PlayerInUse = Models(Riders);
		riders.PlayerInUse[0].active = false;
		for (int i = 0; i < Riders.Length; i++)
		{
			PlayerLocked rider = riders.PlayerInUse[i].AddComponent<PlayerLocked>();
			rider.PlayerName = Riders[i];
			rider.PlayerPrice = RiderPrices[i];
			rider.playerIndex = i;
			ForSale(rider);
		}
	}

	/// <summary>The lock, price and buy or select button that BikeLocked and PlayerLocked both draw.</summary>
	static void ForSale (dynamic item)
	{
		item.mySkin = Skin();
		item.Lock = Tex("Lock");
		item.PriceTag = Tex("Price tag");
		item.LockR = new Rect(590, 300, 100, 100);
		item.PriceTagR = new Rect(540, 560, 200, 80);
		item.PriceR = new Rect(560, 570, 160, 60);
		// One rect serves both the buy and the select button; Program taps it once to buy and once
		// more to select.
		item.SelectR = new Rect(540, 660, 200, 100);
		item.SelectStyle = Style("Select");
		item.BuyStyle = Style("Buy");
	}

	static void TrackSelection ()
	{
		GameObject manager = Shop("TrackGUI", Make("TrackManager"));
		// The TrackManager and the TrackGUI share one object, which TrackGUI reads through
		// trackManager.
		manager.AddComponent<TrackManager>().TrackInUse = Models(Enumerable.Range(1, 8).Select(i => "Track " + i).ToArray());
		TrackGUI play = manager.AddComponent<TrackGUI>();
		play.trackManager = manager;
		play.PlayR = new Rect(540, 660, 200, 100);
		play.PlayStyle = Style("Play");
		// Rewards for places 1 to 3: first place earns 300 XP and 3000 credits. TrackGUI copies
		// them into myPosition when Play is tapped.
		play.myXp = new[] { 300, 200, 100 };
		play.myMoney = new[] { 3000, 2000, 1000 };
	}

	/// <summary>
	/// A race track: twelve waypoints on a loop of radius 50, the player and six AI riders on the
	/// grid behind the first one, the chase camera, and two trigger zones.
	/// </summary>
	static void Race ()
	{
		GameObject container = Make("container", "container");
		for (int i = 0; i < 12; i++)
		{
			// Waypoint i lies at angle i × 30°, (50 sin, 50 cos): waypoint 1 at (25, 43.3),
			// waypoint 3 at (50, 0). The yaw of 90 + 30i points along the tangent.
			GameObject point = Make("Waypoint " + i, "Untagged", container, 50 * Sin(i * 30), 50 * Cos(i * 30));
			point.transform.rotation = Quaternion.Euler(0, 90 + i * 30, 0);
		}
		// (43.3, 25) is waypoint 2's position and (-43.3, -25) is waypoint 8's. Track sends
		// OnTriggerEnter to a zone when a rider tagged Enemy comes within 6 units of it.
		Make("TriggerSpeed", "Untagged", null, 43.3f, 25).AddComponent<TriggerSpeed>();
		Make("backTrigger", "Untagged", null, -43.3f, -25).AddComponent<backTrigger>();

		// At -20° the player starts behind all six AI riders, who take -8° to -18° in steps of 2.
		GameObject player = Grid("Player", "Player", -20);
		MotoBike_01 bike = player.AddComponent<MotoBike_01>();
		bike.WheelF = Make("WheelF", "Untagged", player).AddComponent<WheelCollider>();
		bike.WheelR = Make("WheelR", "Untagged", player).AddComponent<WheelCollider>();
		Texture2D[] bikeTex = Bikes.Select(Tex).ToArray();
		Texture2D[] riderTex = Riders.Select(Tex).ToArray();
		// Each part gets one texture per bike or rider name; only the body is flagged isBike.
		Painted("Bike body", player, bikeTex).isBike = true;
		Painted("Rider", player, riderTex);
		// Tagged anim_player so that it can be found by tag.
		Make("anim_player", "anim_player", player).AddComponent<Animation>();

		myPosition hud = player.AddComponent<myPosition>();
		hud.mySkin = Skin();
		// Fourteen names, "Rider A" to "Rider N".
		hud.Names = Enumerable.Range(0, 14).Select(i => "Rider " + (char)('A' + i)).ToArray();
		hud.PosTex = Tex("Position");
		hud.LapsTex = Tex("Laps");
		hud.Speedometer = Tex("Speedometer");
		hud.SpeedTex = Tex("Needle");
		hud.FinishTex = Tex("Finish");
		hud.StatsTex = Tex("Standings");
		hud.PosR = new Rect(20, 20, 120, 80);
		hud.r1 = new Rect(150, 20, 120, 80);
		hud.LapsR = new Rect(20, 110, 120, 80);
		hud.r3 = new Rect(150, 110, 120, 80);
		hud.r2 = new Rect(20, 200, 250, 60);
		hud.r5 = new Rect(540, 20, 200, 60);
		hud.SMR = new Rect(1030, 550, 230, 230);
		// The needle shares the speedometer's rect, so it is drawn over it.
		hud.SpeedR = new Rect(1030, 550, 230, 230);
		hud.r4 = new Rect(1090, 640, 120, 60);
		hud.PauseButtonR = new Rect(1160, 20, 100, 100);
		hud.PauseStyle = Style("Pause");
		hud.FinishR = new Rect(340, 250, 600, 300);
		hud.StatsR = new Rect(240, 60, 800, 600);
		// Seven standings rows, one per bike (the player and six AI riders), 70 apart: y = 120,
		// 190, …, 540.
		hud.final_posR = Enumerable.Range(0, 7).Select(i => new Rect(300, 120 + i * 70, 700, 60)).ToArray();
		hud.ResumeR = new Rect(490, 230, 300, 100);
		hud.ResumeStyle = Style("Resume");
		hud.Restart2R = new Rect(490, 350, 300, 100);
		hud.Restart2Style = Style("Restart");
		hud.MainMenuR = new Rect(490, 470, 300, 100);
		hud.MainMenuStyle = Style("Main Menu");
		hud.RestartR = new Rect(340, 680, 250, 100);
		hud.RestartStyle = Style("Restart");
		hud.ContinueR = new Rect(690, 680, 250, 100);
		hud.ContinueStyle = Style("Continue");

		CountDown countDown = player.AddComponent<CountDown>();
		countDown.countMax = 3;
		countDown.mySkin = Skin();
		countDown.r1 = new Rect(540, 300, 200, 200);
		countDown.StartAudio = Clip("countdown");
		countDown.GUIButtons = Make("GUIButtons");
		// The in-race buttons start hidden.
		countDown.GUIButtons.active = false;
		// start_animations plays this Animation in its Start, so the Animation must already be on
		// the object.
		Make("Start camera").AddComponent<Animation>().gameObject.AddComponent<start_animations>();

		for (int i = 0; i < 6; i++)
		{
			GameObject enemy = Grid("MotoEnemy_" + (char)('A' + i), "Enemy", -8 - i * 2);
			AI_Bike ai = enemy.AddComponent<AI_Bike>();
			ai.CoM = Make("CoM", "Untagged", enemy).transform;
			ai.WheelF = Make("WheelF", "Untagged", enemy).AddComponent<WheelCollider>();
			ai.WheelR = Make("WheelR", "Untagged", enemy).AddComponent<WheelCollider>();
			ai.WFmesh = Make("WFmesh", "Untagged", enemy).transform;
			ai.WRmesh = Make("WRmesh", "Untagged", enemy).transform;
			ai.Anim = Make("Rider", "Untagged", enemy);
			ai.Anim.AddComponent<Animation>();
			ai.Acts = new[] { "win" };
			// Grid already added the AudioSource this reads.
			enemy.GetComponent<AudioSource>().clip = Clip("engine");
			GetRandomTex look = Make("Body", "Untagged", enemy).AddComponent<GetRandomTex>();
			look.gameObject.AddComponent<Renderer>();
			look.Tex = riderTex;
			// The looks cycle through the four rider textures: 0, 1, 2, 3, 0, 1.
			look.temp = i % riderTex.Length;
		}

		GameObject cam = MainCamera();
		// Disabled until the pause screen switches it on.
		cam.AddComponent<BlurEffect>().enabled = false;
		// Program prints the name of this target after the race.
		cam.AddComponent<CamSmoothFollow>().target = player.transform;
	}

	/// <summary>A bike on the starting grid, the given number of degrees before the first waypoint.</summary>
	static GameObject Grid (string name, string tag, float degrees)
	{
		// Lanes alternate between radius 47 and 49: at -20°, 20 % 4 = 0 gives 47; at -10°, 10 % 4
		// = 2 gives 49.
		float radius = 47 + (-degrees % 4);
		GameObject bike = Make(name, tag, null, radius * Sin(degrees), radius * Cos(degrees));
		bike.transform.rotation = Quaternion.Euler(0, 90 + degrees, 0);
		// Track skips kinematic bodies, so a bike stays on the grid until its isKinematic is
		// cleared.
		bike.AddComponent<Rigidbody>().isKinematic = true;
		bike.AddComponent<AudioSource>();
		// Track passes this Collider with the OnTriggerEnter message.
		bike.AddComponent<Collider>();
		return bike;
	}

	static GetTex Painted (string name, GameObject parent, Texture2D[] textures)
	{
		GameObject part = Make(name, "Untagged", parent);
		part.AddComponent<Renderer>();
		GetTex tex = part.AddComponent<GetTex>();
		tex.Tex = textures;
		return tex;
	}
}
