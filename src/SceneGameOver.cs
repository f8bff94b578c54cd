/*
 * Runs the end-of-level screen: it records the result, counts the score up on screen and reveals
 * the earned stars one after another. A caller passes in the outcome through
 * SetGameOverProperties, which saves a new best score, unlocks the next level on a win, and fills
 * the labels and button sprites. Show or ShowWithDealey then schedule the star reveal and, after
 * 0.7 seconds, set _bPlayScore so Update drives the count each frame. _iScore climbs toward the
 * earned score while _iTmpScore holds what is still left to add, and Hide clears _bSet so the next
 * game over can be applied.
 */
using System.Collections;
using UnityEngine;

public class SceneGameOver : Scene
{
	public SceneGameOverComponents _components;

	private Animation _animationScoreInc;
	private Animation _animationStar1;
	private Animation _animationStar2;
	private Animation _animationStar3;

	private ButtonFuncion _scrBtnLevels;
	private ButtonFuncion _scrBtnNextOrRestart;
	private ButtonFuncion _scrBtnRestartOrHome;
	private EasyFontTextMesh _fntLevel;
	private EasyFontTextMesh _fntScore;
	private EasyFontTextMesh _fntBestScore;
	private tk2dSprite _tk2dSprBtnNextOrRestart;
	private tk2dSprite _tk2dSprBtnRestartOrHome;
	private tk2dSprite _tk2dSprStar1;
	private tk2dSprite _tk2dSprStar2;
	private tk2dSprite _tk2dSprStar3;
	private ParticleSystem _psStar1;
	private ParticleSystem _psStar2;
	private ParticleSystem _psStar3;
	private ParticleSystem _psScore;
	private ParticleSystem _psBestScore;
	private UniversalAVComponents _scrUnvWindow;

	private bool _bWinLevel;
	private bool _bPlayScore;
	private bool _bPlayBest;
	/// <summary>
	/// Guards SetGameOverProperties so only the first call per showing takes effect; Hide or
	/// SetbSet(false) clears it.
	/// </summary>
	private bool _bSet;
	private int _iLevelEarnedStars;
	private int _iScore;
	private int _iScoreBest;
	/// <summary>
	/// Points still to be added to the displayed _iScore; updateScore moves part of it across each
	/// frame until it reaches zero.
	/// </summary>
	private int _iTmpScore;
	/// <summary>
	/// Divisor that decides how big each counting step is; with 2, an even remainder moves half of
	/// itself per frame.
	/// </summary>
	private int _iTmpScoreDelimiter = 2;

	public override void Init(AppController _controller)
	{
		base.Init(_controller);
		initVars();
		// Components are looked up before initScripts initializes and registers them, and initVars
		// sets the reverse flag before initScripts passes IsReverse() to the hide delays.
		initComponents();
		initScripts();
	}

	private void initVars()
	{
		_bSet = false;

		SetReverseAnimation(false);
	}

	private void initComponents()
	{
		_scrBtnLevels = _components._goBtnLevels.GetComponent<ButtonFuncion>();
		_scrBtnNextOrRestart = _components._goBtnNextOrRestart.GetComponent<ButtonFuncion>();
		_scrBtnRestartOrHome = _components._goBtnRestartOrHome.GetComponent<ButtonFuncion>();
		_fntLevel = _components._goFntLevel.GetComponent<EasyFontTextMesh>();
		_fntScore = _components._goFntScore.GetComponent<EasyFontTextMesh>();
		_fntBestScore = _components._goFntBestScore.GetComponent<EasyFontTextMesh>();
		_tk2dSprBtnNextOrRestart = _components._goSprBtnNextOrRestart.GetComponent<tk2dSprite>();
		_tk2dSprBtnRestartOrHome = _components._goSprBtnRestartOrHome.GetComponent<tk2dSprite>();
		_tk2dSprStar1 = _components._goSprStar1.GetComponent<tk2dSprite>();
		_tk2dSprStar2 = _components._goSprStar2.GetComponent<tk2dSprite>();
		_tk2dSprStar3 = _components._goSprStar3.GetComponent<tk2dSprite>();
		_psStar1 = _components._goPsStar1.GetComponent<ParticleSystem>();
		_psStar2 = _components._goPsStar2.GetComponent<ParticleSystem>();
		_psStar3 = _components._goPsStar3.GetComponent<ParticleSystem>();
		_psScore = _components._goPsScore.GetComponent<ParticleSystem>();
		_psBestScore = _components._goPsBestScore.GetComponent<ParticleSystem>();
		_scrUnvWindow = _components._goUnvWindow.GetComponent<UniversalAVComponents>();
		_animationScoreInc = _components._goFntScore.GetComponent<Animation>();
		_animationStar1 = _components._goSprStar1.GetComponent<Animation>();
		_animationStar2 = _components._goSprStar2.GetComponent<Animation>();
		_animationStar3 = _components._goSprStar3.GetComponent<Animation>();
	}

