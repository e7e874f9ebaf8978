using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SoundSys : MonoBehaviour
{
    private  static AudioListener mListener;

    public AudioClip SpeedUpClip;
    public AudioClip StarClip;
    public AudioClip StartTheCountdownClip;
    public AudioClip GoClip;
    public AudioClip Crash;

    public AudioSource MainBg;
    public AudioSource GameBg;

    public AudioSource brakeClip;
    //准备用于存放音效的字典 
    private Dictionary<SoundType, AudioSource> dic;

    public static SoundSys Instance;

    private List<AudioSource> listAudioSource;
    /// <summary>
    /// 声音开启状态
    /// </summary>
    private bool isOppenState = true;

    private void Awake()
    {
        Instance = this;
        InitData();
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
    }

    public void refresh()
    {
        isOppenState = SoundManager.Instance.GetCurVoiceState();
        SwitchBGMusic(SoundBgType.Main);
    }

    /// <summary>
    /// 通过音效类型播放音乐
    /// </summary>
    /// <param name="type">音效类型</param>
    /// <param name="volume">音量大小</param>
    /// <param name="pitch">音乐速度</param>
    public void PlaySound(SoundType type, float volume = 1f, float pitch = 1f)
    {
        if (!isOppenState)
        {
            return;
        }
        AudioClip clip = null;
        switch (type)
        {
            case SoundType.SpeedUpClip:
                clip = SpeedUpClip;
                break;
            case SoundType.StarClip:
                clip = StarClip;
                break;
            case SoundType.StartTheCountdownClip:
                clip = StartTheCountdownClip;
                break;
            case SoundType.GO:
                clip = GoClip;
                break;
            case SoundType.crashClip:
                clip = Crash;
                break;
            default:
                break;
        }
        // A type with no matching case leaves clip null, and the null clip is still passed on to
        // the clip overload.
        PlaySound(clip, volume, pitch);
    }

    /// <summary>
    /// 获取挂载物体上所有AudioSource组件
    /// </summary>
    private void InitData()
    {
        if (listAudioSource == null)
        {
            listAudioSource = new List<AudioSource>();
        }
        AudioSource[] sources = this.gameObject.GetComponents<AudioSource>();
        for (int i = 0; i < sources.Length; i++)
        {
            listAudioSource.Add(sources[i]);
        }
    }

    /// <summary>
    /// 游戏播放音效入口方法
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="volume"></param>
    /// <param name="pitch"></param>
    public void PlaySound(AudioClip clip, float volume = 1f, float pitch = 1f)
    {
        if (!isOppenState)
        {
            return;
        }
        bool isPlayed = false;
        // Reuses the first idle AudioSource on this object, so a burst of effects is spread over
        // several sources instead of cutting one off.
        for (int i = 0; i < listAudioSource.Count; i++)
        {
            if (!listAudioSource[i].isPlaying)
            {
                isPlayed = true;
                listAudioSource[i].PlayOneShot(clip);
                // Pitch and volume are set after PlayOneShot on a shared source, so they also
                // carry over to whatever that source plays next.
                listAudioSource[i].pitch = pitch;
                listAudioSource[i].volume = volume;
                break;
            }
        }
        // Every source is busy, so a new one is added and kept in the pool; the pool only grows
        // and is never trimmed.
        if (!isPlayed)
        {
            AudioSource source = this.gameObject.AddComponent<AudioSource>();
            listAudioSource.Add(source);
            source.PlayOneShot(clip);
            source.pitch = pitch;
            source.volume = volume;
        }
    }

    public void SwitchBGMusic(SoundBgType SoundBg)
    {
        // With sound switched off both tracks are stopped, so switching the setting off also
        // silences music that is already playing.
        if (!isOppenState)
        {
            MainBg.Stop();
            GameBg.Stop();
            return;
        }
        if(SoundBg == SoundBgType.Main)
        {
            MainBg.Play();
            GameBg.Stop();
        }
        else
        {
            GameBg.Play();
            MainBg.Stop();
        }
    }

    public void StopBgMusic()
    {
        GameBg.Stop();
        MainBg.Stop();
    }
    /// <summary>
    /// Like every other sound, the brake plays only while sound is switched on; the source is
    /// returned either way so the caller can stop it.
    /// </summary>
    public AudioSource  PlayBrake()
    {
        if (isOppenState)
        {
            brakeClip.Play();
        }
        return brakeClip;
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
