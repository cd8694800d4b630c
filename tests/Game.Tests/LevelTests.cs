using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void Begin_ShowsObjectiveThenPlacesTheGunAndGivesAnimalsThePlayer ()
	{
		GameManager gm = Mission ();
		Assert.Equal ("Hunt the deer with a head shot", InGameUIHandler._instance.Text_Objective.text);
		Assert.Equal ("150", InGameUIHandler._instance.Text_SuccessReward.text);

		InGameUIHandler._instance.OnBtnClick ("Btn_Begin");
		Host.Run (0.5f);

		Assert.Equal (GameManager.e_GameState.GamePlay, gm.m_GameState);
		Assert.True (gm.mlist_Snipers [0].activeSelf);
		Assert.Equal (gm.mt_LevelPos [0].position, gm.mlist_Snipers [0].transform.position);
		Assert.Same (gm.mlist_Snipers [0], gm.scr_LevelInfo.SniperInfo.mlist_Animals [0].mg_Player);
		Assert.Same (gm.spr_Scopes [0], gm.im_Scope.sprite);
		Assert.True (InGameUIHandler._instance.mg_Tuto [0].activeSelf);
		Assert.True (InGameUIHandler._instance.mg_Slider.activeSelf);
		Assert.False (InGameUIHandler._instance.mg_BtnZoom.activeSelf);
	}
}
