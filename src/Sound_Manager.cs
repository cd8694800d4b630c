/*
 * Keeps one persistent set of audio sources: the first Sound_Manager survives scene loads, and
 * later copies destroy themselves. The public AudioSource fields are played directly by other
 * scripts. mlist_Sounds, filled from the children, lets Stop_AllSounds stop everything.
 * ChangeSoundState toggles global mute.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sound_Manager : MonoBehaviour
{
    public static Sound_Manager _instance;


    [HeaderAttribute("Default Sounds:")]
    public AudioSource Sound_Menu;
    public AudioSource Sound_PlayBG;
    public AudioSource Sound_LeveFail;
    public AudioSource Sound_Levelcomplete;
    public AudioSource Sound_LevelcompleteAnim;
    public AudioSource Sound_ForestTheme;
    public AudioSource Sound_DesertTheme;
    public AudioSource Sound_Snow;
    public AudioSource Sound_BulletMove;
    public AudioSource Sound_Button;
    public AudioSource Sound_GunUnlocked;
    public AudioSource Sound_BloodSplit;

    [HeaderAttribute("Dino Sounds")]
    public AudioSource Sound_DinoAttack;
    public AudioSource Sound_DinoDie;

    [HideInInspector]
    public List<AudioSource> mlist_Sounds;

    void Awake()
    {
        // The manager persists across scenes, so a copy in a scene loaded again gives way to it.
        if (_instance)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(this);
        // mlist_Sounds gets one entry per child in child order, so each child is expected to carry
        // an AudioSource.
        for (int i = 0; i < this.transform.childCount; i++)
        {
            mlist_Sounds.Add(this.transform.GetChild(i).gameObject.GetComponent<AudioSource>());
        }
    }

    public void Stop_AllSounds()
    {
        for (int i = 0; i < mlist_Sounds.Count; i++)
        {
            mlist_Sounds[i].Stop();
        }
    }

    public void ChangeSoundState()
    {
        // Any value other than 1 counts as off and becomes 1, so repeated calls alternate between
        // 1 and 0. The result becomes AudioListener.volume.
        if (StaticVariables.iSoundStatus == 1)
        {
            StaticVariables.iSoundStatus = 0;
        }
        else
        {
            StaticVariables.iSoundStatus = 1;
        }
        AudioListener.volume = StaticVariables.iSoundStatus;
    }

}
