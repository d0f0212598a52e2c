/*
 * Initialises a scene. On Start it gives the NGUI root a fixed-size height matched to the screen
 * aspect, then attaches NextSceneActions. On quit it disconnects the hall and deletes the cached
 * login keys from PlayerPrefs. Quitting can also be deferred: quitApp sets canQuit, and Update
 * calls Application.Quit once time1 seconds have passed.
 */
using System;
using UnityEngine;
using Eldeto.Common;

/// <summary>
/// 全局初始化脚本
/// </summary>
public class GlobalInit : MonoBehaviour
{
	AudioSource BgMusic;

    // Use this for initialization
    void Start()
    {
        Adaption(); 
        bool quiet = SelfUserInfo.IsQuiet;

        if (Application.loadedLevelName.Equals("gaming"))
        {
            Debug.Log("startBgMusic");
            Debug.Log("endBgMusic");
        }

        gameObject.AddComponent<NextSceneActions>();
    }

    void OnSettingChange()
    {
        if (BgMusic != null)
            BgMusic.volume = SelfUserInfo.BgMusic;
    }

    void Adaption()
    {
        // Using the short and long sides makes the result the same in portrait and landscape.
        float width = Mathf.Min(Screen.width, Screen.height);
		float height = Mathf.Max(Screen.width, Screen.height);
        // 计算比例
        float ratio = width / 480f * 854f / height;
        UIRoot.list[ 0 ].scalingStyle = UIRoot.Scaling.FixedSize;
		// 480 by 854 is the base. For 768x1024, the ratio is 768/480*854/1024 ≈ 1.334, so the
		// height becomes about 640. Ratios at or below 1 keep 480.
		float fActiveHeight = 480.0f;
		if( ratio > 1.0f ) 
			fActiveHeight *= ratio; // 以高的像素为基准.
		
		UIRoot.list[0].manualHeight = (int)fActiveHeight;
    }

    void OnApplicationQuit()
    {
        HallModule.Singleton.Disconnect();
		
        PlayerPrefs.DeleteKey("cache_name");
        PlayerPrefs.DeleteKey("cache_password");
    }

	public bool canQuit = false;
	public float time = 0f;
	public float time1 = 0.8f;
	/// <summary>
	/// time only builds up while canQuit is set. With time1 at 0.8, the app quits about 0.8 s after
	/// quitApp, and the counter resets.
	/// </summary>
	void Update(){
		if(canQuit){
			time += Time.deltaTime;
			if(time >= time1){
				time = 0f;
				canQuit = false;
				Application.Quit();
			}
		}
	}

    void ChangeAccount()
    {
        HallModule.Singleton.Disconnect();
        Application.LoadLevel("Start");

        TaskDataManager.getInstance().allTaskDataList = new System.Collections.Generic.List<TaskData>();
    }
	void quitApp(){
		canQuit = true;
	}
    
	
	void OnDestroy()
	{
		DebugManager.LogWarning("init OnDestroy !!!");
		Resources.UnloadUnusedAssets();
	}
}
