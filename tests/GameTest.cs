using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through the example's start and commands, with a save folder of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	private readonly TextWriter m_OutOriginal = Console.Out;
	private readonly StringWriter m_Out = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(m_Out);
	}

	/// <summary>Starts the game as a new launch and runs the commands; returns what they printed.</summary>
	protected string Launch(params string[] arCommand)
	{
		Player.Start(m_strFolder);
		return Run(arCommand);
	}

	protected string Run(params string[] arCommand)
	{
		int nStart = m_Out.GetStringBuilder().Length;
		foreach (string strCommand in arCommand)
		{
			Player.Execute(strCommand);
		}
		return m_Out.ToString().Substring(nStart);
	}

	protected void ToStageSelect()
	{
		Launch("wait 4.5", "click ClickScreen");
		Assert.Equal("StageSelect", Scene);
	}

	/// <summary>Stage select → stage nNumber + 1, closing nHelpPages tutorial pages, until play starts.</summary>
	protected void Play(int nNumber, int nHelpPages = 1)
	{
		ToStageSelect();
		Run("click Number" + nNumber, "wait 2");
		for (int i = 0; i < nHelpPages; i++)
		{
			Assert.NotNull(Find("HelpPage" + i));
			Run("click ClickHelp", "wait 0.1");
		}
		Run("wait 4.2");
		Assert.NotNull(Find("MenuOpen"));
	}

	protected void Step(string strDirection)
	{
		Run("press " + strDirection, "wait 0.5");
	}

	protected static string Scene
	{
		get { return SceneManager.GetActiveScene().name; }
	}

	protected static SD_User USER
	{
		get { return SingletonMono<SaveDataManager>.instance.USER; }
	}

	/// <summary>The active object's GameObject named strName, or null.</summary>
	protected static GameObject Find(string strName)
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.name == strName)
			{
				return t.gameObject;
			}
		}
		return null;
	}

	protected static string TextOf(string strName)
	{
		return Find(strName).GetComponent<UnityEngine.UI.Text>().text;
	}

	public void Dispose()
	{
		Console.SetOut(m_OutOriginal);
		if (Directory.Exists(m_strFolder))
		{
			Directory.Delete(m_strFolder, true);
		}
		// Unity はスクリプトの例外をログに出して続けるので、ここで失敗にする
		Assert.DoesNotContain("[Exception]", m_Out.ToString());
	}
}
