/*
 * Owns the eight screens and moves between them. Init calls Init on every screen, then shows the
 * menu and records it as current. Most moves go through changeScene, which hides the current
 * screen, shows the next and records it, so _scrCurrent has to stay the screen on view.
 * SetSceneGameOver is the other path: it hides the game itself and brings in the result half a
 * second later. OnButton maps each button function to a screen change or a call on the game
 * screen, reading the chosen level from TmpData.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds the screens, moves between them and does what each button asks.
/// </summary>
[Serializable]
public class SceneController
{
	public SceneMenu _scrMenu;
	public SceneInstruction _scrInstructions;
	public SceneInstruction _scrAbout;
	public SceneSelectLevel _scrSelectLevel;
	public SceneLevel _scrLevel;
	public SceneGame _scrGame;
	public SceneGamePause _scrPause;
	public SceneGameOver _scrGameOver;

	private AppController _appController;
	private Scene _scrCurrent;
	/// <summary>
	/// Set only when instructions or about opens; back returns there, so from the pause screen back
	/// goes to pause again.
	/// </summary>
	private Scene _scrBeforeInfo;

	public void Init(AppController _controller)
	{
		_appController = _controller;
		// All eight fields have to be assigned before this runs, since each one is called here.
		foreach (Scene scene in new Scene[] { _scrMenu, _scrInstructions, _scrAbout, _scrSelectLevel, _scrLevel, _scrGame, _scrPause, _scrGameOver })
			scene.Init(_controller);

		_scrCurrent = _scrMenu;
		_scrMenu.Show();
	}

	public SceneGameOver GetGameOverScene() { return _scrGameOver; }

	public void SetSceneGameOver(eGameMode _mode, bool _bWin, int _iScore, int _iStars)
	{
		_scrGame.Hide();
		_appController._scrShakeCamera.startShakeEndLvl();
		_scrGameOver.SetGameOverProperties(_mode, _bWin, _iScore, _iStars);
		// The game screen was hidden above, so _scrCurrent is set directly here instead of through
		// changeScene.
		_scrGameOver.ShowWithDealey(0.5f);
		_scrCurrent = _scrGameOver;
	}

	/// <summary>
	/// The preview's level is set before the change so the screen shows it when it appears;
	/// nextOrRestart uses this to open the following level.
	/// </summary>
	public void ShowLevel(int _iLevelId)
	{
		_scrLevel.SetViewLevel(_iLevelId);
		changeScene(_scrLevel);
	}

	public void OnButton(ButtonFuncion _btn)
	{
		switch (_btn._eFunction)
		{
		case eButtonFunction.play:			changeScene(_scrSelectLevel);	break;
		case eButtonFunction.menu:			changeScene(_scrMenu);			break;
		case eButtonFunction.levels:		changeScene(_scrSelectLevel);	break;
		case eButtonFunction.back:			changeScene(_scrBeforeInfo);	break;
		case eButtonFunction.quit:			Application.Quit();				break;
		case eButtonFunction.rules:			_scrGame.showRules();			break;
		case eButtonFunction.restart:		restartGame();					break;
		case eButtonFunction.music:
			_appController.GetMusicController().ChangeMusicState();
			_btn.ChangeButtonMusicSprite(_appController.GetMusicController().IsEnableMusic());
			break;
		case eButtonFunction.instructions:
		case eButtonFunction.about:
			// The origin is recorded before the change, because changeScene overwrites
			// _scrCurrent.
			_scrBeforeInfo = _scrCurrent;
			changeScene(_btn._eFunction == eButtonFunction.about ? _scrAbout : _scrInstructions);
			break;
		case eButtonFunction.startLevel:
			changeScene(_scrGame);
			// StartGame takes the path that the level preview left in TmpData.
			_scrGame.StartGame(TmpData._sLevelPath);
			break;
		case eButtonFunction.pause:
			// The board is paused before its screen is hidden and the pause screen shown.
			_scrGame.GamePause();
			changeScene(_scrPause);
			break;
		case eButtonFunction.resume:
			changeScene(_scrGame);
			_scrGame.ShowAfterPause(0.2f);
			break;
		case eButtonFunction.nextOrRestart:
			// The same bound as the unlock in SceneGameOver: the last level has no next one.
			if (_scrGameOver.IsWinLevel() && TmpData._iLevelId + 1 < 60)
				ShowLevel(TmpData._iLevelId + 1);
			else
				restartGame();
			break;
		case eButtonFunction.restartOrHome:
			// With nextOrRestart, a win offers next or restart and a loss offers restart or home.
			if (_scrGameOver.IsWinLevel())
				restartGame();
			else
				changeScene(_scrMenu);
			break;
		}
	}

	/// <summary>
	/// Restart is reached from restart, from nextOrRestart on a loss or on the last level, and from
	/// restartOrHome on a win.
	/// </summary>
	private void restartGame()
	{
		changeScene(_scrGame);
		_scrGame.RestartGame();
	}

	/// <summary>
	/// Leaving the game-over screen for any screen but the game frees the game.
	/// </summary>
	private void changeScene(Scene _scrNext)
	{
		// Example: going from game over to the menu frees the game, while going from game over to
		// the game screen (restart) keeps it.
		if (_scrCurrent == _scrGameOver && _scrNext != _scrGame)
			_scrGame.FreeMemory();

		// Hide comes before Show. If the next screen is the current one, the base Scene's Activate
		// clears the hiding flag afterwards, so the screen stays active.
		_scrCurrent.Hide();
		_scrNext.Show();
		_scrCurrent = _scrNext;
	}
}
