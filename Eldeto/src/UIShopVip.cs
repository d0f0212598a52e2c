/*
 * Draws one row per VIP card. Each row is a template copy whose UIVipItemInfo fills in the
 * details. The page adds its own VipDataManager and redraws whenever that manager reports a list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商店: VIP页, 每张VIP卡一行 (ItemTemplate 上的 UIVipItemInfo: 名称, 价格, 特权图标, 用宝石购买)
/// </summary>
public class UIShopVip : MonoBehaviour
{
    public GameObject ItemTemplate;
    public float ItemHeight = 120;

    List<GameObject> mRows = new List<GameObject>();

    void Awake()
    {
        ItemTemplate.SetActive(false);
        // Each reported list destroys the old rows and draws the new ones.
        gameObject.AddComponent<VipDataManager>().OnReceiveVipList += Draw;
    }

    void Draw(VipDataManager.ItemInfo[] items)
    {
        foreach (GameObject row in mRows)
        {
            Destroy(row);
        }
        mRows.Clear();
        for (int i = 0; i < items.Length; i++)
        {
            GameObject row = UiUtils.NewRow(ItemTemplate, i, ItemHeight);
            // The row is activated before SetInfo fills it.
            row.SetActive(true);
            row.GetComponent<UIVipItemInfo>().SetInfo(items[i]);
            mRows.Add(row);
        }
    }
}
