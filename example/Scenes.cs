// The host's part: what each scene file would have held. "Type" puts the script on a root object named after the
// type's short name; "path:Type" puts it on the object at that path. Scripts are looked up by name in the loaded
// assemblies; a missing one is skipped.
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
            ["gaming"] = new[] { "Playing", "RewardsModule", "GlobalInit", Comm },
            ["shop"] = new[] { "UIShop", "GlobalInit", Comm },
        };

        /// <summary>What each prefab held, written as in Map ("path" is below the prefab's root); a word
        /// "field=value" after the type sets a field of that script, as the prefab file did.</summary>
        public static readonly Dictionary<string, string[]> Prefabs = new Dictionary<string, string[]>
        {
            ["Prefabs/room_list"] = new[] { "RoomList", "server_item1:ClickRoom mFieldType=PRIMARY",
                "server_item2:ClickRoom mFieldType=MIDDLE", "server_item3:ClickRoom mFieldType=SENIOR" },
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

            if (!Map.TryGetValue(scene, out string[] scripts))
            {
                Program.Note("scene " + scene + " is not in the scene map: it has only the UI root");
                return;
            }
            foreach (string entry in scripts)
                Attach("scene " + scene, null, entry);
            // Resources.Load keeps the prefab: the copies Instantiate makes of it carry these scripts
            foreach (KeyValuePair<string, string[]> prefab in Prefabs)
                foreach (string entry in prefab.Value)
                    Attach(prefab.Key, (GameObject)Resources.Load(prefab.Key), entry);
        }

        static void Attach(string owner, GameObject prefab, string entry)
        {
            string[] words = entry.Split(' ');
            int colon = words[0].LastIndexOf(':');
            string typeName = words[0].Substring(colon + 1);
            System.Type type = Host.FindType(typeName);
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                Program.Note(owner + ": script " + typeName + " not found, skipped");
                return;
            }
            string path = colon >= 0 ? words[0].Substring(0, colon) : type.Name;
            GameObject go = prefab == null ? Host.Placeholder(path) : colon >= 0 ? prefab.transform.Find(path).gameObject : prefab;
            Component c = go.GetComponents(type).Length == 0 ? go.AddComponent(type) : go.GetComponent(type);
            for (int i = 1; i < words.Length; i++)
            {
                string[] kv = words[i].Split('=');
                FieldInfo f = type.GetField(kv[0]);
                f.SetValue(c, f.FieldType.IsEnum ? System.Enum.Parse(f.FieldType, kv[1]) : System.Convert.ChangeType(kv[1], f.FieldType));
            }
        }
    }
}
