using UnityEngine;

/// <summary>
/// Sits on the main camera of every scene and plays the button sounds that the GUI scripts ask for.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public AudioClip click, buy;
	
	void Click()
	{
		audio.PlayOneShot(click);
	}
	
	void Buy()
	{
		audio.PlayOneShot(buy);
	}
}
