/*
 * Each load shows one environment and its matching skybox, then saves the next index so loads
 * cycle through them.
 */
using UnityEngine;

[System.Serializable]
public class menu_setting : MonoBehaviour {
	public GameObject[] env_array;
	public Material[] sk_array;

	private int rand;

	public void Awake() {
		rand=PlayerPrefs.GetInt("rand");
		// Index 0 is never shown; a missing or out-of-range saved value restarts at 1.
		if(rand>=env_array.Length || rand==0) rand=1;
		env_array[rand].active=true;
		RenderSettings.skybox = sk_array[rand];
		rand++;
		// With four environments, successive loads show 1, 2, 3, 1.
		if (rand==env_array.Length) rand=1;
		PlayerPrefs.SetInt("rand",rand);
	}
}
