/*
 * Groups the game-over screen's buttons, sprites, particle systems, text objects and button scales
 * into one serializable block, so they can be assigned together in the Unity inspector under the
 * Header labels.
 */
using UnityEngine;

[System.Serializable]
public class SceneGameOverComponents
{
	#region Scene Buttons
	[Header( "Scene Buttons")]
    public GameObject   _goBtnLevels;
    public GameObject   _goBtnNextOrRestart;
    public GameObject   _goBtnRestartOrHome;
    #endregion
    #region Scene Game Objects
    [Header( "Scene Game Objects")]
    public GameObject   _goUnvWindow;
    #endregion
    #region Scene Sprites
    [Header( "Scene Sprites")]
    public GameObject   _goSprBtnNextOrRestart;
    public GameObject   _goSprBtnRestartOrHome;
    public GameObject   _goSprStar1;
    public GameObject   _goSprStar2;
    public GameObject   _goSprStar3;
    #endregion
    #region Scene Particle Systems
    [Header( "Scene Particle Systems")]
    public GameObject   _goPsStar1;
    public GameObject   _goPsStar2;
    public GameObject   _goPsStar3;
    public GameObject   _goPsScore;
    public GameObject   _goPsBestScore;
    #endregion
    #region Scene Texts
    [Header( "Scene Texts")]
    public GameObject   _goFntLevel;
    public GameObject   _goFntScore;
    public GameObject   _goFntBestScore;
    #endregion
    #region Scene Scale Vectors
    [Header("Scene Scale Vectors")]
    public Vector3      _v3WinBtnNextOrRestart;
    public Vector3      _v3LoseBtnNextOrRestart;
    public Vector3      _v3WinBtnRestartOrHome;
    public Vector3      _v3LoseBtnRestartOrHome;
    #endregion
    
    /// <summary>
    /// The finalizer does no work; the class holds only references and value fields.
    /// </summary>
    ~ SceneGameOverComponents()
    {
      //deallocate all resources, if it is necessary
    }
}
