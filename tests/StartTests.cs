/*
 * Drives the game with scripted launches, waits, clicks and back presses, then checks the scene,
 * screen texts, audio sources and saved PlayerPrefs values. Each Run continues from the state that
 * earlier steps left, and a second Launch checks what the saved data carries into the next run.
 */
using UnityEngine;
using Xunit;

/// <summary>Start-up, title, stage select, menu, rules and settings.</summary>
public class StartTests : GameTest
{
	/// <summary>
	/// Gets the AudioSource on a singleton sound manager, to check its mute or playing state.
	/// </summary>
	private static AudioSource SourceOf<T>() where T : MonoBehaviour
	{
		return SingletonMono<T>.instance.GetComponent<AudioSource>();
	}

	[Fact]
	public void StartSetsUpAndShowsTheTitleAfterTwoSeconds()
	{
		// The title is expected after 1.9 seconds but by 2.1, with the UUID already made during
		// Initialize.
		Launch("wait 1.9");
		Assert.Equal("Initialize", Scene);
		Assert.False(string.IsNullOrEmpty(USER.UUID));
		Run("wait 0.2");
		Assert.Equal("Title", Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("SD_User::PLAY_COUNT"));
		Assert.True(SourceOf<BGMManager>().isPlaying);
		Assert.Equal("HIDAMARI", SourceOf<BGMManager>().clip.name);
	}

	[Fact]
	public void BackQuitsAndTheNextRunKeepsTheSaveData()
	{
		Launch("wait 2.5");
		string strUUID = USER.UUID;
		Run("back");
		Assert.True(EngineHost.IsQuit);
		Launch("wait 2.5");
		Assert.Equal(strUUID, USER.UUID);
		Assert.Equal(2, PlayerPrefs.GetInt("SD_User::PLAY_COUNT"));
	}

	[Fact]
	public void TitleTogglesTheCreditAndGoesToStageSelectOnceTheFadeIsDone()
	{
		Launch("wait 2.5", "click ClickScreen");
		Assert.Equal("Title", Scene);
		// With the fade alpha still between 0.5 and 0.9, the click leaves the scene on Title.
		Assert.InRange(UI_Fade.instance.FADE_COLOR.a, 0.5f, 0.9f);
		Run("wait 2", "click ClickCredit");
		Assert.Null(Find("Image"));
		Assert.NotNull(Find("TextCredit"));
		Run("click ClickScreen");
		Assert.Equal("Title", Scene);
		Run("click ClickCredit");
		Assert.Null(Find("TextCredit"));
		Run("click ClickScreen");
		Assert.Equal("StageSelect", Scene);
	}

	[Fact]
	public void StageSelectOpensOnTheLastPlayedPageAndWrapsOverSixPages()
	{
		Launch("wait 4.5");
		// Labels are one above the stage ID, ten to a page: ID 37 (label 38) opens page 4, where
		// cleared ID 31 is label 32 in slot 1.
		USER.LAST_PLAY_STAGE_ID = 37;
		SingletonMono<SaveDataManager>.instance.GAME_LOG.GetStageRecord(31).CLEARED = true;
		Run("click ClickScreen");
		Assert.Equal("4/6", TextOf("TextPage"));
		Assert.Equal("32", TextOf("Number1Label"));
		Assert.NotNull(Find("Number1Cleared"));
		Assert.Null(Find("Number2Cleared"));
		// Three Next clicks go 4, 5, 6 and wrap to 1; Prev from 1 wraps to 6.
		Run("click ClickNext", "click ClickNext", "click ClickNext");
		Assert.Equal("1/6", TextOf("TextPage"));
		Run("click ClickPrev");
		Assert.Equal("6/6", TextOf("TextPage"));
		Assert.Equal("60", TextOf("Number9Label"));
		Run("click Number9");
		Assert.Equal("Main", Scene);
		// Slot 9 on page 6, label 60, starts stage ID 59.
		Assert.Equal(59, SingletonMono<VariableManager>.instance.m_nStageID);
	}

	[Fact]
	public void MenuLeadsToStageSelectRulesAndSettings()
	{
		ToStageSelect();
		Run("click ClickMenu", "click ClickExplain");
		Assert.Equal("Explain", Scene);
		Assert.Contains("【ルール】", TextOf("TextExplain"));
		Run("click ClickReturn", "click ClickConfig");
		Assert.Equal("Config", Scene);
		Run("click ClickReturn", "click ClickStageSelect");
		Assert.Equal("StageSelect", Scene);
		Assert.Equal("Menu", SingletonMono<VariableManager>.instance.m_strPreviousSceneName);
	}

	[Fact]
	public void ConfigTogglesAreShownAppliedAndSavedOnLeaving()
	{
		ToStageSelect();
		Run("click ClickMenu", "click ClickConfig");
		Assert.Equal("ON", TextOf("TextVoice"));
		Run("click ClickChangeContinuousInput", "click ClickChangeBGM", "click ClickChangeVoice", "click ClickChangeSE");
		Assert.Equal("OFF", TextOf("TextContinuousInput"));
		Assert.Equal("OFF", TextOf("TextVoice"));
		Assert.True(SourceOf<BGMManager>().mute);
		Assert.True(SourceOf<VoiceManger>().mute);
		Assert.True(SourceOf<SE2DManager>().mute);
		// Toggles act on the sounds at once, but VOICE_ON stays 1 in PlayerPrefs until Config is
		// left.
		Assert.Equal(1, PlayerPrefs.GetInt("SD_User::VOICE_ON"));
		Run("click ClickChangeBGM");
		Assert.False(SourceOf<BGMManager>().mute);
		Run("click ClickReturn", "back");
		Assert.Equal(0, PlayerPrefs.GetInt("SD_User::VOICE_ON"));

		// 次の起動でも保存した設定が各サウンドに反映される
		Launch("wait 2.5");
		Assert.True(SourceOf<VoiceManger>().mute);
		Assert.True(SourceOf<SE2DManager>().mute);
		Assert.False(SourceOf<BGMManager>().mute);
		Assert.False(USER.CONTINUOUS_INPUT_ON);
	}
}
