using UnityEngine;
using System.Linq;

public class Test_Selection : MonoBehaviour {

	/// <summary>
	/// Assault levels pick gun type 2 and the assault scene, the others type 1 and the sniper
	/// scene; both go through the loading scene.
	/// </summary>
	public void SelectLevel(int _num)
	{
		StaticVariables.mi_CurrentLevel = _num;
		if (StaticVariables._iAssaultLevels.Contains (_num)) {
			Debug.Log ("---- Level == "+_num);
	
				StaticVariables.mi_Guntype =2;
				StaticVariables._sSceneToLoad = "Assault_Forest";
		} else {
			Debug.Log ("---- Level == "+_num);
			
			StaticVariables.mi_Guntype =1;
			StaticVariables._sSceneToLoad = "Sniper_Forest";
		}
		    UnityEngine.SceneManagement.SceneManager.LoadScene ("LoadingScene");
	}
}
