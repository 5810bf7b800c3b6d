// Stand-in for the Facebook SDK: init, login and feed for one local user, answered on a later frame; offline, login and feed fail.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate(FBResult result);

    public class FBResult
    {
        public string Error;
        public string Text;
        public FBResult(string text, string error) { Text = text; Error = error; }
    }

    public static class FB
    {
        public static string AppId = "";
        public static string UserId = "";
        public static bool IsLoggedIn;
        static bool initialised;

        // Shows no dialog, so onHideUnity is never called.
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            AppId = "local-app";
            Engine.Post(() => { initialised = true; onInitComplete(); });
        }

        /// <summary>
        /// This stub logs in straight away with a fixed user id and shows nothing, unlike the
        /// Facebook SDK, whose login shows a dialog to the user.
        /// </summary>
        public static void Login(string scope, FacebookDelegate callback)
        {
            Engine.Post(() =>
            {
                if (!initialised || !Engine.Online)
                {
                    callback(new FBResult("", "login failed: no network"));
                    return;
                }
                IsLoggedIn = true;
                UserId = "local-user";
                callback(new FBResult("{\"user_id\":\"" + UserId + "\",\"scope\":\"" + scope + "\"}", null));
            });
        }

        public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
            string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "",
            string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null,
            FacebookDelegate callback = null)
        {
            Engine.Post(() =>
            {
                if (!IsLoggedIn || !Engine.Online)
                {
                    callback(new FBResult("", "feed failed: not logged in or no network"));
                    return;
                }
                Debug.Log("Facebook feed post: link=" + link + " name=" + linkName + " caption=" + linkCaption + " picture=" + picture);
                callback(new FBResult("{\"to\":\"" + toId + "\"}", null));
            });
        }
    }
}

namespace Facebook.MiniJSON
{
    // The SDK's JSON helper; the game imports its namespace but calls nothing in it.
    static class Json { }
}
