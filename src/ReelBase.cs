/*
 * Shows the equipped reel's sprite and dims or restores it together with the child ButtonHandler
 * sprite in response to EventManager events. The sprite is loaded at Start and reloaded whenever
 * the equipped rod changes.
 */
using UnityEngine;

public class ReelBase : MonoBehaviour {

	private SpriteRenderer _sprite;

	private tk2dSprite _button;

	void Awake()
	{
		_sprite = GetComponent<SpriteRenderer>();
		// A child named ButtonHandler carrying a tk2dSprite must exist. Otherwise .gameObject is
		// called on null and Awake throws.
		_button = transform.FindChild("ButtonHandler").gameObject.GetComponent<tk2dSprite>();
	}

	void OnEnable()
	{
		EventManager.onUpdateRodEquipedEvent += HandleonUpdateRodEquipedEvent;
		EventManager.onDisableReelInGameEvent += HandleonDisableReelInGameEvent;
		EventManager.onEnableReelInGameEvent += HandleonEnableReelInGameEvent;
	}

	void OnDisable()
	{
		EventManager.onUpdateRodEquipedEvent -= HandleonUpdateRodEquipedEvent;
		EventManager.onDisableReelInGameEvent -= HandleonDisableReelInGameEvent;
		EventManager.onEnableReelInGameEvent -= HandleonEnableReelInGameEvent;
	}

	// Use this for initialization
	void Start () {
		LoadReel();
	}

	void HandleonEnableReelInGameEvent ()
	{
		_sprite.color = new Color(1, 1, 1, 1);
		_button.color = new Color(1, 1, 1, 1);
	}

	void HandleonDisableReelInGameEvent ()
	{
		// Both sprites are drawn at half brightness with full opacity. The enable handler restores
		// full white.
		_sprite.color = new Color(0.5f, 0.5f, 0.5f, 1);
		_button.color = new Color(0.5f, 0.5f, 0.5f, 1);
	}

	void HandleonUpdateRodEquipedEvent ()
	{
		LoadReel();
	}
	
	public void LoadReel()
	{
		Sprite sprite = ReelIngameManager.Instance.GetEquipedRodSprite();
		// A null sprite from the manager leaves the current sprite in place.
		if (sprite != null) {
			_sprite.sprite = sprite;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
