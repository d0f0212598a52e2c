/*
 * Each test instance starts a fresh game server on free local ports, points the game scripts at it
 * through environment variables, gives them a private temporary preferences directory and loads
 * the "Start" scene in the engine host; Dispose undoes all of it. The static helpers advance the
 * host by fixed frames or until a condition holds, find objects by path and perform the login most
 * tests begin with.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Eldeto.Tests
{
    /// <summary>
    /// 场景的脚本在引擎替身里对着替身服务器 (一个空闲的本机端口) 运行, 场景的脚本同 example; 从 "Start" 开始
    /// </summary>
    public abstract class SceneTests : IDisposable
    {
        protected readonly GameServer.Server server = new GameServer.Server();
        /// <summary>
        /// A new GUID per instance keeps preference files from being shared between tests.
        /// </summary>
        private readonly string prefsDir = Path.Combine(Path.GetTempPath(), "eldeto-prefs-" + Guid.NewGuid());

        protected SceneTests()
        {
            // Port 0 lets Start pick a free port; the port it returns goes into the address.
            Environment.SetEnvironmentVariable("ELDETO_SERVER", "127.0.0.1:" + server.Start(0));
            Environment.SetEnvironmentVariable("ELDETO_HTTP_PORT", server.StartHttp(0).ToString());
            Environment.SetEnvironmentVariable("ELDETO_PREFS_DIR", prefsDir);
            // Reset clears state left by a previous test, and the loaders must be set before the
            // first LoadLevelNow.
            Host.Reset();
            Host.SceneLoader = Example.Scenes.Build;
            Host.PrefabLoader = Example.Scenes.BuildPrefab;
            Host.IsPrefabOnly = Example.Scenes.IsPrefabOnly;
            Host.LoadLevelNow("Start");
            // Two frames let the start scene run its startup before a test begins.
            frames(2);
        }

        public void Dispose()
        {
            Host.Shutdown();
            Host.Reset();
            server.Stop();
            // The directory is deleted only if the game created it.
            if (Directory.Exists(prefsDir))
                Directory.Delete(prefsDir, true);
        }

        /// <summary>
        /// Each frame advances game time by 0.05 seconds, so 20 frames are one game second however
        /// long they take in real time.
        /// </summary>
        protected static void frames(int n)
        {
            for (int i = 0; i < n; i++)
                Host.Frame(0.05f);
        }

        /// <summary>
        /// Bounded by real wall-clock seconds, not game time: each loop steps one frame of the
        /// given length and sleeps 5 ms so the server threads can answer. The final done() call
        /// lets a condition met at the deadline still count.
        /// </summary>
        protected static bool runUntil(Func<bool> done, double seconds = 20, float frame = 0.05f)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Host.Frame(frame);
                Thread.Sleep(5);
            }
            return done();
        }

        protected static GameObject find(string path)
        {
            return Host.Find(path);
        }

        protected static void typeLogin(string name, string password)
        {
            // The values are set directly; one frame lets the input components take them.
            find("JavLogo/mUsernameInput").GetComponent<UIInput>().value = name;
            find("JavLogo/mPasswordInput").GetComponent<UIInput>().value = password;
            frames(1);
        }

        /// <summary>登录界面上的登录, 直到 "RoomChoose"</summary>
        protected static void loginToHall(string name = "test", string password = "123456")
        {
            typeLogin(name, password);
            find("JavLogo").SendMessage("ClickLogin", find("JavLogo"));
            // Throws with the current scene name so a failed login shows where it stopped.
            if (!runUntil(() => Application.loadedLevelName == "RoomChoose"))
                throw new Exception("no hall after the login: scene " + Application.loadedLevelName);
        }

        protected static bool hasDialog(string text)
        {
            // Matches any object named Label_message, not only the one under Dialog that
            // dialogText reads.
            return Host.AllObjects(false).Exists(go => go.name == "Label_message" && go.GetComponent<UILabel>().text == text);
        }

        protected static string dialogText()
        {
            GameObject label = find("Dialog/Label_message");
            // Null while no dialog is shown, so polls can compare the result safely.
            return label == null ? null : label.GetComponent<UILabel>().text;
        }
    }
}
