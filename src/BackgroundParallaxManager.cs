/*
 * Keeps a stack of background layers in step with a main tk2d camera and with scene and
 * battle-mode events. Every frame, each layer camera copies the main camera's position, rotation
 * and zoom, with position and zoom scaled per layer. Scene and battle events set eight base
 * transforms either to heights from the current site's data or to zero, and switch the layer
 * animators on or off. Event handlers are added in OnEnable and removed in OnDisable, so a
 * disabled instance gets no events. Awake stops the animations before Start places the bases.
 */
using UnityEngine;

public class BackgroundParallaxManager : MonoBehaviour {
	public Transform[] _bgs;
	public tk2dCamera[] _bgsCam;
	/// <summary>
	/// Holds each layer's starting world y, read in Awake.
	/// </summary>
	private float[] _yposValues;
	public Animator[] _bgAnim;
	public Transform[] _bases;
	
	/// <summary>
	/// The three multiplier arrays share their index with _bgsCam, so each needs at least
	/// _bgsCam.Length entries or LateUpdate throws IndexOutOfRangeException.
	/// </summary>
	public float[] _xParallaxValues = {10f, 0.32f, 0.44f, 0.46f, 0.48f, 0.50f, 0.52f, 0.54f};
	public float[] _zParallaxValues = {1f, 0.32f, 0.44f, 0.46f, 0.48f, 0.50f, 0.52f, 0.54f};
	public float[] _yParallaxValues = {0.07f, 0.05f, 0.008f, 0.007f, 0.006f, 0.005f, 0.004f, 0.003f};
	public tk2dCamera _camera;		// Camera that obtains positions from
    private void Awake()
    {
        // Sized to _bgs, not to _bgsCam.
        _yposValues = new float[_bgs.Length];
        for (int i = 0; i < _bgs.Length; i++)
        {
            _yposValues[i] = _bgs[i].position.y;
        }

        // StopAnimation indexes _bgAnim up to 7, so _bgAnim needs at least eight entries.
        StopAnimation();
    }

    void OnEnable()
    {
        EventManager.onUpdateEnterBattleModeEvent += HandleonUpdateEnterBattleModeEvent;
        EventManager.onUpdateExitBattleModeEvent += HandleonUpdateExitBattleModeEvent;
        EventManager.onChangeGameSceneEvent += HandleonChangeGameSceneEvent;
    }

    void OnDisable()
    {
        EventManager.onUpdateEnterBattleModeEvent -= HandleonUpdateEnterBattleModeEvent;
        EventManager.onUpdateExitBattleModeEvent -= HandleonUpdateExitBattleModeEvent;
        EventManager.onChangeGameSceneEvent -= HandleonChangeGameSceneEvent;
    }

    // Use this for initialization
	void Start () {
        SetUpBackgroundPosition();
	}

    /// <summary>
    /// Turns off the animators at indexes 0 to 4, 6 and 7 so those layers stay still.
    /// </summary>
    private void StopAnimation()
    {
        _bgAnim[0].enabled = false;
        _bgAnim[1].enabled = false;
        _bgAnim[2].enabled = false;
        _bgAnim[3].enabled = false;
        _bgAnim[4].enabled = false;
        _bgAnim[6].enabled = false;
        _bgAnim[7].enabled = false;
    }

    /// <summary>
    /// The animators are enabled before Play is called on them.
    /// </summary>
    private void PlayAnimation()
    {
        _bgAnim[0].enabled = true;
        _bgAnim[1].enabled = true;
        _bgAnim[2].enabled = true;
        _bgAnim[3].enabled = true;
        _bgAnim[4].enabled = true;
        _bgAnim[6].enabled = true;
        _bgAnim[7].enabled = true;
        _bgAnim[0].Play("Background_lowerOcean001");
        _bgAnim[1].Play("Background_lowerOcean002");
        _bgAnim[2].Play("Background_lowerOcean003");
        _bgAnim[3].Play("Background_lowerOcean004");
        _bgAnim[4].Play("Background_lowerOcean005");
        _bgAnim[6].Play("Background_lowerOcean007");
        _bgAnim[7].Play("Background_lowerOcean008");
    }

