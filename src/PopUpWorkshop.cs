/*
 * A closable workshop message box whose text is set by the managers.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpWorkshop : MonoBehaviour 
{
	public Text stringText;

	public void OnClickExit()
	{
		this.gameObject.SetActive(false);		
	}

	public void SetText(string text)
	{
		stringText.text = text;
	}
}
