/*
 * On press-down, asks the parent's PageCtrl to show page index.
 */
using UnityEngine;

public class ClickPageBtn : MonoBehaviour {

    public int index;

    void OnPress(bool isDown) {
        if (isDown) {
            transform.parent.GetComponent<PageCtrl>().ChangePage(index);    
        }
    }
}
