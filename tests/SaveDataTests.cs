/*
 * Saves settings, the last stage, the player name and a stage clear through one SaveDataManager,
 * then resets the engine on the same folder and checks that a new manager reads them back.
 */
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
	[Fact]
	public void SavedSettingsAndClearsAreReadBackByANewManager()
	{
		Launch("wait 0.1");
		SaveDataManager manager = SingletonMono<SaveDataManager>.instance;
		manager.USER.BGM_ON = false;
		// 99 is expected back as 59.
		manager.USER.LAST_PLAY_STAGE_ID = 99;
		// Only the first eight characters are expected back.
		manager.USER.PLAYER_NAME = "abcdefghij";
		manager.GAME_LOG.GetStageRecord(7).CLEARED = true;
		manager.SaveAll();
		SaveUtility.Save();

		EngineHost.Reset(m_strFolder);
		SaveDataManager loaded = new GameObject("SaveDataManager").AddComponent<SaveDataManager>();
		loaded.Setup();
		Assert.False(loaded.USER.BGM_ON);
		Assert.True(loaded.USER.SE_ON);
		Assert.Equal(59, loaded.USER.LAST_PLAY_STAGE_ID);
		Assert.Equal("abcdefgh", loaded.USER.PLAYER_NAME);
		Assert.True(loaded.GAME_LOG.GetStageRecord(7).CLEARED);
		Assert.False(loaded.GAME_LOG.GetStageRecord(8).CLEARED);
		Assert.Equal(manager.USER.UUID, loaded.USER.UUID);
	}
}
