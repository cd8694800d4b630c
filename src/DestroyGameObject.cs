/*
 * Destroys every object in DelObj whenever this component is enabled, and exposes the last
 * awakened instance as myScript.
 */
using UnityEngine;

public class DestroyGameObject : MonoBehaviour {

	public static DestroyGameObject myScript;

	public GameObject[] DelObj;


	void Awake(){
		myScript = this;
	}

	void Start () {
	}
	void Update () {
	
	}

	void OnEnable(){
		
		for(int i = 0; i < DelObj.Length; i++){
			Destroy(DelObj[i]);
		}
	}
}
