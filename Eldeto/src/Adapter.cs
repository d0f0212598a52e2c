using System;
using Eldeto.Common;
using UnityEngine;

/// <summary>
/// 游戏大厅启动逻辑适配器
/// </summary>
public class Adapter : MonoBehaviour
{
	public UILabel u_lblAbout;
	public GameObject u_bg;
	public static GameObject u_bg1;

    void OnStart()
    {
		if(u_lblAbout!=null){
			// {0} is the platform newline and {1} the version, so the about text spans several
			// lines.
			u_lblAbout.text = string.Format("版本: {1}{0}示例数码科技有限公司{0}客服热线：400-000-0000{0}投诉邮箱：service@support.example", Environment.NewLine, Global.GetVersion());
		}
		
		setCustomCopyRight();
	
        switch(Application.loadedLevelName)
        {
            case "Start":
                HallModule.Singleton.Disconnect();
                break;
        }

    }
	
	void setCustomCopyRight(){
		if(CustomConfig.getInstance().isCustomYDJD()){
			// These paths must match the scene hierarchy: FindChild returns null for a missing
			// path, and the following member access then throws.
			transform.FindChild("AnchorCenter/Panel/aboutPage/aboutLogo").gameObject.SetActive(false);
			transform.FindChild("AnchorCenter/Panel/aboutPage/AllTextLabel").gameObject.SetActive(true);
			transform.FindChild("AnchorCenter/Panel/aboutPage/AllTextLabel").GetComponent<UILabel>().text = TextManager.Get("custom_ydjd_copyrightText");
			transform.FindChild("main/content_about/lblAbout").GetComponent<UILabel>().text = TextManager.Get("custom_ydjd_copyright");
		}
	}

    void Start()
    {
        DebugManager.Log("Adapter Start ... [{0}]", Application.loadedLevelName);
        OnStart();
    }

    void OnApplicationQuit()
    {
        DebugManager.Log("Adapter OnApplicationQuit ... [{0}]", Application.loadedLevelName);
        HallModule.Singleton.Disconnect();
    }
	
	void OnDestroy(){
		DebugManager.LogWarning("Adapter OnDestroy !!!");
		Resources.UnloadUnusedAssets();
	}
	
	void restartWhenThirdLogout(){
		DebugManager.Log("restartWhenThirdLogout !!!");
        SceneManager.LoadAppScenes("Start");
	}
}
