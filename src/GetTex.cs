/*
 * At start, textures this renderer from Tex using the saved bike index when isBike is set,
 * otherwise the saved player index.
 */
using System;
using UnityEngine;

[Serializable]
public class GetTex : MonoBehaviour
{
	public Texture2D[] Tex;

	public int index;

	public bool isBike;

	public virtual void Start()
	{
		index = PlayerPrefs.GetInt("BikeIndex");
		if (isBike)
		{
			index = PlayerPrefs.GetInt("BikeIndex");
			renderer.material.mainTexture = Tex[index];
		}
		else
		{
			index = PlayerPrefs.GetInt("PlayerIndex");
		}
		// The stored index must lie inside Tex, otherwise an IndexOutOfRangeException is thrown.
		renderer.material.mainTexture = Tex[index];
	}

	public virtual void Main()
	{
	}
}
