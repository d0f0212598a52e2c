/*
 * Loads clips from Resources under "Sounds/" and plays them through NGUITools, but only while the
 * sound setting is on. The two-argument overload picks a gendered variant by prefixing the name.
 * The AudioSource of the latest clock clip is kept so that StopTimeAudio can cut that countdown
 * off.
 */
using System;
using UnityEngine;


public class Sound
{
	public const string sound_bg = "bg_music";
	public const string sound_begin = "begin";
	public const string sound_call = "Call"; 
	public const string sound_resetCall = "ResetCall";
	
	public const string sound_play1 = "play_1";
	public const string sound_play2 = "play_2";
	public const string sound_play3 = "play_3";
	public const string sound_click_card = "click_card";
	public const string sound_clock = "clock";

	public const string sound_come = "come";
	public const string sound_run = "run";
	public const string sound_win = "win";
	public const string sound_lose = "lose";
    public const string sound_doublek = "doublek";
	/// <summary>
	/// Each new clock play overwrites this field, so only the most recent clock source can be
	/// stopped.
	/// </summary>
	public static AudioSource timeAudioSource;
	
	public static void PlaySound (int sex, string name)
	{
		if (!Settings.IsSoundOn ()) {
			return;
		}
		// Sex 0 picks the "f_" variant and any other value picks "m_"; for example PlaySound(0,
		// "win") loads "Sounds/f_win".
		if (sex == 0) {
			name = "f_" + name;
		} else {
			name = "m_" + name;
		}
		
		string path = "Sounds/" + name;
		Play (path);
	}
	
	
	public static void PlaySound (string name)
	{
		if (!Settings.IsSoundOn ()) {
			return;
		}
		string path = "Sounds/" + name;
		Play (path);
	}
	
	private static void Play (string path)
	{
		AudioClip clip = GetAudioClip (path);
        AudioSource audioSource = NGUITools.PlaySound(clip);
		// This is a substring test on the full path, so gendered names such as "Sounds/m_clock"
		// also match.
		if (path.Contains (sound_clock))
        {
            timeAudioSource = audioSource;
        }
	}
	
	private static AudioClip GetAudioClip (string path)
	{
		// Resources.Load returns null for a missing asset, and the "as" cast also gives null for a
		// non-clip asset.
		return Resources.Load (path) as AudioClip;
	}

	public static void StopTimeAudio()
	{
		if (timeAudioSource != null)
		{
			timeAudioSource.Stop();
		}
	}


}
