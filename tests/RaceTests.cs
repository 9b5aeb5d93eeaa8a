/*
 * Drives whole races on track 1. Each test starts one through Play.Race, which loads the track
 * selection and taps Play, then moves time on with Track.Ride or Host.Frames and inspects the
 * player's bike, the HUD script, the AI riders and what was drawn. Where a case is hard to reach
 * by riding, the test forces rider state directly, such as turning a rider round or making its
 * body kinematic so the physics no longer moves it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Rides 5 seconds, then in 0.1-second steps until the HUD counts lap 3, so the finish is
	/// passed by at most one short step.
	/// </summary>
	static void Finish (myPosition hud)
	{
		Track.Ride(5);
		while (hud.myLap < 3)
			Track.Ride(0.1f);
	}

	[Fact]
	public void NothingMovesUntilTheStartAnimationAndTheCountdownEnd ()
	{
		myPosition hud = Play.Race();
		MotoBike_01 bike = Program.Find<MotoBike_01>("Player");
		CountDown countDown = Program.Find<CountDown>("Player");
		Vector3 grid = bike.transform.position;
		// The timeline: at 0.5 s no place is drawn; by 1.5 s the countdown shows 3 and the place
		// 7/7; at 4.2 s Go! is drawn, yet the bike is still disabled and on the grid; by 5.7 s it
		// and every AI rider are enabled and non-kinematic.
		Track.Ride(0.5f);
		Assert.False(Play.Shows("/7"));
		Track.Ride(1);
		Assert.True(Play.Shows("\"3\""));
		Assert.True(Play.Shows("\"7/7\""));
		Track.Ride(2.7f);
		Assert.True(Play.Shows("\"Go!\""));
		Assert.False(bike.enabled);
		Assert.Equal(grid, bike.transform.position);
		Track.Ride(1.5f);
		Assert.True(bike.enabled && !bike.rigidbody.isKinematic && countDown.GUIButtons.active);
		Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), e => Assert.True(((AI_Bike)e.GetComponent("AI_Bike")).enabled && !e.rigidbody.isKinematic));
		Assert.NotEqual(grid, bike.transform.position);
	}

	[Fact]
	public void AIRidersFollowTheWaypointsAndCountLaps ()
	{
		Play.Race();
		// After 20 seconds every AI rider must have completed a lap and be past waypoint 13.
		Track.Ride(20);
		Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), e =>
		{
			AI_Bike ai = (AI_Bike)e.GetComponent("AI_Bike");
			Assert.True(ai.AILap >= 1 && ai.myWayPoint > 13);
		});
	}

	[Fact]
	public void ARiderFacingTheWrongWayIsPutBackOnTheTrack ()
	{
		Play.Race();
		Track.Ride(7);
		AI_Bike ai = Program.Find<AI_Bike>("MotoEnemy_A");
		ai.rigidbody.isKinematic = true;
		// The rider is turned 180 degrees and the container is rotated, so it faces the wrong way.
		// It is still at height 0 after 19 frames and is lifted to height 2, facing along its
		// current waypoint, on the 20th.
		ai.transform.rotation = ai.transform.rotation * Quaternion.Euler(0, 180, 0);
		GameObject.FindGameObjectWithTag("container").transform.rotation = Quaternion.Euler(0, 30, 0);
		Host.Frames(19);
		Assert.Equal(0, ai.transform.position.y);
		Host.Frames(1);
		Assert.Equal(2, ai.transform.position.y);
		Assert.Equal(ai.wayPoint.forward, ai.transform.forward);
	}

	[Fact]
	public void AStuckRiderIsPutBackOnTheTrack ()
	{
		Play.Race();
		Track.Ride(7);
		AI_Bike ai = Program.Find<AI_Bike>("MotoEnemy_B");
		ai.rigidbody.isKinematic = true;
		// A kinematic rider stops moving; it is not yet reset after 20 frames but is put back at
		// height 2 within 10 more.
		Host.Frames(20);
		Assert.Equal(0, ai.transform.position.y);
		Host.Frames(10);
		Assert.Equal(2, ai.transform.position.y);
	}

	[Fact]
	public void TheTriggerZonesSteerSlowAndStopARider ()
	{
		Play.Race();
		Track.Ride(7);
		AI_Bike ai = Program.Find<AI_Bike>("MotoEnemy_A");
		// Triggers are fired by sending OnTriggerEnter with the rider's collider. The speed zone
		// cuts the rear torque to 0 and leaves a steer of 9, and the back trigger turns the torque
		// negative.
		GameObject.Find("TriggerSpeed").SendMessage("OnTriggerEnter", ai.collider);
		Host.Frames(1);
		Assert.Equal(0, ai.WheelR.motorTorque);
		Assert.Equal(9, ai.WheelF.steerAngle); // the steer angle that AI_Bike gives itself at the host's pace
		GameObject.Find("backTrigger").SendMessage("OnTriggerEnter", ai.collider);
		Host.Frames(1);
		Assert.Equal(-ai.Torque, ai.WheelR.motorTorque);
	}

	[Fact]
	public void TiltOrTouchSteersThePlayersBike ()
	{
		Play.Race();
		Track.Ride(5.5f);
		MotoBike_01 bike = Program.Find<MotoBike_01>("Player");
		// A tilt of 0.5 on x gives a steer angle of 10 at full torque. With touch controls, a
		// touch at x 100 steers -20 and one at x 1000 steers 20.
		Host.Tilt(new Vector3(0.5f, 0, 0));
		Host.Frames(1);
		Assert.Equal(10, bike.WheelF.steerAngle);
		Assert.Equal(bike.Torque, bike.WheelR.motorTorque);
		MotoBike_01.Controls = "";
		Host.Touch(new Vector2(100, 400));
		Host.Frames(1);
		Assert.Equal(-20, bike.WheelF.steerAngle);
		Host.Touch(new Vector2(1000, 400));
		Host.Frames(1);
		Assert.Equal(20, bike.WheelF.steerAngle);
		// Controls is a static field, so the test sets it back to Sensor for the races that
		// follow.
		MotoBike_01.Controls = "Sensor";
	}

	[Fact]
	public void ThePlayersWaypointsLapsAndSpeedReachTheHud ()
	{
		myPosition hud = Play.Race();
		MotoBike_01 bike = Program.Find<MotoBike_01>("Player");
		Track.Ride(12);
		Assert.True(bike.myWayPoint > 12);
		// The HUD's checkpoint count mirrors the bike's waypoint index, and the bike's static
		// speed equals the ride pace to three decimals.
		Assert.Equal(bike.myWayPoint, hud.myCheckpoints);
		Assert.True(Play.Shows("\"Checks : " + bike.myWayPoint + "\""));
		Assert.True(Play.Shows("\"2/2\""));
		Assert.Equal(Track.PlayerPace, MotoBike_01.mySpeed, 3);
	}

	[Fact]
	public void ThePlaceCountsTheRidersBehindAndAnOvertakeAnimates ()
	{
		myPosition hud = Play.Race();
		MotoBike_01 bike = Program.Find<MotoBike_01>("Player");
		AI_Bike[] riders = GameObject.FindGameObjectsWithTag("Enemy").Select(e => (AI_Bike)e.GetComponent("AI_Bike")).ToArray();
		for (int i = 0; i < 14; i++)
		{
			Track.Ride(1);
			Host.Frames(1);
			// The place is 7 minus the riders on a lower waypoint than the player; for example,
			// three riders behind give place 4. After 14 seconds the player leads with 1/7, and
			// the overtake animation has played.
			Assert.Equal(7 - riders.Count(r => r.myWayPoint < bike.myWayPoint), hud.Position);
		}
		Assert.True(Play.Shows("\"1/7\""));
		Assert.Contains("animation act_take", Host.events);
	}

	[Fact]
	public void PauseStopsTimeAndSoundUntilResumed ()
	{
		myPosition hud = Play.Race();
		CountDown countDown = Program.Find<CountDown>("Player");
		Track.Ride(6);
		Program.Tap(hud.PauseButtonR);
		// The HUD's position is taken after the pause tap; an unchanged position one ridden second
		// later shows that time has stopped.
		Vector3 at = hud.transform.position;
		Track.Ride(1);
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause && Camera.main.GetComponent<BlurEffect>().enabled);
		Assert.False(countDown.GUIButtons.active);
		Assert.Equal(at, hud.transform.position);
		Program.Tap(hud.ResumeR);
		Track.Ride(1);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause || Camera.main.GetComponent<BlurEffect>().enabled);
		Assert.True(countDown.GUIButtons.active);
		Assert.NotEqual(at, hud.transform.position);
	}

	[Fact]
	public void TheBackKeyPausesAndThePauseMenuRestartsOrLeaves ()
	{
		myPosition hud = Play.Race();
		Track.Ride(6);
		Host.Press(KeyCode.Escape);
		// Two frames after Escape the pause menu is up and the time scale is 0.
		Host.Frames(2);
		Assert.True(hud.showPause && Time.timeScale == 0);
		Program.Tap(hud.Restart2R);
		Assert.Equal("1", Application.loadedLevelName);
		// The reload destroys the old HUD script, so it now converts to false; the new one is
		// fetched from the reloaded Player.
		Assert.False(hud);
		hud = Program.Find<myPosition>("Player");
		Track.Ride(6);
		Assert.True(Play.Shows("[Pause]"));
		Program.Tap(hud.PauseButtonR);
		Program.Tap(hud.MainMenuR);
		Assert.Equal("Menu", Application.loadedLevelName);
		// Leaving for the menu from the pause screen must restore the time scale to 1.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheFinishShowsTheStandingsAndPaysOnce ()
	{
		myPosition hud = Play.Race();
		// XP starts at 50 in both the saved preference and the HUD, so the 350 checked later is 50
		// plus 300 earned. Credits go from 0 to 3000.
		PlayerPrefs.SetInt("XP", 50);
		hud.TotalXP = 50;
		Finish(hud);
		Host.Frames(1);
		Assert.True(Play.Shows("<Finish>"));
		Track.Ride(1.5f);
		Assert.True(Play.Shows("\"You\t\t\t\t\t"));
		Assert.True(Play.Shows("[Continue]"));
		// Two more seconds after the standings must not pay again: credits, XP and the ad count
		// stay as after the first payment.
		Track.Ride(2);
		Assert.Equal(3000, PlayerPrefs.GetInt("Credits"));
		Assert.Equal(350, PlayerPrefs.GetInt("XP"));
		Assert.Equal((int)hud.TimeMiliSec, PlayerPrefs.GetInt("MyScore"));
		Assert.Single(Host.events, "interstitial ad shown");
		// After the finish the camera follows MotoEnemy_A, and every AI rider's audio is disabled.
		Assert.Equal("MotoEnemy_A", Camera.main.GetComponent<CamSmoothFollow>().target.gameObject.name);
		Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), e => Assert.False(e.GetComponent<AudioSource>().enabled));
		Program.Tap(hud.ContinueR);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void AfterTheFinishTheBikeRidesItself ()
	{
		myPosition hud = Play.Race();
		MotoBike_01 bike = Program.Find<MotoBike_01>("Player");
		Finish(hud);
		// A full tilt right must leave the steer angle under half of SteerAngle, so after the
		// finish the bike steers itself and does not follow the tilt.
		Host.Tilt(new Vector3(1, 0, 0));
		Track.Ride(1);
		Assert.True(Mathf.Abs(bike.WheelF.steerAngle) < bike.SteerAngle / 2);
		Host.Tilt(Vector3.zero);
	}

	[Fact]
	public void APlaceBelowThirdEarnsNothingAndAShorterTimeKeepsTheSavedScore ()
	{
		myPosition hud = Play.Race();
		PlayerPrefs.SetInt("MyScore", 1000000);
		// A pace of 30 leaves the player last. The finally block puts back 48 because PlayerPace
		// is static and the later races rely on it.
		Track.PlayerPace = 30;
		try
		{
			Finish(hud);
			Track.Ride(1.5f);
		}
		finally
		{
			Track.PlayerPace = 48;
		}
		Assert.Equal(7, hud.Position);
		Assert.Equal(0, PlayerPrefs.GetInt("Credits"));
		// The saved score of 1000000 must survive this finish unchanged.
		Assert.Equal(1000000, PlayerPrefs.GetInt("MyScore"));
		Program.Tap(hud.RestartR);
		Assert.Equal("1", Application.loadedLevelName);
		// Restart reloads level 1 and clears the static finish flag, so the next race does not
		// start finished.
		Assert.False(myPosition.isDone);
	}

	[Fact]
	public void TheCameraFollowsThePlayer ()
	{
		myPosition hud = Play.Race();
		Track.Ride(9);
		Vector3 behind = hud.transform.position - Camera.main.transform.position;
		// After 9 seconds the camera sits 10 units behind the bike on the ground plane and 5 above
		// it.
		Assert.Equal(10, new Vector3(behind.x, 0, behind.z).magnitude, 3);
		Assert.Equal(-5, behind.y, 1);
	}

	[Fact]
	public void TheChosenBikeAndRiderPickTheirTextures ()
	{
		Play.Scene("TrackSelection");
		// The indices are saved after the selection scene has loaded but before Play. Bike index 2
		// gives the Ninja_Green texture, and rider index 1 gives Player_2, one above the index.
		// MotoEnemy_C wears Player_3.
		PlayerPrefs.SetInt("BikeIndex", 2);
		PlayerPrefs.SetInt("PlayerIndex", 1);
		Program.Tap(Program.Find<TrackGUI>("TrackManager").PlayR);
		Host.Frames(1);
		Assert.Equal("Ninja_Green", GameObject.Find("Bike body").renderer.material.mainTexture.name);
		Assert.Equal("Player_2", GameObject.Find("Rider").renderer.material.mainTexture.name);
		Assert.Equal("Player_3", Program.Find<AI_Bike>("MotoEnemy_C").gameObject.GetComponentsInChildren<Renderer>()[0].material.mainTexture.name);
	}
}
