using UnityEngine;
// 返回游戏功能的按钮， 针对当前游戏的处理
public class RetureGaming : MonoBehaviour {

    void OnClick() {
        // Called by the UI click event to go back to the gaming scene.
        SceneManager.LoadAppScenes("gaming");
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
