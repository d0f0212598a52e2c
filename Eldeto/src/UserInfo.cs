/*
 * Shows a user's info dialog. One dialog object is created on the first Show and shared statically
 * by all UserInfo instances. Each Show moves it to that instance's position and fills in the name,
 * score, sex icon and win rate. SetVisible and IsVisible do nothing harmful before the dialog
 * exists. After Destroy, the next Show creates a new dialog.
 */
using UnityEngine;

public class UserInfo  {
   
    private GameObject parent;
    private User user;
    private Vector3 newPosition;
    private static GameObject userInfoDialog;

    public UserInfo(GameObject parent,User user,Vector3 position) {
        this.parent = parent;
        this.user = user;
        this.newPosition = position;
    }

    public User User {
        get {
            return this.user;
        }

        set  {
            this.user = value;
        }
    }

    public void initLabel(GameObject userinfo,User user) {
        // A null user leaves the labels as they were.
        if (user == null) return;
      
        UILabel Label_username = userinfo.transform.Find("Label_username").GetComponent<UILabel>();
        Label_username.text = user.Username;

        if (Eldeto.Game.PublicModule.Match.MatchData.IsMatchGaming)
        {
            // During a match game, the caption beside the score is changed to the life-value text.
            userinfo.transform.Find("jifen").GetComponent<UILabel>().text = "生命值:";

        }
        UILabel Label_jifen = userinfo.transform.Find("Label_jifen").GetComponent<UILabel>();

        Label_jifen.text =user.Score.ToString();
        //sex_icon

        UISprite sex_icon = userinfo.transform.Find("sex_icon").GetComponent<UISprite>();
        // Any Sex value other than 1 gets the female icon.
        if (user.Sex == 1)
        {
            sex_icon.spriteName = "icon_male";           
        }
        else
        {
            sex_icon.spriteName = "icon_female";
        }
        sex_icon.MakePixelPerfect();

        UILabel Label_win = userinfo.transform.Find("Label_win").GetComponent<UILabel>();
        Label_win.text = user.WinRate;
    }


    public void Show() {
        if (userInfoDialog == null)
        {
            userInfoDialog = GameObject.Instantiate(Util.loadPrefab("Prefabs/playing/userInfo")) as GameObject;
            // Parent and scale come from whichever UserInfo first calls Show; later instances
            // reuse that same dialog and parent.
            userInfoDialog.transform.parent = parent.transform;
            userInfoDialog.transform.localScale = parent.transform.localScale;
            userInfoDialog.SetActive(false);
        }
        userInfoDialog.SetActive(true);
        userInfoDialog.transform.localPosition = newPosition;
        initLabel(userInfoDialog, user);

    }

    public void SetVisible(bool b) {
        if(null!=userInfoDialog)
            userInfoDialog.SetActive(b);
    }

    public bool IsVisible() {
        if (null != userInfoDialog)
            return userInfoDialog.activeSelf;
        else
            return false;
    }

    public void Destroy() {
        GameObject.DestroyImmediate(userInfoDialog);
    }

}
