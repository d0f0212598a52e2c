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
        Transform t = cam.FindChild(name);
        if (t != null)
        {
            return t;
        }
        GameObject go = new GameObject(name);
        go.transform.parent = cam;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        UIAnchor anchor = go.AddComponent<UIAnchor>();
        anchor.uiCamera = UICamera.mainCamera;
        anchor.side = side;
        return go.transform;
    }
}
