/*
 * Checks the screenshot and share during play, and the result screen's reveal, buttons, share and
 * review request. Tests either play stage 1 to its end or use ShowResult. That helper launches the
 * game, writes the stage, outcome and review count into VariableManager and the user data, then
 * loads Result directly. Share, store and ad calls are checked in the printed output that Run
 * returns. The screenshot is checked through the PNG written to the temporary folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Screenshot and share in play, and the result screen.</summary>
public class ResultTests : GameTest
{
	private static int Count(string strText, string strPart)
	{
		// Splitting on the part gives one more piece than there are matches; for example, "a,b,a"
		// split on "a" gives three pieces, so the count is 2.
		return strText.Split(new[] { strPart }, System.StringSplitOptions.None).Length - 1;
	}

	/// <summary>The result of stage nStageID + 1, shown until its buttons are up.</summary>
	private string ShowResult(int nStageID, bool bClear, int nReviewCount = 10)
	{
		// The 2.5 second wait leaves the launch settled before the shared objects are changed and
		// Result is loaded in place of play.
		Launch("wait 2.5");
		USER.REVIEW_COUNT = nReviewCount;
		VariableManager variable = SingletonMono<VariableManager>.instance;
		variable.m_nStageID = nStageID;
		variable.resultData.nID = nStageID;
		variable.resultData.bClear = bClear;
		SceneManager.LoadScene("Result");
		return Run("wait 4");
	}

	[Fact]
	public void ScreenshotInPlaySharesTheStageWithAPngOfTheScreen()
	{
		Play(0);
		Run("click ClickScreenShot", "wait 0.1");
		Assert.Equal("CAMERA", SingletonMono<SE2DManager>.instance.GetComponent<AudioSource>().clip.name);
		// The texture width and the reloaded height below match the 720 by 1280 screen, so the
		// screenshot covers the whole screen.
		string strOut = Run("click ClickScreenShot", "wait 0.6");
		Assert.Equal(720, Find("UI_ScreenShot").GetComponent<RawImage>().texture.width);
		strOut += Run("wait 1.5");
		Assert.Equal(1, Count(strOut, "[SocialConnector] Share"));
		Assert.Contains("Stage1で遊んでいます", strOut);
		Assert.Contains("game.png (exists)", strOut);
		byte[] arPng = File.ReadAllBytes(ScreenShot.GetTemporaryFilePath("game.png"));
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, arPng.Take(4));
		Assert.Equal(1280, ScreenShot.LoadTexture(ScreenShot.GetTemporaryFilePath("game.png")).height);
		Step("Up");
		Assert.Equal(new IntVector2(0, 1), Object.FindObjectOfType<PlayerController>().m_vecTargetGridPosition);
	}

	[Fact]
	public void ResultRevealsStepByStepThenNextGoesToTheFollowingStage()
	{
		Play(0);
		Run("press Up", "wait 0.5", "press Up", "wait 9");
		Assert.Equal("Result", Scene);
		Assert.Equal("Stage1", TextOf("TextTitle"));
		// Details stay empty until the first tap. The second tap shows the buttons, and Next after
		// clearing stage ID 0 sets ID 1.
		Assert.Equal("", TextOf("TextDetail"));
		Run("tap");
		Assert.Contains("ゴールにたどり着きました", TextOf("TextDetail"));
		Assert.False(Find("ClickNext").GetComponent<Button>().interactable);
		Run("tap");
		Assert.Null(Find("ClickRetry"));
		Run("click ClickNext");
		Assert.Equal("Main", Scene);
		Assert.Equal(1, SingletonMono<VariableManager>.instance.m_nStageID);
	}

	[Theory]
	[InlineData(58, true, "ClickNext", "ClickRetry", "Main", 59)]
	[InlineData(59, true, "ClickRetry", "ClickNext", "Main", 59)]
	[InlineData(3, false, "ClickRetry", "ClickNext", "Main", 3)]
	[InlineData(3, false, "ClickStageSelect", "ClickNext", "StageSelect", 3)]
	public void NextOnlyAfterAClearBelowTheLastStage(int nStageID, bool bClear, string strClick, string strHidden, string strScene, int nNextStageID)
	{
		ShowResult(nStageID, bClear);
		Assert.Null(Find(strHidden));
		Run("click " + strClick);
		Assert.Equal(strScene, Scene);
		Assert.Equal(nNextStageID, SingletonMono<VariableManager>.instance.m_nStageID);
	}

	[Fact]
	public void ShareAttachesTheScreenshotOnlyWhereItExists()
	{
		ShowResult(3, false);
		// Two quick clicks give one share, and with no screenshot file, no image is attached.
		string strOut = Run("click ClickShareButton", "click ClickShareButton", "wait 1.1");
		Assert.Equal(1, Count(strOut, "[SocialConnector] Share"));
		Assert.Contains("空に消えていってしまいました", strOut);
		Assert.DoesNotContain("image=", strOut);
		// A 4 by 4 PNG is written so that the screenshot file exists for the next share.
		File.WriteAllBytes(ScreenShot.GetTemporaryFilePath("game.png"), new Texture2D(4, 4).EncodeToPNG());
		strOut = Run("click ClickShareButton", "wait 1.1");
		Assert.Contains("game.png (exists)", strOut);
	}

	[Theory]
	[InlineData(10, true, 9, false)]
	[InlineData(0, false, 0, false)]
	[InlineData(0, true, 20, true)]
	public void TheReviewCountdownAsksOnAClearAtZero(int nCount, bool bClear, int nCountAfter, bool bRequest)
	{
		string strOut = ShowResult(3, bClear, nCount);
		Assert.Equal(nCountAfter, PlayerPrefs.GetInt("SD_User::REVIEW_COUNT"));
		Assert.Equal(bRequest, Find("UI_RequestReview") != null);
		Assert.Equal(!bRequest, strOut.Contains("[AdMobInterstitial] Show"));
	}

	[Theory]
	[InlineData("ClickRRYes", false, true)]
	[InlineData("ClickRRNo", false, false)]
	[InlineData("ClickRRLater", true, false)]
	public void TheReviewRequestAnswers(string strClick, bool bStillAsking, bool bOpensStore)
	{
		ShowResult(3, true, 0);
		string strOut = Run("click " + strClick, "wait 0.6");
		Assert.Null(Find("UI_RequestReview"));
		Assert.Equal(bStillAsking, USER.REVIEW_REQUEST);
		Assert.Equal(bOpensStore, strOut.Contains("[OpenURL] https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier));
	}
}
