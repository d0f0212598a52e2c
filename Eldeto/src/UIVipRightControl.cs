/*
 * Panel that shows the class-right icons of one VIP level, chosen by the static RightShowMode:
 * either the first list entry, or the entry matching HallLogic.VipId.
 */
using UnityEngine;
using Eldeto.Common;

public class UIVipRightControl : MonoBehaviour
{
	public enum ShowMode
	{
		MyVipRights,
		DefaultFirst
	}

	public static ShowMode RightShowMode = ShowMode.DefaultFirst;

	public UILabel TitleLabel;
	public GameObject RightList;
	
	void Awake()
	{
		// AddComponent runs VipDataManager.Awake at once, which may fill VipInfoList from the
		// cache before the null check below.
		VipDataManager vipDataMgr = gameObject.AddComponent<VipDataManager>();
        if (VipDataManager.VipInfoList != null)
        {
            SetVipRight(VipDataManager.VipInfoList);
        }
        else
        {
            vipDataMgr.OnReceiveVipList += SetVipRight;
        }
	}

	protected void SetVipRight(VipDataManager.ItemInfo[] items)
	{
		VipDataManager.ItemInfo info = null;
		if (RightShowMode == ShowMode.DefaultFirst)
		{
			info = items[0];
		}
		else if (RightShowMode == ShowMode.MyVipRights)
		{
			for (int i = 0; i < items.Length; i++)
			{
				// Matching is on GoodsId; if nothing matches, the panel is left empty.
				if (items[i].GoodsId == HallLogic.VipId)
				{
					info = items[i];
					break;
				}
			}
		}

		if (info == null)
		{
			return;
		}
		if (RightShowMode == ShowMode.MyVipRights)
		{
			TitleLabel.text = info.Name;
		}
		UIVipItemInfo.PutVipRightImgs(RightList.transform, info.ClassRightIcons,205);
	}

	void OnClickClose()
	{
		Destroy(gameObject);
	}

	public static void LoadVipControl()
	{
		Transform hallRoot = UiUtils.FindAnchorOrCreat(UIAnchor.Side.Bottom);
		UIAnchor anchor = hallRoot.GetComponent<UIAnchor>();
		anchor.runOnlyOnce = false;
		anchor.enabled = true;

		string controlName = "VipRightControl";
		// Only one panel exists at a time, found by the name it is given below.
		if (hallRoot.FindChild(controlName) != null)
		{
			return;
		}
        // In MyVipRights mode a non-VIP player gets a popup instead of a panel.
        if (RightShowMode == ShowMode.MyVipRights&&!HallLogic.IsVip)
        {
            PopMessageUtil.showPopMessage("You is not Vip, not show vip rights", 1);
            return;
        }
		GameObject item = Resources.Load("Prefabs/" + controlName) as GameObject;
		GameObject jObj = Instantiate(item) as GameObject;
		jObj.name = controlName;
		jObj.transform.parent = hallRoot;
		jObj.transform.localScale = item.transform.localScale;
		jObj.transform.localPosition = item.transform.localPosition;
	}
}
