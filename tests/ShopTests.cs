/*
 * Covers the bike, rider and track shops. Tests page with the arrow buttons, tap the shown item's
 * select button, then check the credits left, the lock and selection saved in PlayerPrefs, the
 * static copies such as GarageGUI.myCredits and BikeIndex.myIndex, and the level that loads next.
 * Prices are not read directly but follow from the credit changes that the tests trace.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void ABikeBoughtInTheGarageIsPaidAndSelectedAndTheNextIsTestedAgainstTheBalanceLeft ()
	{
		// The garage shows the 6000 credits and the 70 XP that are saved.
		Play.Scene("Menu", 6000);
		PlayerPrefs.SetInt("XP", 70);
		MenuGUI menu = Program.Find<MenuGUI>("MenuGUI");
		Program.Tap(menu.CustomR);
		Program.Tap(menu.BikeR);
		Host.Frames(1);
		Assert.True(Play.Shows("\"$ 6000\""));
		Assert.True(Play.Shows("\"70\""));
		GarageGUI garage = Program.Find<GarageGUI>("GarageGUI");
		Program.Tap(garage.R_ArrowR);
		Host.Frames(1);
		Program.Tap(garage.R_ArrowR);
		Host.Frames(1);
		BikeLocked bike = Program.Find<BikeLocked>("Ninja_Green");
		// Two right arrows reach Ninja_Green. Buying it plays the buy sound and takes 6000 down to
		// 2000, both saved and in the static copy.
		Program.Tap(bike.SelectR);
		Assert.Contains("play once buy", Host.events);
		Assert.Equal(2000, PlayerPrefs.GetInt("Credits"));
		Assert.Equal(2000, GarageGUI.myCredits);
		Program.Tap(garage.L_ArrowR);
		Host.Frames(1);
		// With 2000 left, CBR_Blue stays locked and nothing is charged.
		Program.Tap(Program.Find<BikeLocked>("CBR_Blue").SelectR);
		Assert.Equal("Locked", PlayerPrefs.GetString("CBR_Blue"));
		Assert.Equal(2000, PlayerPrefs.GetInt("Credits"));
		Program.Tap(garage.R_ArrowR);
		Host.Frames(1);
		// A second tap on the now owned bike selects index 2 and returns to the menu.
		Program.Tap(bike.SelectR);
		Assert.Equal(2, PlayerPrefs.GetInt("BikeIndex"));
		Assert.Equal(2, BikeIndex.myIndex);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void ABikeIsRefusedForCreditsEqualToItsPriceAndTheFirstIsAlwaysOwned ()
	{
		Play.Scene("Garage", 2000);
		GarageGUI garage = Program.Find<GarageGUI>("GarageGUI");
		// CBR_Red starts unlocked whatever the credits.
		Assert.False(Program.Find<BikeLocked>("CBR_Red").locked);
		Program.Tap(garage.R_ArrowR);
		Host.Frames(1);
		Host.events.Clear();
		Program.Tap(Program.Find<BikeLocked>("CBR_Blue").SelectR);
		// With 2000 credits, equal to CBR_Blue's price, the tap only records the button and the
		// click sound; no buy sound plays and the bike stays locked.
		Assert.Equal(new[] { "tap Buy", "play once click" }, Host.events);
		Assert.Equal("Locked", PlayerPrefs.GetString("CBR_Blue"));
		Program.Tap(garage.BackR);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void TheSavedRiderShowsFirstAndASecondIsBoughtWithExactlyTheBalanceLeft ()
	{
		Play.Scene("Menu", 4500);
		PlayerPrefs.SetInt("PlayerIndex", 3);
		MenuGUI menu = Program.Find<MenuGUI>("MenuGUI");
		Program.Tap(menu.CustomR);
		Program.Tap(menu.PlayerR);
		Host.Frames(1);
		// The saved rider index 3 opens on Player_4; one right arrow wraps round to Player_1,
		// which is owned from the start.
		Assert.True(GameObject.Find("Player_4"));
		GarageGUI shop = Program.Find<GarageGUI>("PlayerGUI");
		Program.Tap(shop.R_ArrowR);
		Assert.True(GameObject.Find("Player_1"));
		Assert.False(Program.Find<PlayerLocked>("Player_1").locked);
		Program.Tap(shop.L_ArrowR);
		Program.Tap(shop.R_ArrowR);
		Program.Tap(shop.R_ArrowR);
		Program.Tap(shop.R_ArrowR);
		Host.Frames(1);
		Program.Tap(Program.Find<PlayerLocked>("Player_3").SelectR);
		// Player_3 takes 4500 down to 1500. Player_2 then costs exactly 1500 and is bought,
		// leaving 0, so riders, unlike bikes, can be bought when the credits equal the price.
		Assert.Equal(1500, PlayerPrefs.GetInt("Credits"));
		Program.Tap(shop.L_ArrowR);
		Host.Frames(1);
		PlayerLocked rider = Program.Find<PlayerLocked>("Player_2");
		Program.Tap(rider.SelectR);
		Assert.False(rider.locked);
		Assert.Equal(0, PlayerPrefs.GetInt("Credits"));
		Host.Frames(1);
		// A second tap selects rider index 1, which is saved and mirrored in PlayerIndex.myIndex,
		// and returns to the menu.
		Program.Tap(rider.SelectR);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerIndex"));
		Assert.Equal(1, PlayerIndex.myIndex);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void PlayStartsTheChosenTrackWithItsRewards ()
	{
		Play.Scene("TrackSelection");
		GarageGUI shop = Program.Find<GarageGUI>("TrackGUI");
		Program.Tap(shop.L_ArrowR);
		// A left arrow from the first track wraps to Track 8; two right arrows then reach track 2,
		// whose Play loads level 2 with XP rewards of 300, 200 and 100 and money rewards of 3000,
		// 2000 and 1000.
		Assert.True(GameObject.Find("Track 8"));
		Program.Tap(shop.R_ArrowR);
		Program.Tap(shop.R_ArrowR);
		Program.Tap(Program.Find<TrackGUI>("TrackManager").PlayR);
		Assert.Equal("2", Application.loadedLevelName);
		Assert.Equal(new[] { 300, 200, 100 }, myPosition.myXp);
		Assert.Equal(new[] { 3000, 2000, 1000 }, myPosition.myMoney);
	}
}
