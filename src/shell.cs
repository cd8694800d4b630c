/*
 * Plays a random clip from shellsounds on collision unless one is already playing, and destroys
 * the object waitTime seconds after Start.
 */
using UnityEngine;

public class shell : MonoBehaviour
{

    public AudioSource myAudioSource;
    public AudioClip[] shellsounds;

    public float waitTime = 2;


    void Start()
    {
        Destroy(this.gameObject, waitTime);

    }

    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        //Audio of hitting ground
        if (!myAudioSource.isPlaying)
        {
            myAudioSource.clip = shellsounds[Random.Range(0, shellsounds.Length)];
            myAudioSource.Play();
        }
    }
}
