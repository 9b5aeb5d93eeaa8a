/*
 * Sets this object's material texture to the entry of Tex at index temp when the object starts.
 */
using System;
using UnityEngine;

[Serializable]
public class GetRandomTex : MonoBehaviour
{
	public Texture2D[] Tex;

	public Material MainMat;

	public int temp;

	public virtual void Start()
	{
		gameObject.renderer.material.mainTexture = Tex[temp];
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
