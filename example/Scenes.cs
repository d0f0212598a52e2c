// The host's part: what each scene file would have held. "Type" puts the script on a root object named after the
// type's short name; "path:Type" puts it on the object at that path; "field=value" words after it set the script's
// fields as the scene's inspector did ("inactive" leaves the object inactive). Scripts are looked up by name in the loaded assemblies; a missing one is skipped.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    public static class Scenes
    {
        const string Comm = "Eldeto.Common.CommModule";

        public static readonly Dictionary<string, string[]> Map = new Dictionary<string, string[]>
        {
            ["Start"] = new[] { "JavLogo", "GlobalInit", Comm },
            ["Connecting"] = new[] { "ClickLoginBtn", "RewardsModule", "GlobalInit", Comm },
            ["Register"] = new[] { "FastRegister", "GlobalInit", Comm },
            ["UserCenter"] = new[] { "Register", "Register/gameInfoPrefab:RegisterGameInfo", "RegisterBack", "GlobalInit", Comm },
            ["ModifyPwd"] = new[] { "ModifyPW", "GlobalInit", Comm },
            ["BindPhone"] = new[] { "BindPhone", "GlobalInit", Comm },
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
                "RoomChoose/m_guideUser:GuideUser", "RoomChoose/m_guideUser/Label:UILabel text=点击头像完善资料，可以领取奖励", "RoomChoose/ChangeUID:ChangeUID",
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
                "Playing buryButton=Playing/bury/buryButton", "RewardsModule", "GlobalInit", Comm },
            ["shop"] = new[] { "UIShop", "UIShop/TabC/gem:UIShopGem", "UIShop/TabC/coin:UIShopCoin", "UIShop/TabC/props:UIShopProps",
                "UIShop/TabC/entity:UIShopEntity", "UIShop/TabC/vip:UIShopVip", "UIShop/TabC/vip/ItemTemplate:UIVipItemInfo",
                "UIShop/TabC/vip/ItemTemplate/DescObj/ImgList/img:WebImage", "GlobalInit", Comm },
        };

        /// <summary>The scenes that hold other scripts when the game loads them with SceneManager.LoadScenes.</summary>
        public static readonly Dictionary<string, string[]> ByLoadScenes = new Dictionary<string, string[]>
        {
            ["Connecting"] = new[] { "ClickOtherLoginBtn", "RewardsModule", "GlobalInit", Comm },
        };

        /// <summary>What each prefab file held (Resources.Load gives a blank object): entries as in Map, under the prefab.</summary>
        public static readonly Dictionary<string, string[]> Prefabs = new Dictionary<string, string[]>
        {
            ["Prefabs/playing/settingBox"] = new[] { ":Settings", "mSoundUICheckbox:UIToggle onChange=SoundStateChange",
                "mMusicUICheckbox:UIToggle onChange=MusicStateChange", "mAnimUICheckbox:UIToggle onChange=AnimStateChange" },
            ["Prefabs/room_list"] = new[] { ":RoomList", "server_item1:ClickRoom mFieldType=PRIMARY",
                "server_item2:ClickRoom mFieldType=MIDDLE", "server_item3:ClickRoom mFieldType=SENIOR" },
            ["Prefabs/Mall"] = new[] { ":Mall", "main/goods_panel/raw_goods/buy:UIButtonMessage target= functionName=buy" },
            ["Prefabs/Props"] = new[] { ":PropsUI", "Top/tab/props:UIButtonMessage target= functionName=OnTabClick",
                "Top/tab/pack:UIButtonMessage target= functionName=OnTabClick",
                "props/props_panel/props_item/buy:UIButtonMessage target= functionName=buy",
                "pack/props_panel/props_item/use:UIButtonMessage target= functionName=UseButClick" },
            ["Prefabs/VipRightControl"] = new[] { ":UIVipRightControl", "RightList/img:WebImage" },
            ["Prefabs/hint/hint_box"] = new[] { "Label:HintBox" },
            ["Prefabs/face/face_0"] = new[] { ":UISprite spriteName=face_0" },
            ["Prefabs/face/face_1"] = new[] { ":UISprite spriteName=face_1" },
            ["Prefabs/face/face_2"] = new[] { ":UISprite spriteName=face_2" },
            ["Prefabs/RewardsSpecialTimePanel"] = new[] { ":RewardsSpecialTimePanel", "PrizeTypeLabel:UILabel text=限时奖励：积分",
                "PrizeNumLabel:UILabel text=x1000", "DrawBtn:UIImageButton pressedSprite=btn_draw_pressed" },
        };

        /// <summary>Host.SceneLoader: the NGUI root and camera every scene has, then the scene's scripts.</summary>
        public static void Build(string scene)
        {
            GameObject root = Host.Placeholder("UI Root");
            if (root.GetComponents<UIRoot>().Length == 0) root.AddComponent<UIRoot>();
            GameObject cam = Host.Placeholder("UI Root/Camera");
            cam.tag = "MainCamera";
            if (cam.GetComponents<Camera>().Length == 0) cam.AddComponent<Camera>();
            if (cam.GetComponents<UICamera>().Length == 0) cam.AddComponent<UICamera>();

            if (!(SceneManager.ByLoadScenes && ByLoadScenes.TryGetValue(scene, out string[] scripts)) && !Map.TryGetValue(scene, out scripts))
            {
                Program.Note("scene " + scene + " is not in the scene map: it has only the UI root");
                return;
            }
            foreach (string entry in scripts)
                Add(null, entry, "scene " + scene);
        }

        /// <summary>Host.PrefabLoader: what the prefab file held, from Prefabs.</summary>
        public static void BuildPrefab(string path, GameObject prefab)
        {
            if (Prefabs.TryGetValue(path, out string[] entries))
                foreach (string entry in entries)
                    Add(prefab, entry, "prefab " + path);
        }

        // "[path:]Type [field=value ...]" under the prefab (or the scene when prefab is null). A value is a method name for
        // an EventDelegate list (the method of the object's or a parent's script), a path (comma-separated for an array)
        // for an object field, else a number, flag, name or text.
        static void Add(GameObject prefab, string entry, string where)
        {
            int eq = entry.IndexOf('=');
            int colon = entry.LastIndexOf(':', eq < 0 ? entry.Length - 1 : eq);    // a path may hold blanks: "Sprite (nv1)"
            string[] words = entry.Substring(colon + 1).Split(' ');
            string typeName = words[0];
            System.Type type = Host.FindType(typeName);
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                Program.Note(where + ": script " + typeName + " not found, skipped");
                return;
            }
            string path = colon >= 0 ? entry.Substring(0, colon) : type.Name;
            GameObject go = At(prefab, path);
            Component c = go.GetComponents(type).Length == 0 ? go.AddComponent(type) : go.GetComponent(type);
            for (int i = 1; i < words.Length; i++)
            {
                string[] kv = words[i].Split(new[] { '=' }, 2);
                if (kv[0] == "inactive") { go.SetActive(false); continue; }
                FieldInfo f = type.GetField(kv[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) f.SetValue(c, Value(prefab, go, f.FieldType, kv[1]));
                else { PropertyInfo p = type.GetProperty(kv[0]); p.SetValue(c, Value(prefab, go, p.PropertyType, kv[1])); }
            }
        }

        static GameObject At(GameObject prefab, string path)
        {
            return prefab == null ? Host.Placeholder(path) : path.Length == 0 ? prefab : prefab.transform.Find(path).gameObject;
        }

        static object Value(GameObject prefab, GameObject go, System.Type t, string v)
        {
            if (t == typeof(List<EventDelegate>))
            {
                Transform tr = go.transform;
                while (tr.GetComponents<MonoBehaviour>().All(m => m.GetType().GetMethod(v, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null))
                    tr = tr.parent;
                var target = tr.GetComponents<MonoBehaviour>().First(m => m.GetType().GetMethod(v, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
                return new List<EventDelegate> { new EventDelegate(target, v) };
            }
            if (t == typeof(GameObject)) return At(prefab, v);
            if (t.IsArray && t.GetElementType() == typeof(GameObject)) return v.Split(',').Select(p => At(prefab, p)).ToArray();
            if (typeof(Component).IsAssignableFrom(t)) return At(prefab, v).GetComponent(t);
            if (t.IsEnum) return System.Enum.Parse(t, v);
            return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
