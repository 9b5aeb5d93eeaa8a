using System;
using UnityEngine;

/// <summary>
/// The play button of the track selection: sets the track's rewards for places 1 to 3 and loads
/// the chosen race. The arrows, credits and back button are GarageGUI's.
/// </summary>
[Serializable]
public class TrackGUI : MonoBehaviour
{
	private float native_width = 1280f;

	private float native_height = 800f;

	public Rect PlayR = new Rect(0f, 0f, 0f, 0f);

	public GUIStyle PlayStyle;

	public int[] myXp;

	public int[] myMoney;

	public GameObject trackManager;

	public virtual void OnGUI()
	{
		float rx = Screen.width/native_width;
		float ry = Screen.height/native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, new Vector3(rx, ry, 1f));
		if (GUI.Button(PlayR, string.Empty, PlayStyle))
		{
			Camera.main.SendMessage("Click");
			myPosition.myXp = myXp;
			myPosition.myMoney = myMoney;
			Application.LoadLevel((trackManager.GetComponent<TrackManager>().TrackToSelect + 1).ToString());
		}
	}
}
