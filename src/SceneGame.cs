/*
 * Runs one level of the game scene: it loads the level config, picks one of five goal modes (time,
 * downfall, escape, blocks, or the default moves mode) and keeps the top-bar counters, score and
 * star bar in step with gameplay events. Init looks up components once. StartGame or RestartGame
 * then clears counters in resetVar, sets up the mode in setGameProperty, briefly scales the game
 * area up so Game can build the board, and opens the goal window. Play begins only when HideGoal
 * or ShowAfterPause runs the delayed WaitforShow coroutine. Public callbacks such as incScore,
 * updateMoves, the update*Count methods and CheckGameOver change the counters, and setFinalPropery
 * records the stars and the end state.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneGame : Scene
{
	//declaração das variáveis de controle
	public SceneGameComponents 		_components;
	private bool					_bIsEnableControls;
	/// <summary>
	/// Set by setDownfallProperty and cleared by resetVar. While it is true, updateMoves and
	/// setGameProperty keep downfall disabled.
	/// </summary>
	public bool						_bDownfallObjWasDefined;
	private bool					_bStar1WasPlayed;
	private bool					_bStar2WasPlayed;
	private bool					_bStar3WasPlayed;
	/// <summary>
	/// Seconds left in time mode. updateTime counts it down and clamps it at 0.
	/// </summary>
	private float					_fTimeToEndLevel;
	private float					_fElapsedTime;
	/// <summary>
	/// Target width for the star bar, reused as the gap still to cover. _fStarDimensionX below is
	/// the drawn width, kept between 0 and 230.
	/// </summary>
	private float				_fStarDimensionTmpX;
	private float				_fStarDimensionX;
	private int						_iScore;
	/// <summary>
	/// Points awarded but not yet shown. updateScore moves them into _iScore over several frames.
	/// </summary>
	private int						_iScoreInc;
	private int						_iMoves;
	private int						_iBlocks;
	private int						_iEscapers;
	private int						_iDownfalls;
	private int						_iEarnedStars;
	/// <summary>
	/// Moves between downfall activations, computed in setGameProperty.
	/// </summary>
	private int						_iStepsPerDownfall;
	private int						_iActualLevel = 9;
	/// <summary>
	/// resetVar sets this back to 2. Both the score and the star bar advance by at most half the
	/// remaining gap per frame.
	/// </summary>
	private int						_iScoreDivisor = 2;
	private eGameMode				_eGameMode;
	private GameState				_eGameState;
	/// <summary>
	/// _animMoves and _animGoal are reassigned per mode by setGameProperty to the label animations
	/// of the active mode.
	/// </summary>
	private Animation				_animScore;
	private Animation				_animMoves;
	private Animation				_animGoal;
	
	private EasyFontTextMesh		_fntScore;
	private EasyFontTextMesh		_fntMoves;
	private EasyFontTextMesh		_fntTime;
	private EasyFontTextMesh		_fntBlockMoves;
	private EasyFontTextMesh		_fntBlockBlcks;
	private EasyFontTextMesh		_fntDownfallDfs;
	private EasyFontTextMesh		_fntDownfallMoves;
	private EasyFontTextMesh		_fntEscapeEscprs;
	private EasyFontTextMesh		_fntEscapeEscprsMoves;
	public SoundGameInfo _sounds;
	
	private ParticleSystem			_psMovesEffect;
	private tk2dTiledSprite			_tk2dStarSprite;
	
	private ConfigManager			_configManager;
	private LevelConfig				_configLevel;
	
	private Animation				_animTop;
	private WindowTutorialController _rulesController;
	private WindowGoalController	_goalsController;
	
	private Game					_scrGame;
	private UniversalAVComponents	_scrUnvGameArea;
	private UniversalAVComponents	_scrUnvTopBar;

	/// <summary>
	/// Order matters: initComponents fetches the components that initScripts then initializes.
	/// </summary>
	public override void Init (AppController _controller)
	{
		base.Init(_controller);
		
		initVars();
		initComponents();
		initScripts();
	}
	
	private void initVars()
	{
		SetReverseAnimation(false);
		SetShowTime(0.2f);
		SetHideTime(0.2f);
	}
	
	private void initComponents()
	{
		// The Game component must be on the same GameObject as this scene.
		_scrGame 	= GetComponent<Game>();
		
		_configManager = _appController.GetConfigManager();
		
		_eGameMode 	= eGameMode.undef;
		_eGameState = GameState.init;

		_animTop = _components._goGameTopBar.GetComponent<Animation>();
		
		_goalsController = _components._goWinGoal.GetComponent<WindowGoalController>();
		_rulesController = _components._goWinRules.GetComponent<WindowTutorialController>();
		
		_fntScore = _components._goScore.GetComponent<EasyFontTextMesh>();
		// At Init the score is still its default of 0.
		_fntScore.Text = string.Empty + _iScore;

		_fntMoves = _components._goModeLblMoves.GetComponent<EasyFontTextMesh>();

		_fntTime = 	_components._goModeLblTime.GetComponent<EasyFontTextMesh>();

		_fntBlockMoves = 	_components._goModeLblBlocksMoves.GetComponent<EasyFontTextMesh>();
		_fntBlockBlcks = 	_components._goModeLblBlocksBlocks.GetComponent<EasyFontTextMesh>();
		_fntDownfallDfs = 	_components._goModeLblDownfallFalls.GetComponent<EasyFontTextMesh>();
		_fntDownfallMoves = _components._goModeLblDownfallMoves.GetComponent<EasyFontTextMesh>();
		_fntEscapeEscprs = 	_components._goModeLblEscapeEscp.GetComponent<EasyFontTextMesh>();	
		_fntEscapeEscprsMoves = _components._goModeLblEscapelMoves.GetComponent<EasyFontTextMesh>();
		
		// The score pulse animation sits on the parent of the score label.
		_animScore = _components._goScore.transform.parent.GetComponent<Animation>();
		
		_psMovesEffect = _components._goMoveLess.GetComponent<ParticleSystem>();
		
		_tk2dStarSprite = _components._goStarBar.GetComponent<tk2dTiledSprite>();
		
		_scrUnvGameArea = _components._goUnvGameArea.GetComponent<UniversalAVComponents>();
		_scrUnvTopBar = _components._goUnvTopArea.GetComponent<UniversalAVComponents>();
	}
	
	private void initScripts()
	{
		_scrUnvGameArea.Init();
		_scrUnvTopBar.Init();
		
		_goalsController.init();
		_rulesController.init();
	}

	/// <summary>
	/// The config is loaded first because resetVar and setGameProperty read _configLevel.
	/// </summary>
	public void StartGame( string _sLevelPath ) 
	{
		_configLevel = _appController.GetConfigManager().loadLevelWithPath(_sLevelPath, false);
		resetVar();
		setGameProperty();
		
		//Show Game Area
		_scrUnvGameArea.transform.localScale = Vector3.one;
		//EXECUTAR AÇÃO DO SCRIPT
		_scrGame.startGame( _sLevelPath, this);
		//Esconder novamente o objeto.
		_scrUnvGameArea.transform.localScale = Vector3.zero;

		// Gameplay stays disabled until the goal window is dismissed through HideGoal.
		_goalsController.Show(_configManager, _scrGame.getLevelProp());
	}
	
	/// <summary>
	/// Reuses the _configLevel already loaded by StartGame.
	/// </summary>
	public void RestartGame()
	{
		resetVar();
		setGameProperty();
		
		// Same temporary scale-up as in StartGame, so Game can rebuild the board before it is
		// hidden again.
		_scrUnvGameArea.transform.localScale = Vector3.one;
		_scrGame.restart();
		_scrUnvGameArea.transform.localScale = Vector3.zero;
		
		_goalsController.Show (_configManager, _scrGame.getLevelProp());
	}
	
	/// <summary>
	/// Enables the controls that IsEnableControlls and isEnableControlls report.
	/// </summary>
	public void ShowGame()
	{
		_bIsEnableControls = true;
		
		_scrUnvGameArea.Show(); 
		_scrUnvTopBar.Show();
	}
	
	public void HideGame()
	{
		_bIsEnableControls = false;
		
		_scrUnvGameArea.Hide(); 
		_scrUnvTopBar.Hide();
	}

	/// <summary>
	/// The score and star bar are refreshed every frame in any state. While paused, pauseGame is
	/// called again every frame.
	/// </summary>
	private void Update()
	{
		updateScore ();
		
		switch (_eGameState)
		{
		case GameState.init:
			break;
			
		case GameState.play:
			updateGameplay();
			break;
			
		case GameState.pause:
			_scrGame.pauseGame();
			break;
			
		case GameState.happy:
			break;
			
		case GameState.win:
			break;
			
		case GameState.lose:
			break;
		}
	}
	
	/// <summary>
	/// Only time mode needs per-frame work; the other modes advance on move events.
	/// </summary>
	private void updateGameplay()
	{
		switch ( _eGameMode )
		{
		case eGameMode.time:
			updateTime ();
			break;
		}
	}
	
	/// <summary>
	/// Drains pending points about half at a time. Example: a pending 10 adds 5, then the odd 5
	/// adds 1, then 4 adds 2, 2 adds 1 and 1 adds 1, for a total of 10 after five frames.
	/// </summary>
	private void updateScore()
	{
		if( _iScoreInc > 0 )
		{
			if( _iScoreInc % _iScoreDivisor == 0 ) //verifica se o número é par.
			{
				incScoreLocal(_iScoreInc/_iScoreDivisor);
				_iScoreInc -= _iScoreInc/_iScoreDivisor;
			}
			else //caso seja impar adiciona o restante para o próximo ciclo ser par.
			{
				incScoreLocal(_iScoreInc % _iScoreDivisor);
				_iScoreInc -= _iScoreInc % _iScoreDivisor;
			}
		}
		
		updateStarbar();
		
		_fntScore.Text = prepareScore(_iScore);
	}
	
	/// <summary>
	/// The bar has three segments ending at widths 76.66, 153.33 and 230. Inside each segment the
	/// score is scaled so that reaching that star's threshold gives the segment's end width.
	/// Example: with _iScoreMinimum 1000 and score 500, the target is 500/(1000/76.66)=38.33. Each
	/// star's particle effect plays once when its end width is reached.
	/// </summary>
	private void updateStarbar()
	{
		if( _fStarDimensionX < 76.66f )//primeira estrela (intervalo)
		{
			//A equação abaixo é valida para encaixar o valor de score em um range de 0 a 76.66f
			//que é a largura minima da barra de estrelas.
			_fStarDimensionTmpX = _iScore / ( _configLevel._iScoreMinimum / 76.66f );
			if( _fStarDimensionTmpX >= 76.66f && !_bStar1WasPlayed )
			{
				_bStar1WasPlayed = !_bStar1WasPlayed;
				_components._goStarEffect1.transform.GetComponent<ParticleSystem>().Play();
			}
		}
		else if( _fStarDimensionX < 153.33f )//segunda estrela (intervalo)
		{
			_fStarDimensionTmpX = _iScore / ( _configLevel._iScoreMedium / 153.33f );
			if( _fStarDimensionTmpX >= 153.33f && !_bStar2WasPlayed )
			{
				_bStar2WasPlayed = !_bStar2WasPlayed;
				_components._goStarEffect2.transform.GetComponent<ParticleSystem>().Play();
			}
		}
		else if( _fStarDimensionX < 230.0f )//terceira estrela (intervalo)
		{
			_fStarDimensionTmpX = _iScore / ( _configLevel._iScoreMaximum / 230.0f );
			
			if( _fStarDimensionTmpX >= 230.0f && !_bStar3WasPlayed)
			{
				_bStar3WasPlayed = !_bStar3WasPlayed;
				_components._goStarEffect3.transform.GetComponent<ParticleSystem>().Play();
			}
		}

		//Contar o valor para diminuir a barra
		_fStarDimensionTmpX = _fStarDimensionTmpX - _fStarDimensionX;
		
		if (_fStarDimensionTmpX > 0 )
		{
		
			if( _fStarDimensionTmpX % _iScoreDivisor == 0 )
			{
				_fStarDimensionX += _fStarDimensionTmpX / _iScoreDivisor;
				_fStarDimensionTmpX -= _fStarDimensionTmpX / _iScoreDivisor;
			}
			else
			{
				_fStarDimensionX += _fStarDimensionTmpX % _iScoreDivisor;
				_fStarDimensionTmpX -= _fStarDimensionTmpX % _iScoreDivisor;
			}
		}
		else if( _fStarDimensionTmpX < 0 ) //reseta os players
		{
			_fStarDimensionX = 230f;
			if( _fStarDimensionX >= 230.0f && !_bStar3WasPlayed)
			{
				_bStar3WasPlayed = !_bStar3WasPlayed;
				_components._goStarEffect3.transform.GetComponent<ParticleSystem>().Play();
			}
		}

		if( _fStarDimensionX > 230.0f )
		{
			_fStarDimensionX = 230.0f;
		}
		
		// The height is fixed at 70; only the width changes.
		_tk2dStarSprite.dimensions = new Vector2( _fStarDimensionX, 70.0f );
	}
	
	private void incScoreLocal( int _iValue )
	{
		_iScore += _iValue;
	}
	
	/// <summary>
	/// Adds only to the pending amount; the visible score catches up in updateScore.
	/// </summary>
	public void incScore( int _iValue )
	{
		_iScoreInc += _iValue;
		_animScore.Play();
	}
	
	private string prepareScore(int _iScore)
	{
		
		return string.Empty + _iScore;
	}
	
	public bool IsEnableControlls()
	{
		return _bIsEnableControls;
	}
	
	/// <summary>
	/// Also true outside time mode, because _fTimeToEndLevel stays 0 after resetVar.
	/// </summary>
	public bool IsTimeUp()
	{
		return _fTimeToEndLevel <= 0;
	}
	
	private bool isAllBlocksDestroyed()
	{
		return _scrGame.isAllBlocksDestroyed();
	}
	
	public void setDownfallProperty()
	{
		_bDownfallObjWasDefined = true;
	}
	
	private bool getDownfallProperty()
	{
		return _bDownfallObjWasDefined;
	}
	
	/// <summary>
	/// Time mode ignores moves. In downfall mode, downfall is enabled when the remaining moves are
	/// a multiple of _iStepsPerDownfall while downfalls remain. Example: 20 moves and 4 downfalls
	/// give steps of 5, so it is enabled at 15, 10 and 5.
	/// </summary>
	public void updateMoves()
	{
		if( _eGameMode == eGameMode.time )
		{
			//deixa de fazer algo depois disso.
			return;
		}
		
		_iMoves--;
		
		switch( _eGameMode )
		{
		case eGameMode.moves: 			_fntMoves.Text = string.Empty + _iMoves;			break;
		case eGameMode.block:			_fntBlockMoves.Text = string.Empty + _iMoves;			break;
		case eGameMode.downfall:	
			if( _iMoves % _iStepsPerDownfall == 0 && _iDownfalls != 0 && _iMoves != 0
				&& !getDownfallProperty() )
			{
				//iniciar processo de queda, caso aja o suficiente em x valor.
				_scrGame.setEnableDownfall(true);
			}
			else
			{
				_scrGame.setEnableDownfall(false);
			}
			_fntDownfallMoves.Text = string.Empty + _iMoves;		
			break;
		case eGameMode.escape:			_fntEscapeEscprsMoves.Text = string.Empty + _iMoves;	break;
		}
			
		// Uses the animation that setGameProperty chose for the active mode.
		_animMoves.Play();
		
		// The effect starts only when exactly 5 moves remain.
		playMovesEffect();
	}
	
	/// <summary>
	/// Takes the running total destroyed, not a delta. The label shows the remaining count, which
	/// checkBlocks and getBlocks parse back.
	/// </summary>
	public void updateBlocksCount( int _iTotalDestoyed )
	{	
		_fntBlockBlcks.Text = string.Empty + (_iBlocks - _iTotalDestoyed );	
		playGoalEffect();
	}
	
	public void updateDownfallsCount( int _iValue )
	{	
		// A decrement that would go below zero is skipped, but the label and effect still refresh.
		if (_iDownfalls - _iValue >= 0)
		{
			_iDownfalls -= _iValue;
		}
		_fntDownfallDfs.Text = string.Empty + ( _iDownfalls );	
		playGoalEffect();
	}
	
	public void updateEscapeCount( int _iValue )
	{	
		if (_iEscapers - _iValue >= 0)
		{
			_iEscapers -= _iValue;
		}
		_fntEscapeEscprs.Text = string.Empty + ( _iEscapers );	
		playGoalEffect();
	}
	
	/// <summary>
	/// The remaining time counts down to 0, and the clock is driven by the fraction of the level's
	/// seconds elapsed, capped at 1. In the first half the foreground rotates. After that, the
	/// foreground is hidden and the background rotates. Example: 15 of 60 seconds gives 0.25 and a
	/// rotation of -270.
	/// </summary>
	private void updateTime()
	{
		float fDeltaTime = Time.deltaTime;
		
		//checking time
		if( _fTimeToEndLevel > 0 )
		{
			if( _fTimeToEndLevel - fDeltaTime > 0 )
			{
				_fTimeToEndLevel -= fDeltaTime;
			}
			else
			{
				_fTimeToEndLevel = 0;
			}
		}
		
		//converting to integer
		int iSeconds = Mathf.RoundToInt( _fTimeToEndLevel );
		float fClockImage;
		_fElapsedTime += Time.deltaTime;
		fClockImage = _fElapsedTime / _configLevel._iSeconds;
		
		if (fClockImage > 1)
			fClockImage = 1;
		
		if( fClockImage < 0.5f )
		{
			_components._goTimeFg.transform.rotation = Quaternion.Euler( 0, 0, -fClockImage * 360 - 180);
		}
		else
		{
			if( _components._goTimeFg.transform.localScale.x > 0.0f )
			{
				_components._goTimeFg.transform.localScale = Vector3.zero;
			}
			
			_components._goTimeBg.transform.rotation = Quaternion.Euler( 0, 0, -fClockImage * 360 - 180);
			
			fClockImage -= 0.5f;
		}
		
		_fntTime.Text = string.Empty + iSeconds;
	}

	public int getScore()
	{
		return _iScore;
	}
	
	/// <summary>
	/// Destroyed blocks equal the total minus the remaining count read from the label. A
	/// non-numeric label parses as 0, which gives the full _iBlocks.
	/// </summary>
	public int getBlocks()
	{
		int iBlocksLeft;
		int.TryParse(_fntBlockBlcks.Text, out iBlocksLeft);	
		return _iBlocks - iBlocksLeft;
	}
	
	public int getTotalBlocks()
	{
		return _configLevel._iBlocksCount;
	}
	
	public int getDownfalls()
	{
		return _iDownfalls;
	}
	
	public int getTotalDownfalls()
	{
		return _configLevel._iDownfallCount;
	}
	
	public int getEscapers()
	{
		return _iEscapers;
	}
	
	public int getTotalEscapers()
	{
		return _configLevel._iEscaperCount;
	}
	
	public bool IsModeBlock()
	{
		return _eGameMode == eGameMode.block;
	}
	
	public bool IsModeMoves()
	{
		return _eGameMode == eGameMode.moves;
	}
	
	public bool IsModeTime()
	{
		return _eGameMode == eGameMode.time;
	}
	
	public bool IsModeDownfall()
	{
		return _eGameMode == eGameMode.downfall;
	}
	
	public bool IsModeEscape()
	{
		return _eGameMode == eGameMode.escape;
	}
	
	public bool IsPossibleMoves()
	{
		return _iMoves > 0;
	}
	
	public ConfigManager GetConfigManager()
	{
		return _appController.GetConfigManager();
	}
	
	/// <summary>
	/// Clears per-level counters and flags. The mode and state are left unchanged here;
	/// setGameProperty sets the mode.
	/// </summary>
	private void resetVar()
	{
		_fTimeToEndLevel = 0;
		_fStarDimensionTmpX = 0;
		_fStarDimensionX = 0;
		_fElapsedTime = 0;		
		_iScore = 0;
		_iScoreInc = 0;
		_iScoreDivisor = 2;
		_iMoves = 0;
		_iBlocks = 0;
		_iEscapers = 0;
		_iDownfalls = 0;
		_iEarnedStars = 0;
		_iStepsPerDownfall = 0;
		_bDownfallObjWasDefined = false;
		_bStar1WasPlayed = false;
		_bStar2WasPlayed = false;
		_bStar3WasPlayed = false;
		
		stopMovesEffect();
		
		_appController.GetSceneController().GetGameOverScene().SetbSet(false);
	}
	
	/// <summary>
	/// The config flags are checked in the order time, downfall, escape, blocks, and only the first
	/// true one applies; otherwise moves mode is used. Each branch shows its own rules panel and
	/// hides the other four.
	/// </summary>
	private void setGameProperty()
	{
		if( _configLevel._bModeTime ) //modo time
		{
			activeGameObject(_components._goRulesTime, true);			
			activeGameObject(_components._goRulesMoves, false);
			activeGameObject(_components._goRulesBlocks, false);
			activeGameObject(_components._goRulesEscape, false);		
			activeGameObject(_components._goRulesDownfall, false);
			
			_components._goTimeBg.transform.localScale = Vector3.one;
			_components._goTimeFg.transform.localScale = Vector3.one;
			
			_components._goTimeBg.transform.rotation = Quaternion.Euler( 0, 0, 0 );
			_components._goTimeFg.transform.rotation = Quaternion.Euler( 0, 0, 0 );
			
			_eGameMode = eGameMode.time;
			_fTimeToEndLevel = _configLevel._iSeconds;
			_fElapsedTime = 0;
			
			_fntTime.Text = string.Empty + (int)_fTimeToEndLevel;
			// Places the low-moves particle over the active counter label.
			_components._goMoveLess.transform.position = _fntTime.transform.position;
		}
		else if( _configLevel._bModeDownfall ) //modo downfall
		{
			activeGameObject(_components._goRulesDownfall, true);		
			activeGameObject(_components._goRulesTime, false);
			activeGameObject(_components._goRulesMoves, false);
			activeGameObject(_components._goRulesBlocks, false);
			activeGameObject(_components._goRulesEscape, false);
			
			_eGameMode = eGameMode.downfall;
			_iMoves = _configLevel._iMoves;
			_iDownfalls = _configLevel._iDownfallCount;
			
			_fntDownfallMoves.Text = string.Empty + (_iMoves);
			_fntDownfallDfs.Text = string.Empty + ( _configLevel._iDownfallCount );
			
			// Integer division, so 22 moves and 4 downfalls give 5. A downfall level needs a
			// nonzero downfall count, or this throws DivideByZeroException.
			_iStepsPerDownfall = _iMoves/_iDownfalls;
			
			_components._goMoveLess.transform.position = _fntDownfallMoves.transform.position;
			_animMoves = _components._goModeLblDownfallMoves.GetComponent<Animation>();
			_animGoal = _components._goModeLblDownfallFalls.GetComponent<Animation>();
			
			// At start, 20 moves with steps of 5 gives 20%5==0, so downfall begins enabled.
			if( _iMoves % _iStepsPerDownfall == 0 && !getDownfallProperty() )
			{
				//iniciar processo de queda, caso aja o suficiente em x valor.
				_scrGame.setEnableDownfall(true);
			}
			else
			{
				_scrGame.setEnableDownfall(false);//downfall, quando starta o jogo
			}
		}
		else if( _configLevel._bModeEscape ) //modo escape
		{
			activeGameObject(_components._goRulesEscape, true);		
			activeGameObject(_components._goRulesTime, false);
			activeGameObject(_components._goRulesMoves, false);
			activeGameObject(_components._goRulesBlocks, false);
			activeGameObject(_components._goRulesDownfall, false);
			
			_eGameMode = eGameMode.escape;
			_iMoves = _configLevel._iMoves;
			_iEscapers = _configLevel._iEscaperCount;
			
			_fntEscapeEscprsMoves.Text = string.Empty + ( _iMoves );
			_fntEscapeEscprs.Text = string.Empty + ( _configLevel._iEscaperCount );
			
			_components._goMoveLess.transform.position = _fntEscapeEscprsMoves.transform.position;
			_animMoves = _components._goModeLblEscapelMoves.GetComponent<Animation>();
			_animGoal = 	_components._goModeLblEscapeEscp.GetComponent<Animation>();
		}
		else if( _configLevel._bModeBlocks ) //modo blocks
		{
			activeGameObject(_components._goRulesBlocks, true);			
			activeGameObject(_components._goRulesTime, false);
			activeGameObject(_components._goRulesMoves, false);
			activeGameObject(_components._goRulesEscape, false);
			activeGameObject(_components._goRulesDownfall, false);
			
			_eGameMode = eGameMode.block;
			_iMoves = _configLevel._iMoves;
			_iBlocks = _configLevel._iBlocksCount;
			
			_fntBlockMoves.Text = string.Empty + ( _iMoves );
			_fntBlockBlcks.Text = string.Empty + ( _configLevel._iBlocksCount );
			
			_components._goMoveLess.transform.position = _fntBlockMoves.transform.position;
			_animMoves = 	_components._goModeLblBlocksMoves.GetComponent<Animation>();
			_animGoal = 	_components._goModeLblBlocksBlocks.GetComponent<Animation>();
		}
		else //modo shuffle, modo default
		{
			activeGameObject(_components._goRulesMoves, true);			
			activeGameObject(_components._goRulesTime, false);
			activeGameObject(_components._goRulesBlocks, false);
			activeGameObject(_components._goRulesEscape, false);
			activeGameObject(_components._goRulesDownfall, false);
			
			_eGameMode = eGameMode.moves;
			_iMoves = _configLevel._iMoves;
			
			_fntMoves.Text = string.Empty + ( _iMoves );
			
			_components._goMoveLess.transform.position = _fntMoves.transform.position;
			_animMoves = _components._goModeLblMoves.GetComponent<Animation>();
		}
	}
	
	private void activeGameObject( GameObject _go, bool _bIsActive )
	{
		_go.SetActive(_bIsActive);
	}
	
	public int getRemainingMoves()
	{
		return _iMoves;
	}
	
	public bool isEnableControlls()
	{
		return _bIsEnableControls;
	}
	
	/// <summary>
	/// Fires only at exactly 5 moves, so it starts once per level as moves count down.
	/// </summary>
	public void playMovesEffect()
	{
		if( _iMoves == 5 )
		{
			//Texto piscando
			_psMovesEffect.Play();
		}
	}
	
	private void stopMovesEffect()
	{
		_psMovesEffect.Stop();
	}
	
	public void playGoalEffect()
	{
		_animGoal.Play();
	}
	
	private void save()
	{
		//como os botões nao serão mais usados, esse save está sem sentido.
	}
	
	private void load()
	{
		//como os botões nao serão mais usados, esse load está sem sentido.
	}
	
	/// <summary>
	/// Each check does nothing until its end condition is met.
	/// </summary>
	public void CheckGameOver()
	{
		switch ( _eGameMode )
		{
		case eGameMode.time:
			checkTime();
			break;
		case eGameMode.moves:
			checkMoves();
			break;
		case eGameMode.block:
			checkBlocks();
			break;
		case eGameMode.downfall:
			checkDownFall();
			break;
		case eGameMode.escape:
			checkEscape();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Thresholds are inclusive and checked from highest to lowest. The happy state is used instead
	/// of win while a happy-moment bomb exists.
	/// </summary>
	private void checkTime()
	{
		if (IsTimeUp() )
		{
			if( _iScore >= _configLevel._iScoreMaximum )
			{
				if( _scrGame.happyMomentBombExists() )
					setFinalPropery(3, GameState.happy);
				else
					setFinalPropery(3, GameState.win);
			}
			else if( _iScore >= _configLevel._iScoreMedium )
			{
				if( _scrGame.happyMomentBombExists() )
					setFinalPropery(2, GameState.happy);
				else
					setFinalPropery(2, GameState.win);
			}
			else if( _iScore >= _configLevel._iScoreMinimum )
			{
				if( _scrGame.happyMomentBombExists() )
					setFinalPropery(1, GameState.happy);
				else
					setFinalPropery(1, GameState.win);
			}
			else
			{
				setFinalPropery( 0, GameState.lose );
			}
		}
	}
	
	private void checkMoves()
	{
		if( _iMoves <= 0 )
		{
			if( _iScore >= _configLevel._iScoreMaximum )
			{
				if( _scrGame.happyMomentBombExists() )
					setFinalPropery(3, GameState.happy);
				else
					setFinalPropery(3, GameState.win);
			}
			else if( _iScore >= _configLevel._iScoreMedium )
			{
				if( _scrGame.happyMomentBombExists() )
					setFinalPropery(2, GameState.happy);
				else
					setFinalPropery(2, GameState.win);
			}
			else if( _iScore >= _configLevel._iScoreMinimum )
			{
				if( _scrGame.happyMomentBombExists() )
					setFinalPropery(1, GameState.happy);
				else
					setFinalPropery(1, GameState.win);
			}
			else
			{
				setFinalPropery( 0, GameState.lose );
			}
		}
	}
	
	/// <summary>
	/// The remaining block count is read back from the label written by updateBlocksCount.
	/// </summary>
	private void checkBlocks()
	{
		int iBlcks = 0;
		int.TryParse( _fntBlockBlcks.Text, out iBlcks );
		
		//all blokcs were found
		if( iBlcks == 0 )
		{
			checkEarnedScore();
		}
		//not all blocks were found
		else if( iBlcks > 0 && _iMoves == 0 )
		{
			setFinalPropery(0, GameState.lose);
		}
	}
	
	private void checkDownFall()
	{
		if( _iDownfalls == 0)
		{
			checkEarnedScore();
		}
		else if( _iDownfalls > 0 && _iMoves <= 0 )
		{
			setFinalPropery(0, GameState.lose);
		}
	}
	
	private void checkEscape()
	{
		if( _iEscapers == 0 )
		{
			checkEarnedScore();
		}
		else if( _iEscapers > 0 && _iMoves == 0 )
		{
			setFinalPropery(0, GameState.lose);
		}
	}
	
	public void setGameOver()//esse metodo executa quando jogador sai no meio do jogo.
	{
		setFinalPropery(0, GameState.lose);
	}
	
	private void checkEarnedScore()
	{
		// Here the thresholds are strict (>), unlike in checkTime, checkMoves and getEarnedStar.
		// With moves left the bonus finale always runs. With no moves left it runs only while a
		// happy-moment bomb exists.
		if( _iScore > _configLevel._iScoreMaximum )
		{
			if( _iMoves > 0 )
			{
				setFinalPropery( 3, GameState.happy );
			}
			else
			{
				if( _scrGame.happyMomentBombExists() )
					setFinalPropery(3, GameState.happy);
				else
					setFinalPropery(3, GameState.win);
			}
		}
		else if ( _iScore > _configLevel._iScoreMedium )
		{
			if( _iMoves > 0 )
			{
				setFinalPropery( 2, GameState.happy );
			}
			else
			{
				if( _scrGame.happyMomentBombExists() )
					setFinalPropery(3, GameState.happy);
				else
					setFinalPropery(3, GameState.win);
			
			}
		}
		else if( _iScore > _configLevel._iScoreMinimum )
		{
			if( _iMoves > 0 )
			{
				setFinalPropery( 1, GameState.happy );
			}
			else
			{
				if( _scrGame.happyMomentBombExists() )
					setFinalPropery(3, GameState.happy);
				else
					setFinalPropery(3, GameState.win);
			}
		}
		else
		{
			setFinalPropery( 0, GameState.lose );
		}
	}
	
	/// <summary>
	/// Happy passes the remaining moves to playHappyMoment and hides the pause button. Win
	/// recalculates stars from the score with inclusive thresholds instead of using _iStars, and
	/// sends nothing if the score is below the minimum. Lose reports 0 stars.
	/// </summary>
	private void setFinalPropery( int _iStars, GameState _eState )
	{
		_iEarnedStars = _iStars;
		_eGameState = _eState;
		
		if( _eState == GameState.happy )
		{
			_scrGame.playHappyMoment(_iMoves);
			
			// Hidden only if the pause button is currently scaled up.
			if( _components._goPauseBtn.transform.localScale.x > 0.0f )
			{
				ButtonFuncion btnPause = _components._goPauseBtn.GetComponent<ButtonFuncion>();
				btnPause.Init();
				btnPause.Hide();
			}
		}
		else if( _eState == GameState.win )
		{
			if( _configLevel._iScoreMaximum <= _iScore )
			{
				_appController.GetSceneController().SetSceneGameOver(_eGameMode, true, _iScore, 3);
			}
			else if (_configLevel._iScoreMedium <= _iScore )
			{
				_appController.GetSceneController().SetSceneGameOver(_eGameMode, true, _iScore, 2);
			}
			else if (_configLevel._iScoreMinimum <= _iScore )
			{
				_appController.GetSceneController().SetSceneGameOver(_eGameMode, true, _iScore, 1);
			}
		}
		else if( _eState == GameState.lose )
		{
			_appController.GetSceneController().SetSceneGameOver(_eGameMode, false, _iScore, 0);
		}
	}
	
	public void ShakeCamera()
	{
		_appController.ShakeCamera();
	}
	
	public ConfigManager getConfigManager()
	{
		return _configManager;
	}
	
	/// <summary>
	/// Uses inclusive thresholds and does not depend on _iEarnedStars.
	/// </summary>
	public int getEarnedStar()
	{
		if( _iScore >= _configLevel._iScoreMaximum )
		{
			return 3;
		}
		else if( _iScore >= _configLevel._iScoreMedium )
		{
			return 2;
		}
		else if( _iScore >= _configLevel._iScoreMinimum )
		{
			return 1;
		}
		else
			return 0;
	}
	
	/// <summary>
	/// Gameplay appears 0.2 seconds after the goal window closes.
	/// </summary>
	public void HideGoal()
	{
		Debug.Log("call hide goal");
		_goalsController.Hide();
		
		StartCoroutine(WaitforShow(0.2f));
	}
	public void ShowAfterPause( float _fDelay )
	{
		StartCoroutine(WaitforShow(_fDelay));
	}
	/// <summary>
	/// After the delay it enables controls, sets the state to play, shows Game and brings back the
	/// pause button.
	/// </summary>
	private System.Collections.IEnumerator WaitforShow(float _fDelay)
	{
		yield return new WaitForSeconds(_fDelay);
		
		ShowGame();
		_eGameState = GameState.play;
		_scrGame.show();
		_components._goPauseBtn.transform.localScale = Vector3.one;
		_components._goPauseBtn.GetComponent<Animation>().Play("btnShowMoveUp");
	}
	
	/// <summary>
	/// Refuses to open while any jewel is moving, waiting to respawn or exploding, so the board is
	/// not paused mid-cascade.
	/// </summary>
	public void showRules()
	{
		//poe verificação se nao tiver mais bombas explodindo, movendo, ou reaparecendo.
		//se nao tiver mostra as regras
		//teste para se o numero de bombas que estão se movendo seja 0
		if (_scrGame._iTotalMovingJewels != 0)
		{
			return;
		}
		//teste para se o numero de bombas que estão reaparecendo seja 0		
		if (_scrGame._iTotalJewelWaitingToRespawn != 0)
		{
			return;
		}
		//teste para se o numero de bombas que estão explodindo seja 0
		if (_scrGame._iTotalRunningExplosion != 0)
		{
		return;
		}

		GamePause();
		hideGamePlay();
		
		_rulesController.Show(_configManager, _scrGame.getLevelProp());
	}
	
	/// <summary>
	/// Resumes play before showing the board again, mirroring the order in showRules.
	/// </summary>
	public void hideRules()
	{
		GameContinue();
		showGamePlay();
		_rulesController.Hide();
	}
	
	public void showGamePlay()
	{
		_scrGame.PlayShowAnim();
		_animTop.Play("sceneGameTopShow");
	
		
		_components._goPauseBtn.transform.localScale = Vector3.one;
		_components._goPauseBtn.GetComponent<Animation>().Play("btnShowMoveUp");
	}
	
	public void hideGamePlay()
	{
		_animTop.Play("sceneGameTopHide");
		_scrGame.PlayHideAnim();
		
		_components._goPauseBtn.GetComponent<Animation>().Play("btnHideScaleDown");
	}
	
	public AppController getMainController()
	{
		return _appController;
	}
	
	/// <summary>
	/// Update also keeps calling pauseGame every frame while the state is pause.
	/// </summary>
	public void GamePause()
	{
		_eGameState = GameState.pause;
		_scrGame.pauseGame();
	}
	
	public void GameContinue()
	{
		_eGameState = GameState.play;
		_scrGame.playGame();
	}
	
	public bool ShowInProgress()
	{
		return _scrUnvGameArea.IsPlaying();
	}
	
	/// <summary>
	/// Game is freed before the base scene releases its own resources.
	/// </summary>
	public override void FreeMemory ()
	{
		_scrGame.free();
		base.FreeMemory ();
	}
	
	public override void Hide ()
	{
		HideGame();
		HideAllElements();
		base.Hide ();
	}
}
