using UnityEngine;
using Eldeto.Common;

/// <summary>
/// 道具信息
/// </summary>
public class PropsInfo : GoodsInfo {

	/// <summary>
	/// 元信息对应效应ID
	/// </summary>
	public int propsid;
}
