/*
 * Moves this object's local y to 150 over 5 seconds, restarting each cycle.
 */
using UnityEngine;

public class EffectSlide : MonoBehaviour {

	void Start () {
		iTween.MoveTo(gameObject, iTween.Hash("y", 150, "time", 5, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
	}
}
