/*
 * Lays out the whole object tree in code: Build resets the engine, makes the camera and the App
 * object, then fills a new SceneController with eight screen roots, each made by a helper method.
 * The pieces come from a few helpers: child parents a fresh object, text adds an empty
 * EasyFontTextMesh, and label adds an Animation to that. Element adds a sprite plus blank clips
 * and empty sounds, and button is an element whose sprite is named after its function. The object
 * names given here are the ones Host's click command and screen output use.
 */
using UnityEngine;

/// <summary>
/// Builds the game's scene in code, as the Unity editor would have laid it out: the camera, the
/// AppController with its music, and every screen with its objects. Clips are blank placeholders.
/// </summary>
public static class SceneBuilder
{
	/// <summary>
	/// One clip, made once when the class is first used, fills all five animation slots of every
	/// element and outlives each Build.
	/// </summary>
	private static AnimationClip _blank = new AnimationClip();

	public static AppController Build()
	{
		// Reset is called before anything is created here, so it cannot clear objects made by this
		// Build.
		Engine.Reset();
		GameObject camera = new GameObject("Camera");
		// The camera sits ten units back on z, while Game places board cells at z 0.
		camera.transform.position = new Vector3(0, 0, -10);
		AppController app = new GameObject("App").AddComponent<AppController>();
		// The shake script lives on the camera, which AppController.ShakeCamera reaches through
		// _scrShakeCamera, while the music AudioSource sits on the App object itself.
		app._scrShakeCamera = camera.AddComponent<ShakeCamera>();
		app._asMusic = app.gameObject.AddComponent<AudioSource>();
		// Instructions and About come from the same builder and differ only in root name and in
		// text id, 3 or 4.
		app._sceneController = new SceneController
		{
			_scrMenu = menu(),
			_scrInstructions = instructions("SceneInstructions", 3),
			_scrAbout = instructions("SceneAbout", 4),
			_scrSelectLevel = selectLevel(),
			_scrLevel = level(),
			_scrGame = game(),
			_scrPause = pause(),
			_scrGameOver = gameOver(),
		};
		return app;
	}

	private static SceneMenu menu()
	{
		SceneMenu scene = screen<SceneMenu>("SceneMenu");
		scene._components = new MenuComponents
		{
			_goUnvLogo = element(scene.gameObject, "Logo", "IMG_logo").gameObject,
			_goBtnPlay = button(scene.gameObject, "BtnPlay", eButtonFunction.play),
			_goBtnMusic = button(scene.gameObject, "BtnMusic", eButtonFunction.music),
			_goBtnInstructions = button(scene.gameObject, "BtnInstructions", eButtonFunction.instructions),
			_goBtnAbout = button(scene.gameObject, "BtnAbout", eButtonFunction.about),
			_goBtnQuit = button(scene.gameObject, "BtnQuit", eButtonFunction.quit),
		};
		return scene;
	}

	private static SceneInstruction instructions(string _sName, int _iTextId)
	{
		SceneInstruction scene = screen<SceneInstruction>(_sName);
		scene._iTextId = _iTextId;
		scene._components = new InstructionComponents
		{
			_goUnvCenter = element(scene.gameObject, "Center", "IMG_window").gameObject,
			_goFntInstructions = text(scene.gameObject, "Text"),
			_goBtnBack = button(scene.gameObject, "BtnBack", eButtonFunction.back),
		};
		return scene;
	}

	private static SceneSelectLevel selectLevel()
	{
		SceneSelectLevel scene = screen<SceneSelectLevel>("SceneSelectLevel");
		scene._components = new SelectLevelsComponenet
		{
			_goUnvCenter = element(scene.gameObject, "Center", "IMG_window").gameObject,
			_goBtnBack = button(scene.gameObject, "BtnBack", eButtonFunction.menu),
			_goBtnLevels = new GameObject[59],
		};
		// Buttons Level1 to Level59 carry ids 1 to 59, with array slot i holding level i + 1. Each
		// gets a tk2dSprite because ButtonLevel.Init reads it and Reload sets it to open or
		// locked.
		for (int i = 0; i < 59; i++)
		{
			ButtonLevel btn = child(scene.gameObject, "Level" + (i + 1)).AddComponent<ButtonLevel>();
			btn.gameObject.AddComponent<tk2dSprite>();
			btn._iLevelId = i + 1;
			scene._components._goBtnLevels[i] = btn.gameObject;
		}

		SceneLevelsPackLineEff line = child(scene.gameObject, "PackLine").AddComponent<SceneLevelsPackLineEff>();
		line.gameObject.AddComponent<LineRenderer>();
		line._goLine = child(line.gameObject, "Line");
		line._goLine.AddComponent<MeshRenderer>();
		Transform[] points = new Transform[9];
		for (int i = 0; i < 9; i++)
		{
			points[i] = child(line.gameObject, "Point" + (i + 1)).transform;
			// The nine points zigzag along x from -4 to 4 while y alternates between 0 and 1:
			// Point1 is at (-4, 0), Point2 at (-3, 1) and Point5 at (0, 0).
			points[i].localPosition = new Vector3(i - 4, i % 2, 0);
		}
		line._points = new LinePoints
		{
			_tPoint1 = points[0], _tPoint2 = points[1], _tPoint3 = points[2], _tPoint4 = points[3], _tPoint5 = points[4],
			_tPoint6 = points[5], _tPoint7 = points[6], _tPoint8 = points[7], _tPoint9 = points[8],
		};
		return scene;
	}

