/*
 * Avatar button that, on click, writes its ilogo into ChangeHead.savehead, moves the selection
 * frame onto itself and previews that avatar in headPic.
 */
using UnityEngine;

public class ClickHead : MonoBehaviour {
    public int ilogo = 0;

	void OnClick()
    {
        ChangeHead.savehead = ilogo;
        Transform selectkuang = GameObject.Find("selectkuang").transform;
        selectkuang.localPosition = new Vector3(gameObject.transform.localPosition.x,
            gameObject.transform.localPosition.y,-1);
        GameObject.Find("headPic").GetComponent<UISprite>().spriteName = Register.getHeadSpriteName(ilogo);
    }
}
