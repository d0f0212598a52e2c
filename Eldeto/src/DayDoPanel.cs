/*
 * Shows one daily login-reward panel in the hall. Show instantiates the prefab under the center
 * anchor and keeps it in a static field, so further calls do nothing while the panel is open.
 * Start fills one row per entry of WPServer_RespLoginPriseInfoAll.Items from the hidden template.
 * OnDestroy clears the static field so the panel can be opened again.
 */
using System.Collections.Generic;
using UnityEngine;
using Eldeto.Common;

/// <summary>
/// 每日必做面板: 大厅中列出今天的登录奖励 (WPServer_RespLoginPriseInfoAll), 行模板 ItemTemplate 中有 name, num
/// </summary>
public class DayDoPanel : MonoBehaviour
{
    const string PREFAB = "Prefabs/DayDoPanel";
    static GameObject mPanel;

    public GameObject ItemTemplate;
    public float ItemHeight = 85;

    /// <param name="isAuto">登录后自动弹出: 没有奖励时不弹</param>
    public static void Show(bool isAuto)
    {
        if (mPanel != null)
        {
            return;
        }
        // An automatic popup is skipped when there are no rewards. A manual open still shows the
        // empty panel.
        if (isAuto && WPServer_RespLoginPriseInfoAll.Items.Count == 0)
        {
            return;
        }
        GameObject prefab = Resources.Load(PREFAB) as GameObject;
        mPanel = Instantiate(prefab) as GameObject;
        mPanel.name = "DayDoPanel";
        mPanel.transform.parent = UiUtils.FindAnchorOrCreat(UIAnchor.Side.Center);
        mPanel.transform.localScale = prefab.transform.localScale;
        mPanel.transform.localPosition = new Vector3(0, 0, RewardsModule.BASE_Z);
        // The component is added only when the prefab lacks it, so Start runs once and the rows
        // are not built twice.
        if (mPanel.GetComponent<DayDoPanel>() == null)
        {
            mPanel.AddComponent<DayDoPanel>();
        }
    }

    void Start()
    {
        ItemTemplate.SetActive(false);
        List<PerfectAwardUnit> items = WPServer_RespLoginPriseInfoAll.Items;
        for (int i = 0; i < items.Count; i++)
        {
            GameObject row = UiUtils.NewRow(ItemTemplate, i, ItemHeight);
            // An item of type 3, for example, looks up the text key "award_type_3".
            row.transform.FindChild("name").GetComponent<UILabel>().text = RewardsModule.GetLanguageText("award_type_" + items[i].iType);
            row.transform.FindChild("num").GetComponent<UILabel>().text = "x" + items[i].iNum;
            row.SetActive(true);
        }
    }

    void OnClickClose()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        // Only the tracked panel clears the field, so destroying another instance leaves the open
        // one registered.
        if (mPanel == gameObject)
        {
            mPanel = null;
        }
    }
}
