/*
 * Draws a fixed nine-point line and scrolls its texture. Init copies the positions of nine
 * inspector transforms into a LineRenderer once, and Update shifts the main texture offset of the
 * MeshRenderer on _goLine by time.
 */
using System;
using UnityEngine;

[Serializable]
public class LinePoints
{
	public Transform _tPoint1;
	public Transform _tPoint2;
	public Transform _tPoint3;
	public Transform _tPoint4;
	public Transform _tPoint5;
	public Transform _tPoint6;
	public Transform _tPoint7;
	public Transform _tPoint8;
	public Transform _tPoint9;
}

public class SceneLevelsPackLineEff : MonoBehaviour
{
	public LinePoints _points;
	
	private Vector3[] _v3LinePoints;
	
	public GameObject _goLine;

	private MeshRenderer _renderer;
	private LineRenderer _lineRenderer;

	private float _fScrollSpeed = -0.6f;

	void Start ()
	{
		_renderer = _goLine.GetComponent<MeshRenderer>();
		Init();
	}

	void Update ()
	{
		// The offset is absolute rather than accumulated, so it tracks time directly; at Time.time
		// 5 it is -3 along x.
		float offset = Time.time * _fScrollSpeed;
		_renderer.material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));
	}
	
	public void Init()
	{
		initPoints();
		_lineRenderer = GetComponent<LineRenderer>();
		initLine();
	}
	
	private void initPoints()
	{
		// Positions are captured once, so moving the point transforms afterwards does not move the
		// line.
		_v3LinePoints = new Vector3[9];
		_v3LinePoints[0] = _points._tPoint1.position;
		_v3LinePoints[1] = _points._tPoint2.position;
		_v3LinePoints[2] = _points._tPoint3.position;
		_v3LinePoints[3] = _points._tPoint4.position;
		_v3LinePoints[4] = _points._tPoint5.position;
		_v3LinePoints[5] = _points._tPoint6.position;
		_v3LinePoints[6] = _points._tPoint7.position;
		_v3LinePoints[7] = _points._tPoint8.position;
		_v3LinePoints[8] = _points._tPoint9.position;
	}
	
	private void initLine()
	{
		_lineRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		_lineRenderer.receiveShadows = false;
		// Both ends get the same width, so the line is 0.7 units wide along its whole length.
		_lineRenderer.SetWidth(0.7f, 0.7f);
		_lineRenderer.useLightProbes = false;

		_lineRenderer.SetVertexCount(_v3LinePoints.Length);
		for (int i = 0; i < _v3LinePoints.Length; i++)
		{
			_lineRenderer.SetPosition(i, _v3LinePoints[i]);
		}
		
		_lineRenderer.useWorldSpace = false;
	}
}
