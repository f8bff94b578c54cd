/*
 * Checks the main menu from a fresh start, the music toggle and how it lasts in the PlayerPrefs
 * file, the instructions and about screens, and the quit button.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsTheMenu()
	{
		string sScreen = new Play()._sScreen;
		Assert.StartsWith("== SceneMenu ==", sScreen);
		// Exactly one scene header is on the screen, so no other scene is drawn with the menu.
		Assert.Single(sScreen.Split("=="), s => s.Trim().StartsWith("Scene"));
		foreach (string sLine in new[] { "Logo IMG_logo", "[BtnPlay]", "[BtnMusic] SPR_music/0", "[BtnInstructions]", "[BtnAbout]", "[BtnQuit]" })
			Assert.Contains(sLine, sScreen);
	}

	[Fact]
	public void MusicTurnsOffAndOnAndHoldsAfterARestart()
	{
		Play play = new Play();
		play.Do("click BtnMusic");
		Assert.Equal("SPR_music/1", play.Sprite("BtnMusic"));
		Assert.False(play._host._app._asMusic.isPlaying);

		// A new Play on the same prefs file acts as a restart, and the music must stay off.
		play = new Play(play._sPrefs);
		Assert.Equal("SPR_music/1", play.Sprite("BtnMusic"));
		Assert.False(play._host._app._asMusic.isPlaying);
		play.Do("click BtnMusic");
		Assert.Equal("SPR_music/0", play.Sprite("BtnMusic"));
		Assert.True(play._host._app._asMusic.isPlaying);
	}

	[Theory]
	[InlineData("BtnInstructions", "SceneInstructions", 3)]
	[InlineData("BtnAbout", "SceneAbout", 4)]
	public void InfoScreenShowsItsTextAndBackReturns(string _sButton, string _sScene, int _iTextId)
	{
		Play play = new Play();
		string sScreen = play.Do("click " + _sButton);
		Assert.StartsWith("== " + _sScene + " ==", sScreen);
		// Text ids 3 and 4 hold the instructions and about screens' text, as paired in the cases
		// above.
		Assert.Equal(play._host._app.GetConfigTexts().getString(_iTextId), play.Text("Text"));
		Assert.Contains("[BtnBack]", sScreen);
		Assert.StartsWith("== SceneMenu ==", play.Do("click BtnBack"));
	}

	[Fact]
	public void QuitEndsTheProgram()
	{
		Play play = new Play();
		StringWriter output = new StringWriter();
		play._host.Run(new StringReader("click BtnQuit\nclick BtnPlay\n"), output);
		Assert.True(Engine.quit);
		// The click on BtnPlay after the quit must not run, so level select never appears in the
		// output.
		Assert.DoesNotContain("SceneSelectLevel", output.ToString());
	}
}
