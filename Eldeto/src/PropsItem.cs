/// <summary>
/// 道具配置(Props.ItemList 的值), 来自 Text/props: props_name_{id}, props_canopt_{id}
/// </summary>
public class PropsItem
{
    public int iItemID;
    public string Name;
    public int iCanOpt;         // 1: 不能在背包中使用

    /// <summary>
    /// Read-only alias of Name. It always returns the same value.
    /// </summary>
    public string ItemName { get { return Name; } }
}
