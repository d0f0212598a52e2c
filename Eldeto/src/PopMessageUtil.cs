/*
 * Manages one pop message banner through a static reference. showPopMessage reuses a live banner
 * by setting its repeat count and replacing its text. Otherwise it loads the Prefabs/PopMessage
 * prefab and parents it under an AnchorTop object beneath the NGUI main camera, creating a top
 * anchor if none exists. It then sets panel depths and the text and attaches PopMessage, whose
 * Start begins the animation. ini destroys the current banner.
 */
using System;
using UnityEngine;

public partial class PopMessageUtil
{
    private static GameObject popMessageObject;

    public static void ini()
    {
        UnityEngine.Object.Destroy(popMessageObject);
    }

    public static void showPopMessage(string message,int repeat=1)
    {
        // Unity objects test false once destroyed, so a banner that removed itself leads to a new
        // one.
        if (popMessageObject)
        {
            PopMessage popMessage = popMessageObject.GetComponent<PopMessage>();
            if (popMessage != null)
            {
                popMessage.repeat = repeat;
                // Replace's result is ignored: if the existing banner is already hiding, this
                // message is not shown.
                popMessage.Replace(message);
                return;
            }
            else
            {
                UnityEngine.Object.Destroy(popMessageObject);
            }
        }

        //初始化panel根节点
        GameObject AnchorTopGameObject = null;
        Transform AnchorTopTransform = UICamera.mainCamera.transform.FindChild("AnchorTop");
        if (AnchorTopTransform != null)
        {
            AnchorTopGameObject = AnchorTopTransform.gameObject;
        }
        else
        {
            AnchorTopGameObject = new GameObject();
            AnchorTopGameObject.name = "AnchorTop";
            AnchorTopGameObject.transform.parent = UICamera.mainCamera.transform;
            AnchorTopGameObject.transform.localScale = new Vector3(1, 1, 1);
            AnchorTopGameObject.transform.localPosition = new Vector3(0, 0, 0);
            UIAnchor anchor = AnchorTopGameObject.AddComponent<UIAnchor>();
            anchor.uiCamera = UICamera.mainCamera;
            anchor.side = UIAnchor.Side.Top;
            anchor.runOnlyOnce = false;
        }

        GameObject popMessageBG = Resources.Load("Prefabs/PopMessage") as GameObject;
        popMessageObject = UnityEngine.Object.Instantiate(popMessageBG) as GameObject;
        popMessageObject.transform.parent=AnchorTopGameObject.transform;
        popMessageObject.transform.localScale = popMessageBG.transform.localScale;
        // PopMessage.Start replaces this position with its own tween start point.
        popMessageObject.transform.localPosition = new Vector3(30, 30, -100);

        // The text panel goes one depth above the banner panel, so the text draws over its
        // background.
        int depth = UIPanel.nextUnusedDepth;
        popMessageObject.GetComponent<UIPanel>().depth = depth;
        popMessageObject.transform.Find("Label").GetComponent<UIPanel>().depth = depth+1;
        UILabel popMessageLable = popMessageObject.transform.Find("Label/Text").GetComponent<UILabel>();
        popMessageLable.text = message;
        PopMessage newPopMessage= popMessageObject.AddComponent<PopMessage>();
        newPopMessage.repeat = repeat;
    }
}
