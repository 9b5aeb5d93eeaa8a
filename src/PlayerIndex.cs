using UnityEngine;

/// <summary>
/// The rider chosen in the rider selection, kept across scenes.
/// </summary>
public class PlayerIndex : MonoBehaviour {
	public static int myIndex;
}
