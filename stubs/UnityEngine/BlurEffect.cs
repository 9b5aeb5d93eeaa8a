using UnityEngine;

// Stand-in for the BlurEffect image effect of the standard assets: nothing is rendered here, so
// it is a plain component that the pause screen switches on and off.
public class BlurEffect : MonoBehaviour
{
}
