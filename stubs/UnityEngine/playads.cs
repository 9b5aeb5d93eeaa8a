// Stand-in for the Android ad plugin (Java class com.example.googleplayplugin.playads) that
// AdmobInterstitial reaches through AndroidJavaObject: no ad network, one interstitial at a time.
namespace UnityEngine
{
	internal class playads
	{
		bool loaded;

		public void playintads (string unitId) { loaded = true; }

		public bool isInterstitialLoaded () { return loaded; }

		public void displayInterstitial ()
		{
			loaded = false;
			Host.Record("interstitial ad shown");
		}
	}
}
