/*
 * Start wires each tab button's click to OnTabClick. A click maps the button's position in Tabs to
 * the page with the same index, and Switch then shows that page and updates every tab's look.
 * Switch is also public, so code can select a tab directly. Start does not call Switch, so nothing
 * is selected until it runs.
 */
using System;
using UnityEngine;

/// <summary>
/// 页签: Tabs[i] 按钮切换到 Pages[i] 页面. 未配置 Pages 时以本节点的子节点为页面;
/// 按钮下的 show/hide 子节点为选中/未选中的样子 (同 PageCtrl)
/// </summary>
public class TabControll : MonoBehaviour
{
    public GameObject[] Tabs;
    public GameObject[] Pages;
    /// <summary>
    /// Stays at -1 until the first successful Switch.
    /// </summary>
    public int CurrentIndex = -1;

    void Start()
    {
        if (Tabs == null)
        {
            return;
        }
        foreach (GameObject tab in Tabs)
        {
            if (tab != null)
            {
                // Assigning the handler replaces any click handler already set on that button.
                UIEventListener.Get(tab).onClick = OnTabClick;
            }
        }
    }

    GameObject[] PageList
    {
        get
        {
            if (Pages != null && Pages.Length > 0)
            {
                return Pages;
            }
            // When Pages is empty, a new array of the current children is built on every call.
            // Pages added or removed at runtime are therefore picked up.
            GameObject[] pages = new GameObject[transform.childCount];
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i] = transform.GetChild(i).gameObject;
            }
            return pages;
        }
    }

    public void Switch(int index)
    {
        GameObject[] pages = PageList;
        // An index out of range leaves every page and CurrentIndex unchanged. This includes -1
        // from IndexOf when a clicked object is not in Tabs.
        if (index < 0 || index >= pages.Length)
        {
            return;
        }
        for (int i = 0; i < pages.Length; i++)
        {
            if (pages[i] != null && i != index)
            {
                pages[i].SetActive(false);
            }
        }
        if (pages[index] != null)
        {
            pages[index].SetActive(true);
        }
        for (int i = 0; Tabs != null && i < Tabs.Length; i++)
        {
            if (Tabs[i] != null)
            {
                // Every non-null tab must have direct children named show and hide, or Find
                // returns null here.
                Tabs[i].transform.Find("show").gameObject.SetActive(i == index);
                Tabs[i].transform.Find("hide").gameObject.SetActive(i != index);
            }
        }
        CurrentIndex = index;
    }

    void OnTabClick(GameObject tab)
    {
        // The tab's position in Tabs is used directly as the page index, so both arrays must be in
        // the same order.
        Switch(Array.IndexOf(Tabs, tab));
    }
}
