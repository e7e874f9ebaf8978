/*
 * Keeps the background-music and sound-effect switches in static fields, which InitData loads from
 * PlayerPrefs; a missing key or any stored value except 0 means on. Only the effect switch can be
 * toggled and saved here, and before InitData both read as on.
 */
using UnityEngine;

public class SoundManager {
    private static SoundManager _instance;

    static bool isBgMusicOpen = true;
    static bool isSoundEffectOpen = true;

    private readonly string Key_BGMusicStatus = "Key_BGMusicStatus";
    private readonly string Key_SoundEffectStatus = "Key_SoundEffectStatus";
    
    public static SoundManager Instance {
        get {
            if (_instance == null) {
                _instance = new SoundManager();
            }
            return _instance;
        }
    }  

	public void InitData()
    {
        int bgMusic = PlayerPrefs.GetInt(Key_BGMusicStatus, 1);
        int soundEffectMusic = PlayerPrefs.GetInt(Key_SoundEffectStatus, 1);
        if (bgMusic == 0)
        {
            isBgMusicOpen = false;
        }
        else
        {
            isBgMusicOpen = true;
        }
        
        if (soundEffectMusic == 0)
        {
            isSoundEffectOpen = false;
        }
        else
        {
            
            isSoundEffectOpen = true;
        }
    }
    
    public bool GetBgMusicStatus
    {
        get { return isBgMusicOpen; }
    }

    public bool GetSoundEffectStatus
    {
        get { return isSoundEffectOpen; }
    }
    
    /// <summary>
    /// Flips the flag, then stores 1 for on or 0 for off so the next InitData restores it.
    /// </summary>
    public void SetSoundEffectStatus()
    {
        isSoundEffectOpen = !isSoundEffectOpen;
        int values = 1;
        if (isSoundEffectOpen)
        {
            values = 1;
        }
        else
        {
            values = 0;
        }
        PlayerPrefs.SetInt(Key_SoundEffectStatus,values);
    }

    /// <summary>
    /// Returns the same value as GetSoundEffectStatus.
    /// </summary>
    public bool GetCurVoiceState()
    {
        if (isSoundEffectOpen) {
            return true;
        }
        return false;
    }
}
