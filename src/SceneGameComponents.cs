/*
 * Collects the game screen's objects as inspector fields: screen areas, the score display, one
 * rules panel per mode, and the counter labels of each mode. The fields are public and looked up
 * by name. A test reads a mode label through reflection on its field name, so renaming one of
 * these fields breaks that lookup.
 */
using System;
using UnityEngine;

/// <summary>
/// The game screen's objects; each mode's labels sit under that mode's rules panel.
/// </summary>
[Serializable]
public class SceneGameComponents
{
	/// <summary>
	/// Header only titles groups in the inspector; it sets no value.
	/// </summary>
	[Header("Scene Areas")]
	public GameObject _goGameTopBar;
	public GameObject _goUnvTopArea;
	public GameObject _goUnvGameArea;
	public GameObject _goWinGoal;
	public GameObject _goWinRules;
	public GameObject _goPauseBtn;
	[Header("Score")]
	public GameObject _goScore;
	public GameObject _goStarBar;
	public GameObject _goStarEffect1;
	public GameObject _goStarEffect2;
	public GameObject _goStarEffect3;
	public GameObject _goMoveLess;
	[Header("Mode Panels")]
	public GameObject _goRulesTime;
	public GameObject _goRulesMoves;
	public GameObject _goRulesBlocks;
	public GameObject _goRulesDownfall;
	public GameObject _goRulesEscape;
	[Header("Mode Labels")]
	public GameObject _goModeLblMoves;
	public GameObject _goModeLblTime;
	public GameObject _goModeLblBlocksMoves;
	public GameObject _goModeLblBlocksBlocks;
	public GameObject _goModeLblDownfallFalls;
	public GameObject _goModeLblDownfallMoves;
	public GameObject _goModeLblEscapeEscp;
	public GameObject _goModeLblEscapelMoves;
	public GameObject _goTimeFg;
	public GameObject _goTimeBg;
}
