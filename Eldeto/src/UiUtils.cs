/*
 * Helpers for NGUI layout. One finds or creates an edge anchor under the UI camera. The other
 * places copies of a template as list rows.
 */
using UnityEngine;

public static class UiUtils
{
    /// <summary>
    /// 取UI摄像机下某一边的锚点节点(Anchor+边名), 没有则创建
    /// </summary>
    public static Transform FindAnchorOrCreat(UIAnchor.Side side)
    {
        string name = "Anchor" + side;
        Transform cam = UICamera.mainCamera.transform;
        // FindChild looks only at direct children, so an anchor deeper in the tree is not found
        // and a new one is made.
        Transform t = cam.FindChild(name);
        if (t != null)
        {
            return t;
        }
        GameObject go = new GameObject(name);
        // Parented to the camera with scale and position reset, so the new anchor starts at the
        // camera origin.
        go.transform.parent = cam;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        UIAnchor anchor = go.AddComponent<UIAnchor>();
        anchor.uiCamera = UICamera.mainCamera;
        anchor.side = side;
        return go.transform;
    }

    /// <summary>
    /// 列表的第 index 行: ItemTemplate 的一份, 名为 item_index, 放在模板下方 index 个行高处
    /// </summary>
    public static GameObject NewRow(GameObject template, int index, float height)
    {
        GameObject row = Object.Instantiate(template) as GameObject;
        row.name = "item_" + index;
        // The row shares the template's parent.
        row.transform.parent = template.transform.parent;
        row.transform.localScale = Vector3.one;
        // With a row height of 85, index 2 is placed 170 units below the template.
        row.transform.localPosition = template.transform.localPosition - new Vector3(0, index * height, 0);
        return row;
    }
}
