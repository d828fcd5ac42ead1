/*
 * A site button that passes itself to OnClick when its UI Button is clicked, and shows its cursor
 * only when rendered as selected.
 */
using UnityEngine;

public class SiteAreaItem : MonoBehaviour {
	public GameObject siteLock;
	public GameObject cursor;
	public bool isLocked;
	private int myId;
	public System.Action<SiteAreaItem> OnClick;

	void Start()
	{
		GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
			
			// OnClick must be assigned before the first click.
			OnClick(this);
		});
	}

	void OnEnable()
	{
	}

	public void Render(bool selected)
	{
		cursor.SetActive(selected);
	}

	public int MyId{ get{ return myId; } set{ myId = value; } }
}
