using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes afresh for a test.</summary>
static class Play
{
	public static void Scene (string name, int credits = 0)
	{
		Host.Reset();
		Scenes.Register();
		PlayerPrefs.SetInt("Credits", credits);
		Host.Load(name);
		Host.Frames(1);
	}

	/// <summary>Track 1, started from the track selection as the game starts it.</summary>
	public static myPosition Race ()
	{
		Scene("TrackSelection");
		Program.Tap(Program.Find<TrackGUI>("TrackManager").PlayR);
		return Program.Find<myPosition>("Player");
	}

	public static bool Shows (string text) { return Host.drawn.Any(d => d.Contains(text)); }
}
