/*
 * Plays scene music by name at start and stops all audio whenever EventManager announces a level
 * load. Its static helpers pass straight to AudioController and need no instance.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	private static AudioManager _instance;
	public static AudioManager Instance{
		get{
			return _instance;
		}
	}
	void Awake(){
		_instance = this;
	}
	void OnEnable(){
		EventManager.onStartLoadLevelEvent += HandleonStartLoadLevelEvent;
	}
	void OnDisable(){
		EventManager.onStartLoadLevelEvent -= HandleonStartLoadLevelEvent;
	}
	void Start () {
		// Only the Town and Ocean scenes get music; any other scene starts silent.
		if(Application.loadedLevelName == "Town"){
			PlayMusic("msxFishingTown");
		}
		else if(Application.loadedLevelName == "Ocean"){
			PlayMusic("msxOcean_Ambience");
		}
	}

	void HandleonStartLoadLevelEvent (string name)
	{
		StopMusic();
	}
	
	public static void StopMusic(){
		AudioController.StopAll();
	}
	public static void StopSound(string soundName){
		AudioController.Stop(soundName);
	}
	public static void PlaySound(string soundName){
		AudioController.Play(soundName);
	}
	public static void PlayMusic(string musicName){
		AudioController.PlayMusic(musicName);
	}
	// Update is called once per frame
	void Update () {
	
	}

}
