using Eldeto.Public.UiShop;

/// <summary>
/// 商店列表数据到达后的处理
/// </summary>
public delegate void ShopDataHandle(UiShopListConfig data);
