/*
 * Jitters the object's position around the rest position captured in Start, once per frame while
 * shaking is enabled. startShake uses a small ±0.05 offset, and startShakeEndLvl uses ±1.1 with
 * faster decay. Each frame subtracts the decay from the intensity, and once the intensity is no
 * longer positive, resetShake puts the object back and disables shaking. Start must run before any
 * shake begins, because the rest position is captured only there.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour 
{
    private bool _bEnable;
    private bool _bEndScene;
    private float _fShakeDecay = 0.2f;
    private float _fShakeIntensity = 2.0f;
	private Vector3 _v3Position;
	// Use this for initialization
	void Start () 
	{
        init();
	}
	
    private void init()
    {
        _v3Position = transform.position;
        _fShakeDecay = 0.2f;
        _fShakeIntensity = 2.0f;
    }

	// Update is called once per frame
	void Update () 
	{
		if(_bEnable)
        {
            if (_fShakeIntensity > 0)
            {
                if (!_bEndScene)
                {

                    // X and Y jitter around the stored position; z is kept.
                    transform.position = new Vector3(_v3Position.x + Random.Range(-0.05f, 0.05f),
                                                          _v3Position.y + Random.Range(-0.05f, 0.05f),
                                                          _v3Position.z);
                }
                else
                {
                    transform.position = new Vector3(_v3Position.x + Random.Range(-1.1f, 1.1f),
                                                          _v3Position.y + Random.Range(-1.1f, 1.1f),
                                                          _v3Position.z);
                }
                // Intensity only counts frames: 2.0 at 0.2 and 9.0 at 0.9 each last roughly ten
                // frames.
                _fShakeIntensity -= _fShakeDecay;
            }
            else
            {
                resetShake();
            }
        }
	}

    public void startShake()
    {
        resetShake();
        _bEndScene = false;
        _bEnable = true;
    }

    public void startShakeEndLvl()
    {
        // resetShake restores the rest position and the default values, so these overrides must
        // come after it.
        resetShake();
        _fShakeDecay = 0.9f;
        _fShakeIntensity = 9.0f;
        _bEndScene = true;
        _bEnable = true;
    }

    public void resetShake()
    {
        transform.position = _v3Position;
        _bEndScene = false;
        _bEnable = false;
        _fShakeDecay = 0.2f;
        _fShakeIntensity = 2.0f;
    }
}
