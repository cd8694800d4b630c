using UnityEngine;

public class RotateObject : MonoBehaviour {

    public float RoteationSpeed;
    public bool mb_ZAxis;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The rotation axis is the object's current up vector; mb_ZAxis is not read here. The rate
        // is RoteationSpeed degrees per second.
        transform.Rotate(transform.up * RoteationSpeed * Time.deltaTime);
   }

  
}
