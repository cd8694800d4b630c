using UnityEngine;

/// <summary>
/// Safari vehicle: each call drives it on toward mt_Destination at mf_Speed; iTween.Stop on the
/// vehicle halts it.
/// </summary>
public class VehicleHandler : MonoBehaviour
{
	public Transform mt_Destination;
	public float mf_Speed = 2f;

	public void MoveVehicle ()
	{
		float _time = Vector3.Distance (transform.position, mt_Destination.position) / mf_Speed;
		iTween.MoveTo (gameObject, iTween.Hash ("position", mt_Destination.position, "time", _time, "easetype", iTween.EaseType.linear));
	}
}