	private void initScripts()
	{
		_scrBtnLevels.Init();
		_scrBtnNextOrRestart.Init();
		_scrBtnRestartOrHome.Init();
		_scrUnvWindow.Init();

		RegisterAnimationElement(_scrUnvWindow);

		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(IsReverse());
	}

	public void SetGameOverProperties(eGameMode _mode, bool _bWin, int _iEarnedScore, int _iEarnedStars)
	{
		if(_bSet)
			return;

		_bSet = true;
		_bWinLevel = _bWin;
		_bPlayBest = false;
		_iScore = 0;
		_iTmpScore = _iEarnedScore;
		// The best score is read before any save, so the label set below shows the previous best,
		// and _bPlayBest marks that updateScore should swap in the new value once counting ends.
		_iScoreBest = Data.LoadLevelScore(TmpData._iLevelId);	
		_iLevelEarnedStars = _iEarnedStars;

		if(_iEarnedScore > _iScoreBest)
		{
			Data.SaveLevelScore(TmpData._iLevelId, _iEarnedScore.ToString(), _iEarnedStars);
			_bPlayBest = true;
		}

		if(_bWin)
		{
			// Unlocks the next level by writing a score of "1" with zero stars, but only below the
			// 60-level bound and only if its stored score is zero or less, so an existing score is
			// not overwritten.
			if(TmpData._iLevelId + 1 < 60)
			{
				if(Data.LoadLevelScore( TmpData._iLevelId + 1) <= 0)
				{
					Data.SaveLevelScore( TmpData._iLevelId + 1, "1", 0);
				}
			}
		}

		_fntLevel.Size = _appController.GetConfigTexts().getTextHeight(5);
		_fntLevel.Text = _appController.GetConfigTexts().getString(5) + " " + TmpData._iLevelId;
		_fntScore.Size = _appController.GetConfigTexts().getTextHeight(7);
		// Starts at zero because _iScore was just reset; the counted value appears through
		// setScoreText.
		_fntScore.Text = _appController.GetConfigTexts().getString(7) + "\n" + _iScore;
		_fntBestScore.Size = _appController.GetConfigTexts().getTextHeight(15);
		_fntBestScore.Text = _appController.GetConfigTexts().getString(15) + "\n" + _iScoreBest;

		setButtonSprites();
	}

	private IEnumerator WaitForDelay()
	{
		yield return new WaitForSeconds(0.7f);
		startWithDelay();
	}

	private void startWithDelay()
	{
		_bPlayScore = true;
	}

	private void setStarsSprites(int _iCount)
	{
		Debug.Log("_iCOnut:  " + _iCount);

		_tk2dSprStar1.SetSprite("SPR_stars/1");
		_tk2dSprStar2.SetSprite("SPR_stars/1");
		_tk2dSprStar3.SetSprite("SPR_stars/1");

		_tk2dSprStar1.transform.localScale = Vector3.zero;
		_tk2dSprStar2.transform.localScale = Vector3.zero;
		_tk2dSprStar3.transform.localScale = Vector3.zero;

		// All three stars are first given the SPR_stars/1 sprite at zero scale; the first _iCount
		// of them switch to SPR_stars/0 and get a reveal scheduled. A count of 0 or above 3
		// matches no branch, so no reveal starts.
		if(_iCount == 1)
		{
			_tk2dSprStar1.SetSprite("SPR_stars/0");
			StartCoroutine(showStarWithDelay(1, _psStar1, _animationStar1));
		}		
		else if(_iCount == 2)
		{
			_tk2dSprStar1.SetSprite("SPR_stars/0");
			_tk2dSprStar2.SetSprite("SPR_stars/0");
			StartCoroutine(showStarWithDelay(1, _psStar1, _animationStar1));
			StartCoroutine(showStarWithDelay(2, _psStar2, _animationStar2));
		}	
		else if(_iCount == 3)
		{
			_tk2dSprStar1.SetSprite("SPR_stars/0");
			_tk2dSprStar2.SetSprite("SPR_stars/0");
			_tk2dSprStar3.SetSprite("SPR_stars/0");
			StartCoroutine(showStarWithDelay(1, _psStar1, _animationStar1));
			StartCoroutine(showStarWithDelay(2, _psStar2, _animationStar2));
			StartCoroutine(showStarWithDelay(3, _psStar3, _animationStar3));
		}			
	}

	private IEnumerator showStarWithDelay(int _iOrder, ParticleSystem _ps, Animation anim)
	{
		// The delay grows with the order: star 1 at 0.65 s, star 2 at 1.3 s and star 3 at 1.95 s,
		// all measured from the same call.
		yield return new WaitForSeconds(_iOrder * 0.65f);
		showStar(_ps, anim);
	}

