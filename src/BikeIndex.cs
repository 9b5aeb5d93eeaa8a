using UnityEngine;

/// <summary>
/// The bike chosen in the garage, kept across scenes.
/// </summary>
public class BikeIndex : MonoBehaviour {
	public static int myIndex;
}
