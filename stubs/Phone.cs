// Stand-in for the phone behind AndroidJavaObject("com.unity3d.player.UnityCall") and its ad SDK (a
// device and an ad service, not rebuilt). It answers from settings that a run can change (PHONE_BRAND,
// PHONE_APPS, PHONE_AD at start, or the fields below), as UnitySendMessage does: a string to a public
// method of the object named ReceiverName, delivered on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) => Phone.Call(methodName, args);
    }

    public static class Phone
    {
        public static string ReceiverName = "receiveObj";
        public static string Brand = Environment.GetEnvironmentVariable("PHONE_BRAND") ?? "Xiaomi";
        public static List<string> InstalledApps = (Environment.GetEnvironmentVariable("PHONE_APPS") ?? "com.xiaomi.market")
            .Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
        // How the next ad ends: "complete" (watched to its end), "skip" (closed early) or "fail".
        public static string NextAd = Environment.GetEnvironmentVariable("PHONE_AD") ?? "complete";

        internal static void Call(string method, object[] args)
        {
            string arg = args.Length > 0 ? args[0] as string : null;
            switch (method)
            {
                case "GetAppList":
                    Send("UnityMethod", "brand:" + Brand + "&apps:" + string.Join(",", InstalledApps));
                    break;
                case "checkAppExistToUnityOnlyOne":
                    Send("CheckOnlyOne", InstalledApps.Contains(arg) ? "true" : "false");
                    break;
                case "checkAppExistToUnity":
                    Send("UnityMethod", InstalledApps.Contains(arg) ? "true" : "false");
                    break;
                case "DoActiveApp":
                    Debug.Log("Phone: opening " + arg);
                    break;
                case "InitWHSDK":
                    Send("WHADCallBack", "Init$LoadComplete");
                    break;
                case "showInterstitialAd":
                    ShowAd("Interstitial");
                    break;
                case "ShowRewardVideoAd":
                    ShowAd("Reward");
                    break;
            }
        }

        static void ShowAd(string type)
        {
            if (NextAd == "fail")
            {
                Send("WHADCallBack", type + "$Failed");
                return;
            }
            Send("WHADCallBack", type + "$LoadComplete");
            Send("WHADCallBack", type + "$Show");
            if (NextAd == "complete") Send("WHADCallBack", type + "$VideoComplete");
            Send("WHADCallBack", type + "$Close");
        }

        static void Send(string method, string message) =>
            Host.Post(() => GameObject.Find(ReceiverName)?.SendMessage(method, message));
    }
}
