/*
 * Keeps the sound and music on/off flags, stores them under two keys and applies them by setting
 * audio category volumes to 100 or 0. Awake loads both flags, applies them and keeps the object
 * across scene loads. SetSound and SetMusic each change one flag, apply it and then save both.
 * Instance points at the last awakened copy.
 */
using UnityEngine;

public class GameSettingsSet : MonoBehaviour {
    static GameSettingsSet _instance;
    public static GameSettingsSet Instance { get { return _instance; } }

    bool onSound;
    bool onMusic;
    public bool OnSound { get { return onSound; } }
    public bool OnMusic { get { return onMusic; } }

    // Use this for initialization
    void Awake () {
        _instance = this;
        InitItemData();
        RenderSound();
        RenderMusic();

        // This runs after loading and applying, so the flags already hold when later scenes start.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
    }

    public void SetSound(bool set)
    {
        onSound = set;
        RenderSound();
        // SaveData writes both flags, not only the one that changed.
        SaveData();
    }

    public void SetMusic(bool set)
    {
        
        onMusic = set;
        RenderMusic();
        SaveData();
    }

    void RenderSound()
    {
        Debug.Log("THIS IS RENDER SOUND FROM SETTING, WITH SOUND IS " + onSound);
        if (onSound)
        {
            AudioController.SetCategoryVolume("Sfx_Fishing", 100);
            AudioController.SetCategoryVolume("Sfx_UI", 100);
            AudioController.SetCategoryVolume("SFX VOICE OVER", 100);
        }
        else
        {
            AudioController.SetCategoryVolume("Sfx_Fishing", 0);
            AudioController.SetCategoryVolume("Sfx_UI", 0);
            AudioController.SetCategoryVolume("SFX VOICE OVER", 0);
        }
    }
    void RenderMusic()
    {
        Debug.Log("THIS IS RENDER MUSIC FROM SETTING, WITH MUSIC IS " + onMusic);
        if (onMusic)
        {
            AudioController.SetCategoryVolume("MusicOcean", 100);
            AudioController.SetCategoryVolume("MusicTown", 100);
        }
        else
        {
            AudioController.SetCategoryVolume("MusicOcean", 0);
            AudioController.SetCategoryVolume("MusicTown", 0);
        }
    }

    void InitItemData()
    {
        LoadFromEasySave();
    }

    void LoadFromEasySave()
    {
        try
        {
            // A missing key means on, so a first launch plays sound and music.
            if (ES2.Exists("_onSoundSettings"))
            {
                onSound = ES2.Load<bool>("_onSoundSettings");
            }
            else
            {
                onSound = true;
            }

            if(ES2.Exists("_onMusicSettings"))
            {
                onMusic = ES2.Load<bool>("_onMusicSettings");
            }
            else
            {
                onMusic = true;
            }
        }
        catch
        {
            Debug.Log("Error loading");
        }
    }

    void SaveData()
    {
        try
        {
            ES2.Save(onSound, "_onSoundSettings");
            ES2.Save(onMusic, "_onMusicSettings");
        }
        catch
        {
            Debug.Log("Error saving");
        }
    }
}
