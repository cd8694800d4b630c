// Stand-in for the Camera Filter Pack colour-adjust image effect: an empty script the game enables and disables.
using UnityEngine;

public class CameraFilterPack_Colors_Adjust_ColorRGB : MonoBehaviour
{
}
