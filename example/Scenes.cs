// The host's part: what each scene file (and each prefab file) would have held. "Type" puts the script on a root object named after the
// type's short name; "path:Type" puts it on the object at that path. Scripts are looked up by name in the loaded
// assemblies; a missing one is skipped.
using System.Collections.Generic;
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
            ["RoomChoose"] = new[] { "RoomChoose", "RewardsModule", "hall_buttons:HallShopButtons", "GlobalInit", Comm },
            ["gaming"] = new[] { "Playing", "RewardsModule", "GlobalInit", Comm },
            ["shop"] = new[] { "UIShop", "UIShop/TabC/gem:UIShopGem", "UIShop/TabC/coin:UIShopCoin", "UIShop/TabC/props:UIShopProps",
                "UIShop/TabC/entity:UIShopEntity", "UIShop/TabC/vip:UIShopVip", "UIShop/TabC/vip/ItemTemplate:UIVipItemInfo",
                "UIShop/TabC/vip/ItemTemplate/DescObj/ImgList/img:WebImage", "GlobalInit", Comm },
        };

        /// <summary>What each prefab held, as Map's entries; "path>Method" is a button that sends Method to the prefab's root.</summary>
        public static readonly Dictionary<string, string[]> Prefabs = new Dictionary<string, string[]>
        {
            ["Prefabs/Mall"] = new[] { "Mall", "main/goods_panel/raw_goods/buy>buy" },
            ["Prefabs/Props"] = new[] { "PropsUI", "Top/tab/props>OnTabClick", "Top/tab/pack>OnTabClick",
                "props/props_panel/props_item/buy>buy", "pack/props_panel/props_item/use>UseButClick" },
            ["Prefabs/VipRightControl"] = new[] { "UIVipRightControl", "RightList/img:WebImage" },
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
                Put(entry, "scene " + scene, (path, type) => Host.Placeholder(path ?? type.Name));
        }

        /// <summary>Host.PrefabLoader: the scripts of the prefab at path, on its root and below it ("path:Type" under the root);
        /// "path>Method" is a button there whose UIButtonMessage sends Method to the root.</summary>
        public static void BuildPrefab(string path, GameObject root)
        {
            if (!Prefabs.TryGetValue(path, out string[] entries)) return;
            foreach (string entry in entries)
            {
                int arrow = entry.IndexOf('>');
                if (arrow < 0)
                {
                    Put(entry, "prefab " + path, (p, type) => p == null ? root : root.transform.Find(p).gameObject);
                    continue;
                }
                UIButtonMessage button = root.transform.Find(entry.Substring(0, arrow)).gameObject.AddComponent<UIButtonMessage>();
                button.target = root;
                button.functionName = entry.Substring(arrow + 1);
            }
        }

        /// <summary>Adds an entry's script to the object at its path (a scene's: the type's short name by default; a prefab's: its root).</summary>
        static void Put(string entry, string where, System.Func<string, System.Type, GameObject> at)
        {
            int colon = entry.LastIndexOf(':');
            string typeName = entry.Substring(colon + 1);
            System.Type type = Host.FindType(typeName);
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                Program.Note(where + ": script " + typeName + " not found, skipped");
                return;
            }
            GameObject go = at(colon >= 0 ? entry.Substring(0, colon) : null, type);
            if (go.GetComponents(type).Length == 0) go.AddComponent(type);
        }
    }
}
