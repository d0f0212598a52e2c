// The host's part: what each scene file would have held. "Type" puts the script on a root object named after the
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
            ["RoomChoose"] = new[] { "RoomChoose", "RewardsModule", "GlobalInit", Comm },
            ["gaming"] = new[] { "Playing", "RewardsModule", "GlobalInit", Comm },
            ["shop"] = new[] { "UIShop", "GlobalInit", Comm },
        };

        /// <summary>The scenes that hold other scripts when the game loads them with SceneManager.LoadScenes.</summary>
        public static readonly Dictionary<string, string[]> ByLoadScenes = new Dictionary<string, string[]>
        {
            ["Connecting"] = new[] { "ClickOtherLoginBtn", "GlobalInit", Comm },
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
            {
                int colon = entry.LastIndexOf(':');
                string typeName = entry.Substring(colon + 1);
                System.Type type = Host.FindType(typeName);
                if (type == null || !typeof(Component).IsAssignableFrom(type))
                {
                    Program.Note("scene " + scene + ": script " + typeName + " not found, skipped");
                    continue;
                }
                GameObject go = Host.Placeholder(colon >= 0 ? entry.Substring(0, colon) : type.Name);
                if (go.GetComponents(type).Length == 0) go.AddComponent(type);
            }
        }
    }
}
