/*
 * Switches tabs: each child of this object is a tab button with "show" and "hide" states, and
 * Pages holds the matching content panels.
 */
using UnityEngine;

public class PageCtrl : MonoBehaviour {
	
	public int currPageIndex = 0;
	public GameObject[] Pages;
	public void ChangePage(int index) {
		// Selecting the current tab does nothing, so no states or colours are reapplied.
		if (index == currPageIndex) {
			return;
		}
		bool isShown = false;
		// Children and Pages are matched by index. Tabs beyond Pages.Length, or with a null entry,
		// change only their button state.
		for (int i = 0; i < transform.childCount; i++) {
			isShown = (i == index);
			transform.GetChild(i).Find("show").gameObject.SetActive(isShown);
			transform.GetChild(i).Find("hide").gameObject.SetActive(!isShown);
			Transform text = transform.GetChild(i).Find("Label");
			if (text != null) {
				UILabel label = text.gameObject.GetComponent<UILabel>();
				label.color = isShown ? SetColor.GetColor("btn_color/btn_tab_selected") : SetColor.GetColor("btn_color/btn_tab_unselected");
			}
			
			if (i < Pages.Length && Pages[i] != null)
			{
                Pages[i].SetActive(i == index);
			}
		}
		currPageIndex = index;
	}
}