	private static SceneLevel level()
	{
		SceneLevel scene = screen<SceneLevel>("SceneLevel");
		scene.gameObject.AddComponent<QuickViewController>();
		scene._components = new SceneLevelComponents
		{
			_goFntTitle = text(scene.gameObject, "Title"),
			_goUnvWindow = element(scene.gameObject, "QuickView", "IMG_window").gameObject,
			_goBtnBack = button(scene.gameObject, "BtnBack", eButtonFunction.levels),
			_goBtnPlay = button(scene.gameObject, "BtnPlay", eButtonFunction.startLevel),
		};
		return scene;
	}

	private static SceneGame game()
	{
		SceneGame scene = screen<SceneGame>("SceneGame");
		// Game goes on the screen root; its build later parents the rRcC cell objects under
		// GameArea, which Host.Screen prints as the grid.
		scene.gameObject.AddComponent<Game>();
		// Both clips are new empty AudioClips, which Game's playSound uses for swaps and
		// explosions.
		scene._sounds = new SoundGameInfo { _acSwap = new AudioClip(), _acExplosion = new AudioClip() };
		GameObject top = child(scene.gameObject, "TopBar");
		top.AddComponent<Animation>();
		// Score is nested in ScorePanel, which sits under TopBar, and each of these levels carries
		// its own Animation.
		GameObject scorePanel = child(top, "ScorePanel");
		scorePanel.AddComponent<Animation>();
		SceneGameComponents c = scene._components = new SceneGameComponents
		{
			_goGameTopBar = top,
			_goUnvTopArea = element(top, "TopArea", "IMG_topBar").gameObject,
			_goScore = text(scorePanel, "Score"),
			_goStarBar = child(top, "StarBar"),
			_goStarEffect1 = child(top, "StarEffect1"),
			_goStarEffect2 = child(top, "StarEffect2"),
			_goStarEffect3 = child(top, "StarEffect3"),
			_goMoveLess = child(top, "MoveLess"),
			_goRulesTime = button(top, "RulesTime", eButtonFunction.rules),
			_goRulesMoves = button(top, "RulesMoves", eButtonFunction.rules),
			_goRulesBlocks = button(top, "RulesBlocks", eButtonFunction.rules),
			_goRulesDownfall = button(top, "RulesDownfall", eButtonFunction.rules),
			_goRulesEscape = button(top, "RulesEscape", eButtonFunction.rules),
			_goPauseBtn = button(scene.gameObject, "BtnPause", eButtonFunction.pause),
			_goUnvGameArea = element(scene.gameObject, "GameArea", "IMG_board").gameObject,
			_goWinGoal = text(scene.gameObject, "WinGoal"),
			_goWinRules = text(scene.gameObject, "WinRules"),
		};
		// Host.Screen prints this tiled sprite's width, rounded.
		c._goStarBar.AddComponent<tk2dTiledSprite>();
		foreach (GameObject go in new[] { c._goStarEffect1, c._goStarEffect2, c._goStarEffect3, c._goMoveLess })
			go.AddComponent<ParticleSystem>();
		c._goWinGoal.AddComponent<WindowGoalController>();
		c._goWinRules.AddComponent<WindowTutorialController>();
		// Labels and clock parts hang under the rules buttons, so they are added only after the
		// initializer has created those buttons. The same label name, such as Moves, repeats under
		// different parents.
		c._goModeLblTime = label(c._goRulesTime, "Time");
		c._goTimeFg = child(c._goRulesTime, "ClockFg");
		c._goTimeBg = child(c._goRulesTime, "ClockBg");
		c._goModeLblMoves = label(c._goRulesMoves, "Moves");
		c._goModeLblBlocksMoves = label(c._goRulesBlocks, "Moves");
		c._goModeLblBlocksBlocks = label(c._goRulesBlocks, "Blocks");
		c._goModeLblDownfallMoves = label(c._goRulesDownfall, "Moves");
		c._goModeLblDownfallFalls = label(c._goRulesDownfall, "Downfalls");
		c._goModeLblEscapelMoves = label(c._goRulesEscape, "Moves");
		c._goModeLblEscapeEscp = label(c._goRulesEscape, "Escapers");
		return scene;
	}

	private static SceneGamePause pause()
	{
		SceneGamePause scene = screen<SceneGamePause>("ScenePause");
		scene._components = new SceneGamePauseComponents
		{
			_goUnvLogo = element(scene.gameObject, "Logo", "IMG_logo").gameObject,
			_goBtnBack = button(scene.gameObject, "BtnBack", eButtonFunction.resume),
			_goBtnRestart = button(scene.gameObject, "BtnRestart", eButtonFunction.restart),
			_goBtnMusic = button(scene.gameObject, "BtnMusic", eButtonFunction.music),
			_goBtnInstructions = button(scene.gameObject, "BtnInstructions", eButtonFunction.instructions),
			_goBtnAbout = button(scene.gameObject, "BtnAbout", eButtonFunction.about),
		};
		return scene;
	}

