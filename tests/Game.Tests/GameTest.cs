using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from a fresh engine and fails if a script threw or logged an error on the way.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> m_Log = new List<string> ();
	readonly List<string> m_Errors = new List<string> ();

	protected GameTest ()
	{
		Host.Reset ();
		UnityEngine.Random.InitState (1);
		StaticVariables._sSceneToLoad = "0_Menu";
		StaticVariables.mb_ShowLevelsel = false;
		AdManager.mb_TestPaid = false;
		Application.logMessageReceived += OnLog;
	}

	void OnLog (string text, string stack, LogType type)
	{
		m_Log.Add (text);
		if (type == LogType.Exception || type == LogType.Error)
			m_Errors.Add (text);
	}

	public void Dispose ()
	{
		Application.logMessageReceived -= OnLog;
		Assert.Empty (m_Errors);
	}

	// The mission 1 sniper scene of the example, woken and run to its objective page.
	protected static GameManager Mission ()
	{
		GameManager gm = MissionScene.Build ();
		Host.Run (0.5f);
		return gm;
	}
}
