/*
 * Shows one purchasable VIP entry in a list. SetInfo fills the icon, name, price and a row of
 * right icons, and the buy handler confirms with a dialog before sending a shop purchase request.
 * The collapsed or expanded state is not kept in a field; it is read back from the arrow's sprite
 * name, so swapping sprite names is what changes it. Expanding one item collapses every other
 * expanded item under the same parent.
 */
using UnityEngine;
using Eldeto.Common;

public class UIVipItemInfo : MonoBehaviour
{

    public enum BoardStatus
    {
        Collapse,
        Expand
    }
    
    const string STR_COLLAPSE = "collapse";
    const string STR_EXPAND = "expand";

    VipDataManager.ItemInfo m_Info;

    public WebImage Icon;
    public GameObject DescObj;
    public UIImageButton ArrowBtn;

    public UILabel VipPrice;
    public UILabel NameLabel;

    public int VipId
    {
        get { return m_Info == null ? 0 : m_Info.Id; }
    }
    public string VipName
    {
        get { return m_Info == null ? string.Empty : m_Info.Name; }
    }
    public BoardStatus VipBoardStatus
    {
        get
        {
            // Any sprite name that does not contain "collapse" counts as Expand.
            if (ArrowBtn.target.spriteName.IndexOf(STR_COLLAPSE) >= 0)
            {
                return BoardStatus.Collapse;
            }
            else
            {
                return BoardStatus.Expand;
            }
        }
    }

    public void SetInfo(VipDataManager.ItemInfo info)
    {
        m_Info = info;
        Icon.url = info.IconUrl;
        Icon.transform.localPosition += new Vector3(0, 0, -0.1f);
        NameLabel.text = info.Name;
        VipPrice.text = info.Price.ToString();
        // Right icons are spaced 205 units apart inside the description's ImgList child.
        PutVipRightImgs(DescObj.transform.FindChild("ImgList").transform, info.ClassRightIcons,205);        
    }

    /// <summary>
    /// Uses the parent's first child as a template and clones it once for each further url. Each
    /// clone sits perWidth further along x than the one before, with the template's y, z and scale.
    /// For example, three urls with perWidth 205 and a template at x 10 give x 10, 215 and 420.
    /// Clones are appended as new children, and an empty list leaves the parent untouched.
    /// </summary>
    public static void PutVipRightImgs(Transform parent, string[] imgList,float perWidth)
    {
        if (imgList.Length == 0) return;
        WebImage[] imgs = new WebImage[imgList.Length];
        imgs[0] = parent.GetChild(0).GetComponent<WebImage>();
        float posX = imgs[0].transform.localPosition.x, posY = imgs[0].transform.localPosition.y, posZ = imgs[0].transform.localPosition.z;
        for (int i = 1; i < imgs.Length; i++)
        {
            GameObject go = Instantiate(imgs[0].gameObject) as GameObject;
            go.transform.parent = parent;
            go.transform.localScale = imgs[0].transform.localScale;
            posX += perWidth;
            go.transform.localPosition = new Vector3(posX, posY, posZ);
            imgs[i] = go.GetComponent<WebImage>();
        }
        for (int i = 0; i < imgs.Length; i++)
        {
            if (imgs[i].transform.GetComponent<UISprite>()==null)
            {
                imgs[i].gameObject.AddComponent<UISprite>();
            }
            imgs[i].gameObject.name = "desc_img_" + i;
            imgs[i].url = imgList[i];
            // Only the first image is loaded a second time through Replace, after 0.3 seconds.
            if (i == 0)
            {
                Timer.Wait(0.3f, delegate()
                {
                    imgs[0].Replace(imgs[0].url);
                });
            }
            // The z shift grows with the index: image 0 moves by -1, image 1 by -0.9, image 2 by
            // -0.8.
            imgs[i].transform.localPosition += new Vector3(0, 0, -1 + i * 0.1f);
        }
    }

    void OnClickBuy()
    {
        if (m_Info == null)
        {
            return;
        }
		if(!UIShop.CheckGem(m_Info.Price))
			return;
        string txt = VipDataManager.GetLanguageText("vip_buy_confirm");
        // The language text holds the literal words Price and VipName as placeholders.
        txt = txt.Replace("Price", m_Info.Price.ToString()).Replace("VipName", m_Info.Name);
        // The button labels come from one comma-separated text, which needs at least two entries;
        // the first two are passed as the dialog's button labels.
        string[] buyBtns = VipDataManager.GetLanguageText("buy_btn_names").Split(',');
        Dialog.Show(txt, (isOk) =>
        {
            if (isOk)
            {
                VipDataManager.Log("Req Buy Vip: id=" + m_Info.Id + "--TGID=" + conn.TGID+"---Name="+m_Info.Name);
                // The request sends the shop Id, not GoodsId, along with the shop version stored
                // in PlayerPrefs.
                CommModule.ReqShopBuy(m_Info.Id, conn.TGID, VipDataManager.ShopReqVersion.ToString());
            }
        }, buyBtns[0].Trim(), buyBtns[1].Trim());

    }

    void OnClickArrow()
    {
        BoxCollider collider = ArrowBtn.GetComponent<BoxCollider>();
        collider.enabled = false;
        var height = DescObj.transform.FindChild("info_bg").GetComponent<UISprite>().transform.localScale.y;
        var selfVipItems = this.transform.parent.GetComponentsInChildren<UIVipItemInfo>();
        if (VipBoardStatus == BoardStatus.Collapse)
        {
            ArrowBtn.normalSprite = ArrowBtn.normalSprite.Replace(STR_COLLAPSE, STR_EXPAND);
            ArrowBtn.hoverSprite = ArrowBtn.hoverSprite.Replace(STR_COLLAPSE, STR_EXPAND);
            ArrowBtn.pressedSprite = ArrowBtn.pressedSprite.Replace(STR_COLLAPSE, STR_EXPAND);
            // Setting the target sprite is what makes VipBoardStatus report the new state.
            ArrowBtn.target.spriteName = ArrowBtn.normalSprite;
            CollapseAllOtherItems();
        }
        else
        {
            ArrowBtn.normalSprite = ArrowBtn.normalSprite.Replace(STR_EXPAND, STR_COLLAPSE);
            ArrowBtn.hoverSprite = ArrowBtn.hoverSprite.Replace(STR_EXPAND, STR_COLLAPSE);
            ArrowBtn.pressedSprite = ArrowBtn.pressedSprite.Replace(STR_EXPAND, STR_COLLAPSE);
            ArrowBtn.target.spriteName = ArrowBtn.normalSprite;
        }
        collider.enabled = true;
    }

    void OnClickItem()
    {
        TriggerOnClick();
    }

    private void CollapseAllOtherItems()
    {
        // GetComponentsInChildren on the parent also returns this item, which the loop skips.
        var vipItems = gameObject.transform.parent.GetComponentsInChildren<UIVipItemInfo>();
        if (vipItems == null)
        {
            return;
        }
        for (int i = 0; i < vipItems.Length; i++)
        {
            if (vipItems[i] == this)
            {
                continue;
            }
            if (vipItems[i].VipBoardStatus == BoardStatus.Expand)
            {
                // Toggles the other item through its arrow's OnClick. That item is expanded, so if
                // the click reaches OnClickArrow it takes the collapse branch, which does not call
                // this method again.
                vipItems[i].TriggerOnClick();
            }
        }

    }

    public void TriggerOnClick()
    {
        ArrowBtn.SendMessage("OnClick");
    }
}
