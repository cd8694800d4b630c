// Stand-in for the minimap plug-in's controller: only keeps the transform the map follows.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
	public static MapCanvasController Instance;
	public Transform playerTransform;

	void Awake ()
	{
		Instance = this;
	}
}
