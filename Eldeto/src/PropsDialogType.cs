/// <summary>
/// 道具界面的对话框: 提示, 使用确认, 购买确认
/// </summary>
public enum PropsDialogType
{
    /// <summary>
    /// Props.dialog passes true to Dialog.Show only for ShowMsg.
    /// </summary>
    ShowMsg,
    UseConfirm,
    BuyConfirm
}
