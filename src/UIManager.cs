using UnityEngine;

/// <summary>
/// HUD manager: names the HUD counters that EventManager.UpdateUIMethod refreshes and shows the
/// floating battle damage numbers through the pooled UITextAnim.
/// </summary>
public class UIManager : MonoBehaviour {

	public enum UIType
	{
		LEVEL,
		EXPERIECE,
		STAMINA,
		UIINGAME,
		FUEL,
		GOLD,
		PEARL
	}

	public enum TextType
	{
		DAMAGE,
		CRITICAL_DAMAGE,
		DOUBLE_DAMAGE,
		WEAK_DAMAGE,
		ANGRY_DAMAGE
	}

	public UITextAnim _textAnimPrefab;

	static UIManager _instance;
	public static UIManager Instance {
		get { return _instance; }
	}

	void Awake () {
		_instance = this;
		_textAnimPrefab.CreatePool();
	}

	/// <summary>
	/// Spawns a pooled text at the world position; the text recycles itself when its animation ends.
	/// </summary>
	public void SpawnUITextAnim (string text, Vector3 worldPos, int size, TextType type) {
		UITextAnim textAnim = _textAnimPrefab.Spawn(worldPos);
		textAnim.SetText(text, size, type);
	}
}
