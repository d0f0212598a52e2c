/*
 * Opens an ok-only dialog and sets its local z to -level, so a higher level sits nearer the
 * camera. The caller's callback is wrapped into Dialog's delegate type, and null stays null.
 */
using UnityEngine;

/// <summary>
/// 可叠放的对话框: level 越大越靠前
/// </summary>
public class DialogCanMulti
{
    public delegate void ClickDelegate(bool isOK);

    public void Show(string msg, ClickDelegate cb, int level)
    {
        Dialog dialog = Dialog.Create(msg, cb == null ? null : new Dialog.ClickDelegate(cb), "确 定", null);
        Vector3 pos = dialog.transform.localPosition;
        dialog.transform.localPosition = new Vector3(pos.x, pos.y, -level);
    }
}
