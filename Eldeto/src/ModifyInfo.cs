using UnityEngine;

public class ModifyInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // On other platforms the current level is not saved as the last level.
        if(GlobalData.IsOtherPlatform()){
            return;
        }
        Util.saveLastLevel(Application.loadedLevel);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        StatisticsUtil.addButtonEvent("RoomChoose", "ModifyInfo");
        Application.LoadLevelAsync("UserCenter");
    }
}
