// Stand-in for the phone's channel SDK (third-party sign-in and the platform's own screens) that the
// game's PlatformHelper calls on a phone. It answers through UnitySendMessage as the SDK does.
// Settings: ELDETO_PLATFORM names the third-party platform (none when unset); ELDETO_PLATFORM_ACCOUNT is
// the account data its sign-in answers with.
using System;
using UnityEngine;

namespace PhoneSdk
{
    public static class ChannelSdk
    {
        /// <summary>The platform's name, "" when the game runs without one.</summary>
        public static string PlatformName
        {
            get { return Environment.GetEnvironmentVariable("ELDETO_PLATFORM") ?? ""; }
        }

        /// <summary>Signs in and answers with the account the setting names ("" = the player cancelled).</summary>
        public static void Login(string gameObjectName, string method, string arg)
        {
            SendMessage(gameObjectName, method, Environment.GetEnvironmentVariable("ELDETO_PLATFORM_ACCOUNT") ?? "");
        }

        /// <summary>The platform's parameters, as JSON.</summary>
        public static string Parameters
        {
            get { return string.IsNullOrEmpty(PlatformName) ? "{}" : "{\"payCode\":\"1\"}"; }
        }

        /// <summary>The platform's quit screen: the player confirms, the SDK calls back.</summary>
        public static void Quit(string gameObjectName, string method, string arg)
        {
            SendMessage(gameObjectName, method, arg);
        }

        private static void SendMessage(string gameObjectName, string method, string data)
        {
            GameObject go = GameObject.Find(gameObjectName);
            if (go != null)
                go.SendMessage(method, data, SendMessageOptions.DontRequireReceiver);
        }
    }
}
