/// <summary>
/// 关闭等待框
/// </summary>
public static class DialogXlch
{
    public static void CloseDialog()
    {
        // Closes every open dialog, not only the wait box, and calls no callback.
        Dialog.CloseAll();
    }
}
