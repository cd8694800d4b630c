/*
 * Culls objects on layer 9 beyond 70 units on the main camera; the other layers keep the far
 * plane.
 */
using UnityEngine;

public class CameraRenderingScript : MonoBehaviour {
	void Start () {
		float[] distances = new float[32];
		distances[9] = 70;
		Camera.main.layerCullDistances = distances;
	}
}
