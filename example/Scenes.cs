// The host's part: what each scene file would have held. "Type" puts the script on a root object named after the
// type's short name; "path:Type" puts it on the object at that path ("path:A,B" puts several); words after it set
// "tag=x" and "pos=x,y" (its local position) on the object and "member=value" on the (last) script: a GameObject or
// component member gets the object at that path, a string or enum the value. Scripts are looked up by name in the
// loaded assemblies; a missing one is skipped. Prefabs (what Resources.Load gives) get what their asset would have
// held the same way, by the start of their path ("child:Type" puts the script on a child of the prefab).
using System.Collections.Generic;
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
            ["Connecting"] = new[] { "ClickLoginBtn", "GlobalInit", Comm },
            ["Register"] = new[] { "FastRegister", "GlobalInit", Comm },
            ["UserCenter"] = new[] { "Register", "RegisterBack", "GlobalInit", Comm },
            ["ModifyPwd"] = new[] { "ModifyPW", "GlobalInit", Comm },
            ["BindPhone"] = new[] { "BindPhone", "GlobalInit", Comm },
            ["ModifyHead"] = new[] { "ChangeHead", "GlobalInit", Comm },
            ["Help"] = new[] { "HelpController", "Adapter", "GlobalInit", Comm },
            ["RoomChoose"] = new[] { "RoomChoose", "userInfo:ModifyInfo", "RewardsModule", "GlobalInit", Comm },
            ["gaming"] = new[]
            {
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
                "Playing", "RewardsModule", "GlobalInit", Comm,
            },
            ["shop"] = new[] { "UIShop", "GlobalInit", Comm },
        };

        /// <summary>What each prefab held, by the start of its Resources path, written as in Map ("path" is below the
        /// prefab's root).</summary>
        public static readonly Dictionary<string, string[]> Prefabs = new Dictionary<string, string[]>
        {
            ["Prefabs/room_list"] = new[] { "RoomList", "server_item1:ClickRoom mFieldType=PRIMARY",
                "server_item2:ClickRoom mFieldType=MIDDLE", "server_item3:ClickRoom mFieldType=SENIOR" },
            ["Prefabs/poker/"] = new[] { "CardObject tag=poker" },
            ["Prefabs/hint/hint_box"] = new[] { "Label:HintBox" },
            ["Prefabs/playing/trust_robot"] = new[] { "CancelTrust tag=trust_robot" },
            ["Prefabs/playing/ok"] = new[] { "tag=ok" },
            ["Prefabs/playing/notice_bury"] = new[] { "tag=notice_bury" },
            ["Prefabs/playing/notice_unRuled"] = new[] { "tag=notice_unRuled" },
            ["Prefabs/playing/notice_makers_win"] = new[] { "tag=maker_win" },
            ["Prefabs/playing/notice_makers_lost"] = new[] { "tag=maker_lost" },
        };

        /// <summary>Host.PrefabLoader: what the prefab's asset would have held.</summary>
        public static void BuildPrefab(string path, GameObject prefab)
        {
            foreach (var prefabEntries in Prefabs)
                if (path.StartsWith(prefabEntries.Key))
                    foreach (string entry in prefabEntries.Value)
                    {
                        int colon = entry.Split(' ')[0].IndexOf(':');
                        Add(colon < 0 ? prefab : prefab.transform.Find(entry.Substring(0, colon)).gameObject, entry.Substring(colon + 1), "prefab " + path);
                    }
        }

        /// <summary>Host.SceneLoader: the NGUI root and camera every scene has, then the scene's scripts.</summary>
        public static void Build(string scene)
        {
            Host.PrefabLoader = BuildPrefab;
            GameObject root = Host.Placeholder("UI Root");
            if (root.GetComponents<UIRoot>().Length == 0) root.AddComponent<UIRoot>();
            GameObject cam = Host.Placeholder("UI Root/Camera");
            cam.tag = "MainCamera";
            if (cam.GetComponents<Camera>().Length == 0) cam.AddComponent<Camera>();
            if (cam.GetComponents<UICamera>().Length == 0) cam.AddComponent<UICamera>();

            if (!Map.TryGetValue(scene, out string[] scripts))
            {
                Program.Note("scene " + scene + " is not in the scene map: it has only the UI root");
                return;
            }
            foreach (string entry in scripts)
            {
                string head = entry.Split(' ')[0];
                int colon = head.LastIndexOf(':');
                System.Type type = colon < 0 ? Host.FindType(head) : null;
                if (colon < 0 && type == null)
                {
                    Program.Note("scene " + scene + ": script " + head + " not found, skipped");
                    continue;
                }
                Add(Host.Placeholder(colon >= 0 ? head.Substring(0, colon) : type.Name), entry.Substring(colon + 1), "scene " + scene);
            }
        }

        /// <summary>Adds "Type[,Type] [tag=x] [member=value]" to the object.</summary>
        static void Add(GameObject go, string words, string where)
        {
            string[] parts = words.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            Component last = null;
            foreach (string typeName in parts.Length > 0 && !parts[0].Contains('=') ? parts[0].Split(',') : new string[0])
            {
                System.Type type = Host.FindType(typeName);
                if (type == null || !typeof(Component).IsAssignableFrom(type))
                {
                    Program.Note(where + ": script " + typeName + " not found, skipped");
                    continue;
                }
                last = go.GetComponents(type).Length == 0 ? go.AddComponent(type) : go.GetComponents(type)[0];
            }
            foreach (string word in parts)
            {
                int eq = word.IndexOf('=');
                if (eq < 0) continue;
                string name = word.Substring(0, eq), value = word.Substring(eq + 1);
                if (name == "tag") { go.tag = value; continue; }
                if (name == "pos")
                {
                    float[] xy = System.Array.ConvertAll(value.Split(','), v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
                    go.transform.localPosition = new Vector3(xy[0], xy[1], 0);
                    continue;
                }
                const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                FieldInfo f = last?.GetType().GetField(name, any);
                PropertyInfo p = f == null ? last?.GetType().GetProperty(name, any) : null;
                System.Type t = f?.FieldType ?? p?.PropertyType;
                if (t == null) { Program.Note(where + ": no member " + name + " on " + words); continue; }
                object v = t.IsEnum ? System.Enum.Parse(t, value) : t == typeof(string) ? value : t == typeof(GameObject) ? Host.Placeholder(value) : (object)Host.Placeholder(value).GetComponent(t);
                if (f != null) f.SetValue(last, v); else p.SetValue(last, v);
            }
        }
    }
}
