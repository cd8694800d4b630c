/*
 * Shows a loading screen that mutes audio and waits two seconds. It then loads the scene named in
 * StaticVariables._sSceneToLoad asynchronously, filling a progress bar and a percentage each frame
 * while animating a "Loading" label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class LoadingPage : MonoBehaviour {
	
	private AsyncOperation _async;
	[SerializeField] private Image _ProgressBarSlider;
	void Awake()
	{
		AudioListener.volume=0;
		if (Sound_Manager._instance) {
			Sound_Manager._instance.Stop_AllSounds ();
		}
	}
	
	// Use this for initialization
	void Start () {

		Invoke ("RequestToLoadNextScene",2f);
		_ProgressBarSlider.fillAmount = 0.0f;
		txt_Loading1.text="0 %";
	}
	
	//Asynchromously load our scene
	private void RequestToLoadNextScene()
	{
		StartCoroutine(ieRequestToLoadNextScene());
	}
	
	private IEnumerator ieRequestToLoadNextScene() 
	{
		// With an empty scene name nothing loads. _async stays null, so the bar stays at 0 while
		// the label keeps animating.
		if (StaticVariables._sSceneToLoad == string.Empty) {
				yield break;
		}
		_async = Application.LoadLevelAsync(StaticVariables._sSceneToLoad);
		yield return _async;
	}
	
	void Update()
	{
		SetLoadingText();
		if (_async != null) 
		{
			
			// The fill is progress plus 0.1. For example, progress 0.5 gives a fill of about 0.6,
			// shown as "60 %".
			_ProgressBarSlider.fillAmount = _async.progress +0.1f;
			txt_Loading1.text=""+(int)(_ProgressBarSlider.fillAmount*100)+" %";


		}
	}

	public UnityEngine.UI.Text txt_Loading1;
	public UnityEngine.UI.Text txt_Loading;
	int length = 0;
	float timer = 0.0f;
	string _str="Loading";
	void SetLoadingText()
	{
		timer += Time.deltaTime;
		
		//We update our decoration every 0.1 seconds
		if(timer >= 0.1f)
		{
			timer = 0.0f;
			// Every 0.1 s the label gains one dot, up to three, then resets to none on the fourth
			// step. One full cycle takes 0.4 s.
			length++;
			
			if(length == 1)
			{
				_str = "Loading.";
			}
			else if(length == 2)
			{
				_str = "Loading..";
			}
			else if(length == 3)
			{
				_str = "Loading...";
			}
			else if(length == 4)
			{
				length = 0;
				_str = "Loading";
			}
			
			txt_Loading.text = _str;
		}
	}
}