	private static SceneGameOver gameOver()
	{
		SceneGameOver scene = screen<SceneGameOver>("SceneGameOver");
		// All four win and lose vectors are Vector3.one, so both outcomes use the same values.
		SceneGameOverComponents c = scene._components = new SceneGameOverComponents
		{
			_goUnvWindow = element(scene.gameObject, "Window", "IMG_window").gameObject,
			_goFntLevel = text(scene.gameObject, "Level"),
			_goFntScore = text(scene.gameObject, "Score"),
			_goFntBestScore = text(scene.gameObject, "BestScore"),
			_goSprStar1 = child(scene.gameObject, "Star1"),
			_goSprStar2 = child(scene.gameObject, "Star2"),
			_goSprStar3 = child(scene.gameObject, "Star3"),
			_goBtnLevels = button(scene.gameObject, "BtnLevels", eButtonFunction.levels),
			_goBtnNextOrRestart = button(scene.gameObject, "BtnNextOrRestart", eButtonFunction.nextOrRestart),
			_goBtnRestartOrHome = button(scene.gameObject, "BtnRestartOrHome", eButtonFunction.restartOrHome),
			_goPsStar1 = child(scene.gameObject, "PsStar1"),
			_goPsStar2 = child(scene.gameObject, "PsStar2"),
			_goPsStar3 = child(scene.gameObject, "PsStar3"),
			_goPsScore = child(scene.gameObject, "PsScore"),
			_goPsBestScore = child(scene.gameObject, "PsBestScore"),
			_v3WinBtnNextOrRestart = Vector3.one,
			_v3LoseBtnNextOrRestart = Vector3.one,
			_v3WinBtnRestartOrHome = Vector3.one,
			_v3LoseBtnRestartOrHome = Vector3.one,
		};
		// The button and sprite fields point to the same object, since button already gives it a
		// tk2dSprite.
		c._goSprBtnNextOrRestart = c._goBtnNextOrRestart;
		c._goSprBtnRestartOrHome = c._goBtnRestartOrHome;
		c._goFntScore.AddComponent<Animation>();
		foreach (GameObject go in new[] { c._goSprStar1, c._goSprStar2, c._goSprStar3 })
		{
			go.AddComponent<tk2dSprite>();
			go.AddComponent<Animation>();
		}
		foreach (GameObject go in new[] { c._goPsStar1, c._goPsStar2, c._goPsStar3, c._goPsScore, c._goPsBestScore })
			go.AddComponent<ParticleSystem>();
		return scene;
	}

	private static T screen<T>(string _sName) where T : Scene
	{
		// Screen roots get no parent, so they sit at the top of the hierarchy beside App and
		// Camera.
		return new GameObject(_sName).AddComponent<T>();
	}

	private static GameObject child(GameObject _parent, string _sName)
	{
		GameObject go = new GameObject(_sName);
		// Setting transform.parent attaches the object, and both Host's walk and its Parent/Name
		// lookup follow this link.
		go.transform.parent = _parent.transform;
		return go;
	}

	private static GameObject text(GameObject _parent, string _sName)
	{
		GameObject go = child(_parent, _sName);
		// Text starts as an empty string so that Host.Screen's Replace call has a string even
		// before the screen sets the text.
		go.AddComponent<EasyFontTextMesh>().Text = string.Empty;
		return go;
	}

	private static GameObject label(GameObject _panel, string _sName)
	{
		GameObject go = text(_panel, _sName);
		go.AddComponent<Animation>();
		return go;
	}

	private static UniversalAVComponents element(GameObject _parent, string _sName, string _sSprite)
	{
		return element<UniversalAVComponents>(child(_parent, _sName), _sSprite);
	}

	private static T element<T>(GameObject _go, string _sSprite) where T : UniversalAVComponents
	{
		T av = _go.AddComponent<T>();
		// All five clip slots share _blank, and sounds come from a new ElementSounds with its own
		// defaults.
		av._animations = new ElementAnimations { _acShow = _blank, _acHide = _blank, _acPressed = _blank, _acReleased = _blank, _acClicked = _blank };
		av._sounds = new ElementSounds();
		// The sprite is set at build time, so Host.Screen shows it from the first frame.
		_go.AddComponent<tk2dSprite>().SetSprite(_sSprite);
		return av;
	}

	private static GameObject button(GameObject _parent, string _sName, eButtonFunction _eFunction)
	{
		// The sprite name is built from the enum name: eButtonFunction.play gives SPR_button/play,
		// which Host.Screen prints as [BtnPlay] SPR_button/play.
		ButtonFuncion btn = element<ButtonFuncion>(child(_parent, _sName), "SPR_button/" + _eFunction);
		// OnMouseUpAsButton hands this function to SceneController.OnButton.
		btn._eFunction = _eFunction;
		return btn.gameObject;
	}
}
