/*
 * Acts as the hub that other components find with FindObjectOfType<AppController>() to reach
 * shared services. The music controller and both configs stay null until Start runs, while whoever
 * builds the object sets the scene controller and camera script.
 */
using UnityEngine;

/// <summary>
/// The start: creates the configs and controllers, inits every screen and shows the menu.
/// </summary>
public class AppController : MonoBehaviour
{
	public SceneController _sceneController;
	public ShakeCamera _scrShakeCamera;
	public AudioSource _asMusic;

	private ConfigManager _configManager;
	private ConfigTexts _configTexts;
	private MusicController _musicController;

	void Start()
	{
		_configTexts = new ConfigTexts();
		_configManager = new ConfigManager();
		_musicController = new MusicController(_asMusic);
		// Init comes last, once every getter has a value.
		_sceneController.Init(this);
	}

	public MusicController GetMusicController() { return _musicController; }
	public ConfigTexts GetConfigTexts() { return _configTexts; }
	public ConfigManager GetConfigManager() { return _configManager; }
	public SceneController GetSceneController() { return _sceneController; }

	public void ShakeCamera()
	{
		_scrShakeCamera.startShake();
	}
}