	private void showStar(ParticleSystem _ps, Animation anim)
	{
		Debug.Log("Call Show");
		anim.Play();

		// The particle burst follows the star's animation by 0.25 seconds.
		StartCoroutine(WaitForParticle(_ps));
	}

	private IEnumerator WaitForParticle(ParticleSystem _ps)
	{
		yield return new WaitForSeconds(0.25f);
		_ps.Play();
	}

	private void setButtonSprites()
	{
		if(IsWinLevel())
		{
			// While a next level exists (the same bound as the unlock) the win shows a next-level
			// arrow; otherwise the screen falls back to the same buttons as a loss.
			if(TmpData._iLevelId + 1 < 60)
			{
				_tk2dSprBtnNextOrRestart.SetSprite("IMG_buttonArrow");
				// Scales come from the vectors set in _components, one pair for the win layout and
				// one for the loss layout.
				_tk2dSprBtnNextOrRestart.scale = _components._v3WinBtnNextOrRestart;
	
				_tk2dSprBtnRestartOrHome.SetSprite("SPR_button/1");
				_tk2dSprBtnRestartOrHome.scale = _components._v3WinBtnRestartOrHome;
			}
			else
			{
				_tk2dSprBtnNextOrRestart.SetSprite("SPR_button/1");
				_tk2dSprBtnNextOrRestart.scale = _components._v3LoseBtnNextOrRestart;
				
				_tk2dSprBtnRestartOrHome.SetSprite("SPR_button2/2");
				_tk2dSprBtnRestartOrHome.scale = _components._v3LoseBtnRestartOrHome;				
			}
		}
		else
		{
			_tk2dSprBtnNextOrRestart.SetSprite("SPR_button/1");
			_tk2dSprBtnNextOrRestart.scale = _components._v3LoseBtnNextOrRestart;
			
			_tk2dSprBtnRestartOrHome.SetSprite("SPR_button2/2");
			_tk2dSprBtnRestartOrHome.scale = _components._v3LoseBtnRestartOrHome;
		}
	}

	private void Update()
	{
		if(!_bPlayScore)
			return;

		updateScore();
	}

	private void updateScore()
	{
		// Once nothing is left, the score particles play a single time because _bPlayScore is
		// cleared, which also stops Update calling in; a pending best score then shows _iScore,
		// which by now equals the earned score.
		if(_iTmpScore == 0)
		{
			if(_bPlayScore)
			{
				_bPlayScore = false;
				_psScore.Play();
			}
			
			if(_bPlayBest)
			{
				_fntBestScore.Size = _appController.GetConfigTexts().getTextHeight(15);
				_fntBestScore.Text = _appController.GetConfigTexts().getString(15) + "\n" + _iScore;
				_bPlayBest = false;
				_psBestScore.Play();
			}
			
			return;
		}
		
		// Even remainders move half of themselves, and odd ones move the odd part first so the
		// next step is even. Example with 7: +1 (6 left), +3 (3), +1 (2), +1 (1), +1 (0), so
		// _iScore ends at 7 after five frames.
		if(_iTmpScore % _iTmpScoreDelimiter == 0)
		{
			incScoreLocal(_iTmpScore / _iTmpScoreDelimiter);
			_iTmpScore -= _iTmpScore / _iTmpScoreDelimiter;
		}
		else
		{
			incScoreLocal(_iTmpScore % _iTmpScoreDelimiter);
			_iTmpScore -= _iTmpScore % _iTmpScoreDelimiter;
		}
	}

	private void incScoreLocal(int _iValue)
	{
		_iScore += _iValue;
		setScoreText();
	}

	private void setScoreText()
	{
		_fntScore.Text = _appController.GetConfigTexts().getString(7) + "\n" + _iScore;

		playAnimScoreInc();
	}

	private void playAnimScoreInc()
	{
		// Skipping while the clip plays keeps the per-frame increments from restarting textScaleUp
		// every frame.
		if(_animationScoreInc.isPlaying)
			return;

		_animationScoreInc.Play("textScaleUp");
	}

	public bool IsWinLevel() { return _bWinLevel; }
	public void SetbSet(bool set) { _bSet = set; }

	public override void ShowWithDealey(float _fDelay)
	{
		base.ShowWithDealey(_fDelay);
		StartCoroutine(WaitForDelay());
		// Both show paths start the 0.7 second wait for counting and schedule the stars from the
		// count given to SetGameOverProperties, so that call has to come first.
		setStarsSprites(_iLevelEarnedStars);
	}

	public override void Show()
	{
		Activate();
		base.Show();
		ShowAllElements();
		StartCoroutine(WaitForDelay());
		setStarsSprites(_iLevelEarnedStars);
	}

	public override void Hide()
	{
		_bSet = false;
		HideAllElements();
		base.Hide();
	}
	
}
