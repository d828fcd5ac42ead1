/*
 * Toggles the sound and music settings held by GameSettingsSet and tints two icons to match: white
 * when on, a green tint when off. Both icons refresh on enable and after each toggle, and each
 * toggle plays a confirm sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour 
{
	public Image music;
	public Image sound;
	
	
	
	void OnEnable () 
	{
		RenderSound();
		RenderMusic();
	}
	
	public void OnButtonSoundPressed()
	{
        

        
        if(GameSettingsSet.Instance.OnSound)
		{
			GameSettingsSet.Instance.SetSound(false);
		}
		else
		{
			GameSettingsSet.Instance.SetSound(true);
		}
		
		// The icon is redrawn by reading the value back from GameSettingsSet, so it shows what was
		// stored rather than what was requested.
		RenderSound();


		AudioManager.PlaySound ("sfxConfirm");

    }
	
	public void OnButtonMusicPressed()
	{
        

        if (GameSettingsSet.Instance.OnMusic)
		{
			GameSettingsSet.Instance.SetMusic(false);
		}
		else
		{
			GameSettingsSet.Instance.SetMusic(true);
		}
		
		RenderMusic();


		AudioManager.PlaySound ("sfxConfirm");


	
	}
	
	void RenderSound()
	{	
		
		if(GameSettingsSet.Instance.OnSound)
		{
			sound.color = Color.white;
		}
		else
		{
			sound.color = new Color(39f/255f, 144f/255f, 66f/255f);
		}
	}
	
	void RenderMusic()
	{
		if(GameSettingsSet.Instance.OnMusic)
		{
			music.color = Color.white;
		}
		else
		{
			music.color = new Color(39f/255f, 144f/255f, 66f/255f);
		}
	}
}
