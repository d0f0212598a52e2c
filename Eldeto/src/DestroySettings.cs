/*
 * Clicking this object returns to the RoomChoose scene.
 */
using UnityEngine;

public class DestroySettings : MonoBehaviour {

    void OnClick() {
        SceneManager.LoadAppScenes("RoomChoose");
    }
}
