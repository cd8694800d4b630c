/*
 * Breaks a brain model apart: Start gathers the direct children of mg_BrainObj as parts, and
 * pressing B unparents this object and flings each part under gravity.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BrainExplosion : MonoBehaviour {
	
	public GameObject mg_BrainObj;

	public List<GameObject> mlist_Parts;

	void Start () {
		for(int i = 0; i < mg_BrainObj.transform.childCount; i++){
			mlist_Parts.Add(mg_BrainObj.transform.GetChild(i).gameObject);
		}
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.B)){
			StartCoroutine(Call_BrainExplosion(0));
		}
	}

	public IEnumerator Call_BrainExplosion(float _delay){
		yield return new WaitForSeconds(_delay);
		transform.parent = null;
		for(int i = 0; i< mlist_Parts.Count; i ++){
			// Each axis gets an integer from -50 to 49, because the int overload of Random.Range
			// excludes its maximum.
			mlist_Parts[i].GetComponent<Rigidbody>().AddForce(Random.Range(-50,50), Random.Range(-50,50), Random.Range(-50,50));
			mlist_Parts[i].GetComponent<Rigidbody>().useGravity = true;
		}
	}
}