    private void HandleonChangeGameSceneEvent(GameController.GameScene gameScene)
    {
        // Scenes other than these two leave the background unchanged.
        switch (gameScene)
        {
            case GameController.GameScene.OceanBegin:
                StopAnimation();
                // SetUpBackgroundPosition runs right after this, so the bases end at the site
                // heights.
                ResetBackgroundPosition();
                SetUpBackgroundPosition();
                break;

            case GameController.GameScene.OceanInGame:
                PlayAnimation();
                SetUpBackgroundPosition();
                break;
        }
    }

    private void SetUpBackgroundPosition()
    {
        // Heights come from the player's current location and site, so each call picks up any
        // change in progress.
        int CurrentLoc = PlayerProgressionData.Instance._currentLocation;
        int CurrentSite = PlayerProgressionData.Instance._currentSite;

        FishingSiteModel.SiteStruct siteData = FishingSiteModel.Instance.GetSiteData(CurrentLoc, CurrentSite);

        // Each BgPos value becomes the local y of one base, with x and z set to zero.
        _bases[0].localPosition = new Vector3(0f, siteData.BgPos1, 0f);
        _bases[1].localPosition = new Vector3(0f, siteData.BgPos2, 0f);
        _bases[2].localPosition = new Vector3(0f, siteData.BgPos3, 0f);
        _bases[3].localPosition = new Vector3(0f, siteData.BgPos4, 0f);
        _bases[4].localPosition = new Vector3(0f, siteData.BgPos5, 0f);
        _bases[5].localPosition = new Vector3(0f, siteData.BgPos6, 0f);
        _bases[6].localPosition = new Vector3(0f, siteData.BgPos7, 0f);
        _bases[7].localPosition = new Vector3(0f, siteData.BgPos8, 0f);
    }

    private void ResetBackgroundPosition()
    {
        int CurrentLoc = PlayerProgressionData.Instance._currentLocation;
        int CurrentSite = PlayerProgressionData.Instance._currentSite;

        FishingSiteModel.SiteStruct siteData = FishingSiteModel.Instance.GetSiteData(CurrentLoc, CurrentSite);

        // All eight bases return to the origin of their parents.
        _bases[0].localPosition = new Vector3(0f, 0f, 0f);
        _bases[1].localPosition = new Vector3(0f, 0f, 0f);
        _bases[2].localPosition = new Vector3(0f, 0f, 0f);
        _bases[3].localPosition = new Vector3(0f, 0f, 0f);
        _bases[4].localPosition = new Vector3(0f, 0f, 0f);
        _bases[5].localPosition = new Vector3(0f, 0f, 0f);
        _bases[6].localPosition = new Vector3(0f, 0f, 0f);
        _bases[7].localPosition = new Vector3(0f, 0f, 0f);
    }

    /// <summary>
    /// Entering battle flattens the bases to zero, and leaving battle restores the site heights.
    /// </summary>
    private void HandleonUpdateEnterBattleModeEvent()
    {
        ResetBackgroundPosition();
    }

    private void HandleonUpdateExitBattleModeEvent()
    {
        SetUpBackgroundPosition();
    }

	// Update is called once per frame
	void LateUpdate () {
        for (int x = 0; x < _bgsCam.Length; x++)
        {
            // For example, a main camera at x 100 gives layer 1 an x of 100 × 0.32 = 32. The layer
            // keeps its own z.
            _bgsCam[x].transform.localPosition =
            new Vector3(_camera.transform.localPosition.x * _xParallaxValues[x],
            _camera.transform.localPosition.y * _yParallaxValues[x],
            _bgsCam[x].transform.localPosition.z);

            // Rotation is copied without any scaling.
            _bgsCam[x].transform.eulerAngles = _camera.transform.eulerAngles;

            // For example, a main zoom of 2 gives layer 1 a zoom of 2 × 0.32 = 0.64.
            _bgsCam[x].ZoomFactor = _camera.ZoomFactor * _zParallaxValues[x];
        }
    }
}
