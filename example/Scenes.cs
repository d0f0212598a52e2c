// The host's part: what each scene file would have held. "Type" puts the script on a root object named after the
// type's short name; "path:Type" puts it on the object at that path ("path:A,B" puts several); words after it set
// the object ("inactive", "tag=x", "pos=x,y" its local position) and "member=value" the (last) script's members as
// the scene's inspector did. Scripts are looked up by name in the loaded assemblies; a missing one is skipped.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Turns the entry lists into objects: Build runs per scene and BuildPrefab per loaded prefab,
    /// both handing each entry to Add, which finds or makes the object, adds the named scripts and
    /// sets members through Value. Entries run in list order, so a later entry sees what earlier
    /// ones added to the same object.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Full type name for Host.FindType; having no path, Add puts it on a root object named by
        /// the short name CommModule. Every list in Map and ByLoadScenes holds it beside
        /// GlobalInit.
        /// </summary>
        const string Comm = "Eldeto.Common.CommModule";

        /// <summary>
        /// Keyed by the scene name Build receives. An entry naming several scripts, as
        /// "UIButton,ClickReadyButton,UIButtonMessage target=Playing functionName=Ready", sets its
        /// members on the last one, here UIButtonMessage; "Playing/TopUser: pos=0,170" adds no
        /// script and only moves that object to (0, 170, 0).
        /// </summary>
        public static readonly Dictionary<string, string[]> Map = new Dictionary<string, string[]>
        {
            ["Start"] = new[] { "JavLogo", "GlobalInit", Comm },
            ["Connecting"] = new[] { "ClickLoginBtn", "RewardsModule", "GlobalInit", Comm },
            ["Register"] = new[] { "FastRegister", "FastRegister/mRegisterButton:UIButtonMessage target=FastRegister functionName=SubmitRegister", "GlobalInit", Comm },
            ["UserCenter"] = new[] { "Register", "Register/gameInfoPrefab:RegisterGameInfo", "RegisterBack", "GlobalInit", Comm },
            ["ModifyInfo"] = new[] { "Register", "Register/gameInfoPrefab:RegisterGameInfo", "ModifyBack", "GlobalInit", Comm },
            ["ModifyPwd"] = new[] { "ModifyPW", "GlobalInit", Comm },
            ["BindPhone"] = new[] { "BindPhone", "BindPhone/btnGetCode:UIButtonMessage target=BindPhone functionName=GetMobileCode",
                "BindPhone/btn_bind:UIButtonMessage target=BindPhone functionName=SubmitMobileCode",
                "BindPhone/btn_unbind:UIButtonMessage target=BindPhone functionName=SubmitMobileCode", "GlobalInit", Comm },
            ["ModifyHead"] = new[] { "ChangeHead", "GlobalInit", Comm,
                "ChangeHead/Sprite (nv1):ClickHead ilogo=0", "ChangeHead/Sprite (nv2):ClickHead ilogo=1", "ChangeHead/Sprite (nv3):ClickHead ilogo=2",
                "ChangeHead/Sprite (nv4):ClickHead ilogo=3", "ChangeHead/Sprite (nv5):ClickHead ilogo=4", "ChangeHead/Sprite (nan1):ClickHead ilogo=5",
                "ChangeHead/Sprite (nan2):ClickHead ilogo=6", "ChangeHead/Sprite (nan3):ClickHead ilogo=7", "ChangeHead/Sprite (nan4):ClickHead ilogo=8",
                "ChangeHead/Sprite (nan5):ClickHead ilogo=9" },
            ["Help"] = new[] { "HelpController", "Adapter",
                "Adapter/u_lblAbout:Transform inactive", "feedback/advice:OnInputAdvice", "feedback/advice:UIInput onChange=OnInput",
                "feedback:Transform inactive", "PageCtrl Pages=HelpController/gameRule,Adapter/u_lblAbout,feedback",
                "PageCtrl/rule:ClickPageBtn index=0", "PageCtrl/rule/Label:UILabel text=规则", "PageCtrl/about:ClickPageBtn index=1",
                "PageCtrl/about/Label:UILabel text=关于", "PageCtrl/feedback:ClickPageBtn index=2", "PageCtrl/feedback/Label:UILabel text=反馈",
                "GlobalInit", Comm },
            ["RoomChoose"] = new[] { "RoomChoose", "userInfo:ModifyInfo", "RewardsModule", "btn_set:SoundOff", "btn_help:HelpButton",
                "RoomChoose/m_guideUser:GuideUser", "RoomChoose/m_guideUser:UIButtonMessage functionName=clickToHide", "RoomChoose/m_guideUser/Label:UILabel text=点击头像完善资料，可以领取奖励", "RoomChoose/ChangeUID:ChangeUID",
                "hall_buttons:HallShopButtons", "GlobalInit", Comm },
            ["gaming"] = new[] {
                "Playing/chatButton:ClickChatBtn u_panChat=Playing/panChat u_panProp=Playing/panProps",
                "Playing/chatSlideButton:ClickBtnForPan m_panChat=Playing/panChat m_panFace=Playing/panFace",
                "Playing/propsButton:ClickPropsBtn u_panProps=Playing/panProps u_panChat=Playing/panChat",
                "Playing/panChat/faceTab:ClickBtnFace m_pan=Playing/panFace m_chat=Playing/panChat HintForDisabled=Playing/panFace/hint",
                "Playing/panChat/close:HideChatDialog mPanChat=Playing/panChat",
                "Playing/panChat/phrase1:ClickChatList u_panChat=Playing/panChat", "Playing/panChat/phrase1/Label:UILabel text=快点吧，我等到花儿都谢了",
                "Playing/panChat/phrase2:ClickChatList u_panChat=Playing/panChat", "Playing/panChat/phrase2/Label:UILabel text=不要走，决战到天亮",
                "Playing/panChat/phrase3:ClickChatList u_panChat=Playing/panChat", "Playing/panChat/phrase3/Label:UILabel text=和你合作真是太愉快了",
                "Playing/panFace/chatTab:ClickBtnChat m_pan=Playing/panFace m_chat=Playing/panChat",
                "Playing/panFace/close:HideChatDialog mPanChat=Playing/panFace",
                "Playing/panFace/hint/Label:UILabel text=购买魔法表情包后才能使用魔法表情", "Playing/panFace/hint:UISprite inactive",
                "Playing/panFace/faces/face0:PropsFaceEvents m_faceIndex=0", "Playing/panFace/faces/face0:UISprite spriteName=face_0",
                "Playing/panFace/faces/face1:PropsFaceEvents m_faceIndex=1", "Playing/panFace/faces/face1:UISprite spriteName=face_1",
                "Playing/panFace/faces/face2:PropsFaceEvents m_faceIndex=2", "Playing/panFace/faces/face2:UISprite spriteName=face_2",
                "Playing/panFace/faces:InitFaces",
                "Playing/panChat:UIPanel inactive", "Playing/panFace:UIPanel inactive", "Playing/panProps:UIPanel inactive",
                "Playing/ready/readyButton:UIButton,ClickReadyButton,UIButtonMessage target=Playing functionName=Ready",
                "Playing/ready/changeButton:UIButton,UIButtonMessage target=Playing functionName=ChangeTable",
                "Playing/call_main/spadeButton:UIButton,CallMakers tag=spade", "Playing/call_main/heartButton:UIButton,CallMakers tag=heart",
                "Playing/call_main/clubButton:UIButton,CallMakers tag=club", "Playing/call_main/diamondButton:UIButton,CallMakers tag=diamond",
                "Playing/call_main/NTButton:UIButton,CallMakers tag=NT",
                "Playing/bury/buryButton:UIButton,UIButtonMessage target=Playing functionName=SendBuryCards",
                "Playing/bury/reselectButton:UIButton,UIButtonMessage target=Playing functionName=ReselectCards",
                "Playing/outCardButton:UIButton,UIButtonMessage target=Playing functionName=OutingCards",
                "Playing/checkButton:UIButton,UIButtonMessage target=Playing functionName=ViewUnderCards",
                "Playing/checkBackButton:UIButton,UIButtonMessage target=Playing functionName=CheckBack",
                "Playing/robotButton:UIButton,ClickRobotBtn", "Playing/exitButton:UIButton,ClickExitBtn parent=Playing",
                "Playing/background:GamingBgEvent",
                "Playing/TopUser: pos=0,170", "Playing/LeftUser: pos=-360,20", "Playing/RightUser: pos=360,20",
                "Playing/BottomUser: pos=-360,-130", "Playing/BottomPoker: pos=0,-240",
                "Playing", "RewardsModule", "GlobalInit", Comm },
            ["shop"] = new[] { "UIShop", "UIShop/TabC/gem:UIShopGem", "UIShop/TabC/coin:UIShopCoin", "UIShop/TabC/props:UIShopProps",
                "UIShop/TabC/entity:UIShopEntity", "UIShop/TabC/vip:UIShopVip", "UIShop/TabC/vip/ItemTemplate:UIVipItemInfo",
                "UIShop/TabC/vip/ItemTemplate/DescObj/ImgList/img:WebImage", "GlobalInit", Comm },
        };

        /// <summary>The scenes that hold other scripts when the game loads them with SceneManager.LoadScenes.</summary>
        public static readonly Dictionary<string, string[]> ByLoadScenes = new Dictionary<string, string[]>
        {
            ["Connecting"] = new[] { "ClickOtherLoginBtn", "RewardsModule", "GlobalInit", Comm },
        };

        /// <summary>What each prefab file held (Resources.Load gives a blank object): entries as in Map, under the prefab
        /// ("path" is below its root, none is the root); a key ending in "/" is every prefab under that folder.</summary>
        public static readonly Dictionary<string, string[]> Prefabs = new Dictionary<string, string[]>
        {
            ["Prefabs/playing/settingBox"] = new[] { ":Settings", "mSoundUICheckbox:UIToggle onChange=SoundStateChange",
                "mMusicUICheckbox:UIToggle onChange=MusicStateChange", "mAnimUICheckbox:UIToggle onChange=AnimStateChange",
                "mSoundUICheckbox/Label:UILabel,UILocalize key=sound", "mMusicUICheckbox/Label:UILabel,UILocalize key=music",
                "mAnimUICheckbox/Label:UILabel,UILocalize key=anim", "language:UIPopupList,LanguageSelection" },
            ["Prefabs/room_list"] = new[] { ":RoomList", "server_item1:ClickRoom mFieldType=PRIMARY",
                "server_item2:ClickRoom mFieldType=MIDDLE", "server_item3:ClickRoom mFieldType=SENIOR" },
            ["Prefabs/Mall"] = new[] { ":Mall", "main/goods_panel/raw_goods/buy:UIButtonMessage target= functionName=buy" },
            ["Prefabs/Props"] = new[] { ":PropsUI", "Top/tab/props:UIButtonMessage target= functionName=OnTabClick",
                "Top/tab/pack:UIButtonMessage target= functionName=OnTabClick",
                "props/props_panel/props_item/buy:UIButtonMessage target= functionName=buy",
                "pack/props_panel/props_item/use:UIButtonMessage target= functionName=UseButClick" },
            ["Prefabs/VipRightControl"] = new[] { ":UIVipRightControl", "RightList/img:WebImage" },
            ["Prefabs/hint/hint_box"] = new[] { "Label:HintBox" },
            ["Prefabs/poker/"] = new[] { "CardObject tag=poker" },
            ["Prefabs/playing/trust_robot"] = new[] { "CancelTrust tag=trust_robot" },
            ["Prefabs/playing/ok"] = new[] { "tag=ok" },
            ["Prefabs/playing/notice_bury"] = new[] { "tag=notice_bury" },
            ["Prefabs/playing/notice_unRuled"] = new[] { "tag=notice_unRuled" },
            ["Prefabs/playing/notice_makers_win"] = new[] { "tag=maker_win" },
            ["Prefabs/playing/notice_makers_lost"] = new[] { "tag=maker_lost" },
            ["Prefabs/face/face_0"] = new[] { ":UISprite spriteName=face_0" },
            ["Prefabs/face/face_1"] = new[] { ":UISprite spriteName=face_1" },
            ["Prefabs/face/face_2"] = new[] { ":UISprite spriteName=face_2" },
            ["Prefabs/RewardsSpecialTimePanel"] = new[] { ":RewardsSpecialTimePanel", "PrizeTypeLabel:UILabel text=限时奖励：积分",
                "PrizeNumLabel:UILabel text=x1000", "DrawBtn:UIImageButton pressedSprite=btn_draw_pressed",
                "DrawBtn:UIButtonMessage target= functionName=OnClickDraw" },
        };

        /// <summary>Host.SceneLoader: the NGUI root and camera every scene has, then the scene's scripts.</summary>
        public static void Build(string scene)
        {
            // Every scene starts with the NGUI root and camera; each component is added only when
            // missing, so an object that already has one keeps just that one.
            GameObject root = Host.Placeholder("UI Root");
            if (root.GetComponents<UIRoot>().Length == 0) root.AddComponent<UIRoot>();
            GameObject cam = Host.Placeholder("UI Root/Camera");
            // Camera.main looks up this tag, so scripts using it get the UI camera.
            cam.tag = "MainCamera";
            if (cam.GetComponents<Camera>().Length == 0) cam.AddComponent<Camera>();
            if (cam.GetComponents<UICamera>().Length == 0) cam.AddComponent<UICamera>();

            // With SceneManager.ByLoadScenes set, a scene listed in ByLoadScenes takes that list
            // instead of Map's: Connecting then gets ClickOtherLoginBtn in place of ClickLoginBtn,
            // while Start, absent there, still falls back to Map. A scene in neither keeps only
            // the root and camera.
            if (!(SceneManager.ByLoadScenes && ByLoadScenes.TryGetValue(scene, out string[] scripts)) && !Map.TryGetValue(scene, out scripts))
            {
                Program.Note("scene " + scene + " is not in the scene map: it has only the UI root");
                return;
            }
            // A null prefab makes every path resolve through Host.Placeholder; the label puts the
            // scene's name on any note.
            foreach (string entry in scripts)
                Add(null, entry, "scene " + scene);
        }

        /// <summary>Host.IsPrefabOnly: a copy of these prefabs, named after them or with Instantiate's "(Clone)", is made by the code, never held by a scene.</summary>
        public static bool IsPrefabOnly(string name)
        {
            // Matches the exact name VipRightControl or any Instantiate copy such as
            // "hint_box(Clone)", case-sensitively.
            return name == "VipRightControl" || name.EndsWith("(Clone)");
        }

        /// <summary>Host.PrefabLoader: what the prefab file held, from Prefabs.</summary>
        public static void BuildPrefab(string path, GameObject prefab)
        {
            // Every matching key applies, not just the first: an exact path, or a folder key
            // ending in "/" for anything below it at any depth, so "Prefabs/poker/" covers
            // "Prefabs/poker/a" and "Prefabs/poker/a/b" (&& binds before ||). A path no key
            // matches gets nothing added.
            foreach (KeyValuePair<string, string[]> held in Prefabs)
                if (path == held.Key || held.Key.EndsWith("/") && path.StartsWith(held.Key))
                    foreach (string entry in held.Value)
                        Add(prefab, entry, "prefab " + path);
        }

        // "[path:]Type[,Type] [word ...]" under the prefab (or the scene when prefab is null). A value is a method name for
        // an EventDelegate list (the method of the object's or a parent's script), a path (comma-separated for an array)
        // for an object field, else a number, flag, name or text.
        static void Add(GameObject prefab, string entry, string where)
        {
            // eq is the first "="; the colon search runs backward from it (or from the end when
            // there is none), so a ":" inside a member value is never taken as the end of the
            // path, and with no colon at all colon is -1 and the whole entry becomes words.
            int eq = entry.IndexOf('=');
            int colon = entry.LastIndexOf(':', eq < 0 ? entry.Length - 1 : eq);    // a path may hold blanks: "Sprite (nv1)"
            // RemoveEmptyEntries drops the empty word that the blank after the colon in
            // "Playing/TopUser: pos=0,170" would make; since words split on blanks, a value can
            // never hold a blank.
            string[] words = entry.Substring(colon + 1).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            // A colon gives an explicit path; without one, a prefab entry means the prefab root
            // (path ""), as with "CardObject tag=poker", while a scene entry leaves path null so
            // its object is named after its first script.
            string path = colon >= 0 ? entry.Substring(0, colon) : prefab != null ? "" : null;
            GameObject go = path == null ? null : At(prefab, path);
            Component c = null;
            // A first word holding "=" or equal to inactive is a setting, not a type list, so
            // "tag=ok" only tags the prefab root. Types split on "," are added in order, and c
            // ends as the last one's component, which the member words then set.
            foreach (string typeName in words.Length > 0 && !words[0].Contains('=') && words[0] != "inactive" ? words[0].Split(',') : new string[0])
            {
                System.Type type = Host.FindType(typeName);
                // An unknown name or a non-Component type drops the rest of the entry: none of its
                // words apply, while types listed before it in the same entry stay added.
                if (type == null || !typeof(Component).IsAssignableFrom(type))
                {
                    Program.Note(where + ": script " + typeName + " not found, skipped");
                    return;
                }
                // Only a scene entry without a path gets here with go null: its first type names
                // the root object and later types share it, so "PageCtrl Pages=..." makes a root
                // object PageCtrl.
                go = go ?? At(prefab, type.Name);
                // An existing component of the type is reused rather than doubled, so two entries
                // for one object and type set up one component; naming Transform thus only picks
                // the object, as "Adapter/u_lblAbout:Transform inactive" does to hide it.
                c = go.GetComponents(type).Length == 0 ? go.AddComponent(type) : go.GetComponent(type);
            }
            foreach (string word in words)
            {
                // Splits on the first "=" only, so a value keeps any later "="; the type-list word
                // has none and reaches continue.
                string[] kv = word.Split(new[] { '=' }, 2);
                // "inactive" has no "=", so it must be tested before the length check that skips
                // bare words.
                if (kv[0] == "inactive") go.SetActive(false);
                else if (kv.Length < 2) continue;
                else if (kv[0] == "tag") go.tag = kv[1];
                else if (kv[0] == "pos")
                {
                    // The invariant culture keeps "." as the decimal mark on any machine;
                    // "pos=-360,-130" gives x -360 and y -130, and z is always 0.
                    float[] xy = System.Array.ConvertAll(kv[1].Split(','), v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
                    go.transform.localPosition = new Vector3(xy[0], xy[1], 0);
                }
                else
                {
                    // Any other word sets a member of c, the entry's last script, public or not: a
                    // field first, else a property of that name, the text converted by Value to
                    // the member's declared type.
                    const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                    FieldInfo f = c.GetType().GetField(kv[0], any);
                    if (f != null) f.SetValue(c, Value(prefab, go, f.FieldType, kv[1]));
                    else { PropertyInfo p = c.GetType().GetProperty(kv[0], any); p.SetValue(c, Value(prefab, go, p.PropertyType, kv[1])); }
                }
            }
        }

        /// <summary>
        /// In a scene the path goes to Host.Placeholder; in a prefab it is found under the root
        /// with Transform.Find, and "" is the root itself, so an empty "target=" on a GameObject
        /// member points at the prefab root.
        /// </summary>
        static GameObject At(GameObject prefab, string path)
        {
            return prefab == null ? Host.Placeholder(path) : path.Length == 0 ? prefab : prefab.transform.Find(path).gameObject;
        }

        static object Value(GameObject prefab, GameObject go, System.Type t, string v)
        {
            if (t == typeof(List<EventDelegate>))
            {
                // Climbs from the object through its parents until one has a script with an
                // instance method named v, public or not, and targets the first such script; since
                // entries run in order, that script must come from this entry's type list or an
                // earlier entry, as "feedback/advice:OnInputAdvice" precedes
                // "feedback/advice:UIInput onChange=OnInput".
                Transform tr = go.transform;
                while (tr.GetComponents<MonoBehaviour>().All(m => m.GetType().GetMethod(v, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null))
                    tr = tr.parent;
                var target = tr.GetComponents<MonoBehaviour>().First(m => m.GetType().GetMethod(v, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
                // The member gets a new one-delegate list in place of whatever it held.
                return new List<EventDelegate> { new EventDelegate(target, v) };
            }
            // A GameObject member takes the object at the value's path, e.g.
            // "u_panChat=Playing/panChat".
            if (t == typeof(GameObject)) return At(prefab, v);
            // A GameObject array takes each comma-separated path in order, so
            // "Pages=HelpController/gameRule,Adapter/u_lblAbout,feedback" gives three objects if
            // Pages has that type.
            if (t.IsArray && t.GetElementType() == typeof(GameObject)) return v.Split(',').Select(p => At(prefab, p)).ToArray();
            // A component-typed member takes that type's component from the object at the path.
            if (typeof(Component).IsAssignableFrom(t)) return At(prefab, v).GetComponent(t);
            // Enum values go by member name, case-sensitively: "mFieldType=PRIMARY" needs a member
            // spelled PRIMARY.
            if (t.IsEnum) return System.Enum.Parse(t, v);
            // Anything else is a number, flag or text converted with the invariant culture:
            // "m_faceIndex=2" becomes 2 for an int member, and "text=规则" stays text.
            return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
