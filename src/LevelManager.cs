/*
 * Activates the level to play in the game scene. In test mode, Start forces
 * StaticVariables.mi_CurrentLevel to the inspector's mi_SelectedLevel. Enable_Level enters the
 * GamePlay state, shows its UI and activates only the current level's object, then asks
 * GameManager to set initial properties.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public static LevelManager _instance;
    public bool    Is_Test;
    public GameObject[] mg_Levels;
    public int[] mi_LevelTimes;
    public int mi_SelectedLevel;

    void Awake()
    {
        _instance = this;
    }

	void Start ()
    {
        if (Is_Test) {
            StaticVariables.mi_CurrentLevel = mi_SelectedLevel;
        }
        else
        {
        }
	}

    public void Enable_Level()
    {
        GameManager._instance.m_GameState = GameManager.e_GameState.GamePlay;
        StartCoroutine(InGameUIHandler._instance.Show_UIObj(GameManager.e_GameState.GamePlay,0.001f));
        for (int i = 0; i < mg_Levels.Length; i++)
        {
            mg_Levels[i].SetActive(false);
        }
        // mi_CurrentLevel is 1-based, so level 3 activates mg_Levels[2].
        mg_Levels[StaticVariables.mi_CurrentLevel - 1].SetActive(true);

        GameManager._instance.Set_InitialProperties();
    }
}
