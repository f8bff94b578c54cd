/*
 * Runs the game as a text console: the constructor builds the scene and steps one frame. Run then
 * prints the screen and passes each input line to Command, which steps frames or replays a tap on
 * one active object, and then prints again. Lookup and printing both walk only the active objects
 * of SceneController's eight screens.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host: builds the scene, starts it, runs frames and takes typed commands, one a line:
/// click NAME (or Parent/Name), wait SECONDS, quit. After each it prints what the screen shows.
/// </summary>
public class Host
{
	/// <summary>
	/// Every step uses this fixed delta, and Wait turns seconds into whole frames of it.
	/// </summary>
	public const float FRAME = 1f / 30;
	public AppController _app;

	public static void Main()
	{
		new Host().Run(Console.In, Console.Out);
	}

	public Host()
	{
		_app = SceneBuilder.Build();
		Engine.Frame(FRAME);
	}

	public void Run(TextReader _input, TextWriter _output)
	{
		_output.Write(Screen());
		string sLine;
		// Engine.quit is checked before each read, so once it is set the loop ends without waiting
		// for another line.
		while (!Engine.quit && (sLine = _input.ReadLine()) != null && sLine.Trim() != "quit")
			_output.Write(Command(sLine));
	}

	public string Command(string _sLine)
	{
		// A count of 2 keeps the rest of the line as one argument, so a name may contain spaces; a
		// blank line just reprints the screen.
		string[] sParts = _sLine.Trim().Split(' ', 2);
		if (sParts[0] == "wait" && sParts.Length == 2)
			Wait(float.Parse(sParts[1], CultureInfo.InvariantCulture));
		else if (sParts[0] == "click" && sParts.Length == 2)
		{
			List<GameObject> lFound = Find(sParts[1]);
			if (lFound.Count != 1)
				return (lFound.Count == 0 ? "nothing active is named " : "more than one is named ") + sParts[1] + "\n";
			// These follow the order of a real tap, and buttons act only on the last one.
			foreach (string sMessage in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" })
				lFound[0].SendMessage(sMessage);
		}
		else if (sParts[0] != "")
			return "commands: click NAME, wait SECONDS, quit\n";
		return Engine.quit ? "" : Screen();
	}

	public void Wait(float _fSeconds)
	{
		// Rounds to the nearest frame: 0.5 s gives 15 frames, and 0.01 s gives 0.3 and so no frame
		// at all.
		for (int i = 0; i < Math.Round(_fSeconds / FRAME); i++)
			Engine.Frame(FRAME);
	}

	public List<GameObject> Find(string _sPath)
	{
		string[] sNames = _sPath.Split('/');
		// With a slash, the first segment must name the direct parent. Names such as BtnBack
		// repeat across screens, but inactive screens are never searched.
		return active().Where(t => t.gameObject.name == sNames[^1]
			&& (sNames.Length == 1 || (t.parent != null && t.parent.gameObject.name == sNames[0]))).Select(t => t.gameObject).ToList();
	}

	private IEnumerable<Transform> active()
	{
		return screens().SelectMany(s => below(s.transform));
	}

	private IEnumerable<Transform> below(Transform _t)
	{
		if (!_t.gameObject.activeSelf)
			yield break;
		yield return _t;
		for (int i = 0; i < _t.childCount; i++)
			foreach (Transform t in below(_t.GetChild(i)))
				yield return t;
	}

	private IEnumerable<Scene> screens()
	{
		SceneController sc = _app.GetSceneController();
		return new Scene[] { sc._scrMenu, sc._scrInstructions, sc._scrAbout, sc._scrSelectLevel, sc._scrLevel, sc._scrGame, sc._scrPause, sc._scrGameOver };
	}

	/// <summary>
	/// The active screens: texts as "name: text", sprites as "name sprite" ([name] when tappable),
	/// and the cells named rRcC as rows of one letter a cell.
	/// </summary>
	public string Screen()
	{
		StringBuilder sb = new StringBuilder();
		foreach (Scene scene in screens().Where(s => s.gameObject.activeSelf))
		{
			sb.AppendLine("== " + scene.gameObject.name + " ==");
			Dictionary<(int, int), char> dCells = new Dictionary<(int, int), char>();
			foreach (Transform t in below(scene.transform).Skip(1))
			{
				GameObject go = t.gameObject;
				// A cell named r2c5 splits into an empty part, 2 and 5; the empty first part
				// requires a leading r, and the cell's letter is the last character of its sprite
				// name.
				string[] sCell = go.name.Split('r', 'c');
				tk2dSprite sprite = go.GetComponent<tk2dSprite>();
				if (sCell.Length == 3 && sCell[0] == "" && int.TryParse(sCell[1], out int r) && int.TryParse(sCell[2], out int c))
					dCells[(r, c)] = sprite.spriteName[^1];
				else if (go.GetComponent<EasyFontTextMesh>() != null)
					sb.AppendLine("  " + go.name + ": " + go.GetComponent<EasyFontTextMesh>().Text.Replace("\n", " / "));
				else if (go.GetComponent<ButtonFuncion>() != null || go.GetComponent<ButtonLevel>() != null)
					sb.AppendLine("  [" + go.name + "] " + sprite.spriteName);
				else if (sprite != null)
					sb.AppendLine("  " + go.name + " " + sprite.spriteName);
				else if (go.GetComponent<tk2dTiledSprite>() != null)
					sb.AppendLine("  " + go.name + ": " + Math.Round(go.GetComponent<tk2dTiledSprite>().dimensions.x));
			}
			// Missing cells print as dots: cells only at r0c0 (a) and r1c2 (b) give the rows a..
			// and ..b.
			int iRows = dCells.Count == 0 ? 0 : dCells.Keys.Max(k => k.Item1) + 1, iCols = dCells.Count == 0 ? 0 : dCells.Keys.Max(k => k.Item2) + 1;
			for (int r = 0; r < iRows; r++)
				sb.AppendLine("  " + new string(Enumerable.Range(0, iCols).Select(c => dCells.GetValueOrDefault((r, c), '.')).ToArray()));
		}
		return sb.AppendLine().ToString();
	}
}
