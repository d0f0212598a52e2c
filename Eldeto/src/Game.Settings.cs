/*
 * Stores three on/off settings (music, sound and animation) in PlayerPrefs as 1 or 0, and treats
 * each as on until it has been saved. The static getters and savers can be used without an
 * instance; Sound and SoundOff read them. The component sets its three toggles' start states from
 * the stored values. Its toggle callbacks save the new value, and for sound and music they also
 * apply it as a volume of 1 or 0.
 */
using UnityEngine;
using System;


public class Settings : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs keys; the Save and Is methods for each setting must use the same key.
	/// </summary>
	public static readonly string setting_music = "music";
	public static readonly string setting_sound = "sound";
	public static readonly string setting_animation = "animation";
	public UIToggle mMusicUICheckbox; 
	public UIToggle mSoundUICheckbox;
	public UIToggle mAnimUICheckbox;
	public UISprite mCloseButton;
	void Start ()
	{
		mSoundUICheckbox.startsActive = IsSoundOn ();
		mMusicUICheckbox.startsActive = IsMusicOn ();
		mAnimUICheckbox.startsActive = IsAnimEnable ();
	}
	
	public void Close ()
	{
		// Closing destroys the whole panel object, so it is not kept for reuse.
		UnityEngine.Object.Destroy (gameObject);
	}
	
	public void SoundStateChange ()
    {
		// UIToggle.current is the toggle that raised the callback, so these handlers only work
		// when wired as toggle change events.
		Boolean isCheck = UIToggle.current.value;
		DebugManager.Log ("SoundStateChange------------" + UIToggle.current.value);	
		//声音开关的设置
		SaveSound (isCheck);
		// This sets NGUI's global sound volume, which also covers the clips Sound.Play starts
		// through NGUITools.
		NGUITools.soundVolume = (isCheck) ? 1 : 0;
	}
	
	public void MusicStateChange ()
	{	
		bool isCheck = UIToggle.current.value;
		DebugManager.Log ("MusicStateChange------------" + isCheck);
		
		//背景音乐的开关设置
		SaveMusic (isCheck);
		// Music is routed separately through AudioManager, so music and sound can be switched off
		// independently.
		AudioManager.Instance().SetVolume((isCheck) ? 1 : 0);
	}
	
	public void AnimStateChange ()
	{
		bool isCheck = UIToggle.current.value;
		DebugManager.Log ("AnimStateChange------------" + isCheck);
		
		//动画开关的设置
		SaveAnimOn (isCheck);
	}
	
	public static void SaveMusic(bool isOn)
	{
		PlayerPrefs.SetInt (setting_music, getBoolToInt (isOn));
	}
	
	public static bool IsMusicOn ()
	{
		// A default of 1 means the setting reads as on when nothing has been saved yet.
		int isOn = PlayerPrefs.GetInt (setting_music, 1);
		return getIntToBool (isOn);
	}
	
	public static void SaveSound (bool isOn)
	{
		PlayerPrefs.SetInt (setting_sound, getBoolToInt (isOn));
	}
	
	public static bool IsSoundOn ()
	{
		int isOn = PlayerPrefs.GetInt (setting_sound, 1);
		return getIntToBool (isOn);
	}
	
	public static void SaveAnimOn (bool isAnimEnable)
	{
		PlayerPrefs.SetInt (setting_animation, getBoolToInt (isAnimEnable));
	}
	
	public static bool IsAnimEnable ()
	{
		int isAnimEnable = PlayerPrefs.GetInt (setting_animation, 1);
		return getIntToBool (isAnimEnable);
	}
	
	public static int getBoolToInt (bool b)
	{
		return b ? 1 : 0;
	}
	
	public static bool getIntToBool (int i)
	{
		// Only exactly 1 counts as on; any other stored integer reads as off.
		return i == 1 ? true : false;
	}
}
