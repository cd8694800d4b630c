using UnityEngine;

public class weaponSway : MonoBehaviour
{
    public Transform myCamera;
    private Vector3 originalLocalRot; // Object's local rotation at the start of the scene.
    private Vector3 prevRotation; // Rotation of the camera parent in the previous frame.

    public bool doaim;
    public float maxrotate = 15f; // Minimum and maximum values of claws rotational sway shift.
    public float speed = 2f; // How fast the claws move.
    
    public float smooth = 0.3f; // How smooth claws' movements are.

    
    public float Ytilt; // Rotational shift of the camera on Y axis
    public float Xtilt; // Rotational shift of the camera on X axis
    private float clamp;


    void Start()
    {
        originalLocalRot = transform.localEulerAngles; // Get initial localRotation of the claws

        prevRotation = myCamera.transform.eulerAngles; // Get the rotational value of the camera's parent object
    }

    void LateUpdate()
    {


        // While aiming the tilt limit is a sixth, e.g. 15 becomes 2.5 degrees.
        if (doaim)
            clamp = maxrotate / 6;
        else clamp = maxrotate;


        
        // Camera turn speed in degrees per second, taken the short way across the 360 wrap.
        Vector3 deltaRotation = new Vector3(Mathf.DeltaAngle(prevRotation.x, myCamera.transform.eulerAngles.x), Mathf.DeltaAngle(prevRotation.y, myCamera.transform.eulerAngles.y), 0) / Time.deltaTime;

        // Store parent rotation into a variable so we can get the delta rotation next frame.
        prevRotation = myCamera.transform.eulerAngles;
        
        // Dividing by 20 and flooring means a turn of 100 degrees per second gives a tilt of 5.
        Ytilt = deltaRotation.y / 20;
        Xtilt = deltaRotation.x / 20;

        // Floor rounds toward negative infinity, so small leftward turns still give -1 while small
        // rightward ones give 0.
        Ytilt = Mathf.Floor(Ytilt);
        Xtilt = Mathf.Floor(Xtilt);

        Ytilt = Mathf.Clamp(Ytilt, -clamp, clamp);
        Xtilt = Mathf.Clamp(Xtilt, -clamp, clamp);
        // Clamp the values of our rotation shift, so we do not spin around.


        // Calculate final rotation
        Vector3 finalRotation = new Vector3(originalLocalRot.x - Xtilt,
                                                originalLocalRot.y - Ytilt,
                                                    originalLocalRot.z);

        // Lerp entire gun's localRotation by our final value, so we get a smooth effect.
        if(Time.deltaTime != 0)
        transform.localRotation = Quaternion.Lerp(transform.localRotation,
                                                   Quaternion.Euler(finalRotation),
                                                     smooth * Time.deltaTime * speed);




    }
}
