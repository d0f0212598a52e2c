/*
 * Plays background music that survives scene loads. The first Instance() call creates a persistent
 * object with a looping AudioSource and loads the clip named by Sound.sound_bg. SetVolume sets the
 * volume and also starts or stops playback, so a volume of 0 stops the music.
 */
using UnityEngine;

/// <summary>
/// 背景音乐: 跨场景的 "AudioManager" 对象循环播放 Sounds/bg_music, SetVolume 调音量(0 即关)
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;
    private AudioSource source;

    public static AudioManager Instance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("AudioManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<AudioManager>();
            instance.source = go.AddComponent<AudioSource>();
            instance.source.loop = true;
            instance.source.clip = Resources.Load("Sounds/" + Sound.sound_bg) as AudioClip;
        }
        return instance;
    }

    public void SetVolume(float volume)
    {
        source.volume = volume;
        if (volume > 0 && !source.isPlaying)
            source.Play();
        else if (volume <= 0 && source.isPlaying)
            source.Stop();
    }
}
