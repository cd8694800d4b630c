using UnityEngine;

public class RotateObject : MonoBehaviour {

    public float RoteationSpeed;
    public bool mb_ZAxis;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The rotation axis is the object's own up; mb_ZAxis is not read here. The rate is
        // RoteationSpeed degrees per second.
        transform.Rotate(Vector3.up * RoteationSpeed * Time.deltaTime);
   }

  
}
