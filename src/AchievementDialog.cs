/*
 * Pops up a window whose text thanks the player on success or asks for the current achievement
 * otherwise. The static Instance is set in Awake, and OnButtonClose hides the window again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementDialog : MonoBehaviour {

    public Text dialog;
    public GameObject window;
	private	string 	textDialogSuccess;
	private	string 	textDialogProgress;
    private static AchievementDialog _instance;
   

    public static AchievementDialog Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Rebuilt on every ShowDialogFish call, so the progress text uses the achievement name that is
    /// current at that moment.
    /// </summary>
    void UpdateText(){
		textDialogSuccess = "Thank you very much for your help.";
		Debug.Log (string.Empty + AchievementManager.Instance.GetCurAchievementName ());
		textDialogProgress = "Meow! Meow! Mrrreaow!\n (Look Hooman, please you do this and that for me:)  \n\n" + AchievementManager.Instance.GetCurAchievementName ();
    }

    public void ShowDialogFish(bool success)
    {
        UpdateText();

        window.SetActive(true);


		if (success) {

				dialog.text = textDialogSuccess;
		} else {
				dialog.text = textDialogProgress;
		}
    }

    public void OnButtonClose()
    {
        window.SetActive(false);
    }
}
