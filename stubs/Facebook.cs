// Stand-in for the Facebook SDK for Unity (Facebook.Unity, and the SDK example base class
// Facebook.Unity.Example.MenuBase): no network. Login signs in the user described by the file
// FB.UserFile ({"me": <Graph "/me" answer>, "friends": <Graph "/me/friends" answer>}), FB.API answers
// from that file, ShareLink answers posted, Canvas.Pay answers unpaid. Callbacks come on the player
// loop (Host.Post); Host.Resetting signs out and forgets Init.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { }
    public interface IShareResult : IResult { string PostId { get; } }
    public interface IPayResult : IResult { }

    internal class Result : ILoginResult, IGraphResult, IShareResult, IPayResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }
        public string PostId { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
    }

    public static class FB
    {
        /// <summary>The JSON file describing the user who signs in.</summary>
        public static string UserFile = AppContext.BaseDirectory + "/data/facebook.json";

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        static FB()
        {
            Host.Resetting += () => { IsInitialized = false; AccessToken.CurrentAccessToken = null; };
        }

        /// <summary>The raw JSON of the file's part of that name, or null.</summary>
        static string Part(string name)
        {
            if (!File.Exists(UserFile)) return null;
            var file = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(UserFile));
            return file[name]?.ToString(Newtonsoft.Json.Formatting.None);
        }

        static void Answer<T>(FacebookDelegate<T> callback, Result result) where T : IResult
        {
            Host.Post(() => callback?.Invoke((T)(IResult)result));
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            Host.Post(() =>
            {
                IsInitialized = true;
                onInitComplete?.Invoke();
            });
        }

        public static void ActivateApp() { }

        /// <summary>Signs in the file's "me" user; with no file the login is cancelled.</summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            var me = Part("me");
            if (me != null)
                AccessToken.CurrentAccessToken = new AccessToken
                {
                    UserId = ((Dictionary<string, object>)Firebase.Json.Parse(me))["id"].ToString(),
                    Permissions = new List<string>(permissions ?? new string[0])
                };
            Answer(callback, new Result { Cancelled = me == null, AccessToken = AccessToken.CurrentAccessToken, RawResult = me });
        }

        /// <summary>Answers "/me..." and "/me/friends..." from the file; other queries answer an error.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            var path = query.Trim('/');
            var raw = path.StartsWith("me/friends") ? Part("friends") : path.StartsWith("me") ? Part("me") : null;
            Answer(callback, raw == null
                ? new Result { Error = "Unknown query " + query, RawResult = "" }
                : new Result { RawResult = raw, ResultDictionary = (Dictionary<string, object>)Firebase.Json.Parse(raw) });
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Answer(callback, new Result { PostId = "post_" + DateTime.UtcNow.Ticks, RawResult = "{}", ResultDictionary = new Dictionary<string, object>() });
        }

        public static class Canvas
        {
            /// <summary>Payments are not available here: answers with an error.</summary>
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null,
                string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null)
            {
                Answer(callback, new Result { Error = "Payments are not available", RawResult = "" });
            }
        }
    }
}

namespace Facebook.Unity.Example
{
    /// <summary>
    /// The SDK examples' menu base. There is no GUI: each frame GetGui runs once, and Button(label)
    /// is true when the host called Press(label) since the previous frame.
    /// </summary>
    public abstract class MenuBase : MonoBehaviour
    {
        static readonly HashSet<string> pressed = new HashSet<string>();

        public string Status { get; private set; }
        public string LastResponse { get; private set; }

        /// <summary>Host side: taps the button of that label on the next frame.</summary>
        public static void Press(string label) => pressed.Add(label);

        protected abstract void GetGui();

        protected void Update()
        {
            GetGui();
            pressed.Clear();
        }

        protected bool Button(string label) => pressed.Remove(label);

        protected void LabelAndTextField(string label, ref string text) { }

        protected void HandleResult(IResult result)
        {
            if (result == null) { Status = "Null Response"; LastResponse = ""; }
            else if (!string.IsNullOrEmpty(result.Error)) { Status = "Error - Check log for details"; LastResponse = "Error Response:\n" + result.Error; }
            else if (result.Cancelled) { Status = "Cancelled - Check log for details"; LastResponse = "Cancelled Response:\n" + result.RawResult; }
            else { Status = "Success - Check log for details"; LastResponse = "Success Response:\n" + result.RawResult; }
            Debug.Log(LastResponse);
        }
    }
}
