// Stand-in for the ShareSDK sharing service, which can't be had here: it keeps the platforms that are
// set up, prints the share menu, posts the content to the first platform offered (standing in for the
// user's pick) and calls the result handler back with what it posted. MiniJSON hands on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { SinaWeibo, WeChat, WeChatMoments, WeChatFavorite }

    public enum ShareType { NewsUrl }

    public enum MenuArrowDirection { Up }

    public enum ResponseState { Success, Fail }

    public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

    public class ShareSDK
    {
        static bool opened;
        static readonly List<PlatformType> configured = new List<PlatformType>();

        /// <summary>Results go straight to the handler given to showShareMenu, so the name is not needed.</summary>
        public static void setCallbackObjectName(string name)
        {
        }

        /// <summary>Starts the SDK afresh: no platform is set up until setPlatformConfig.</summary>
        public static void open(string appKey)
        {
            opened = true;
            configured.Clear();
        }

        public static void setPlatformConfig(PlatformType type, Hashtable configInfo)
        {
            if (!configured.Contains(type)) configured.Add(type);
        }

        /// <summary>Offers the platforms given, or every one set up when given null.</summary>
        public static void showShareMenu(PlatformType[] types, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler)
        {
            PlatformType[] offered = types ?? configured.ToArray();
            if (!opened || offered.Length == 0)
            {
                Hashtable error = new Hashtable();
                error["error_code"] = opened ? 2 : 1;
                error["error_msg"] = opened ? "no platform is set up" : "ShareSDK.open was not called";
                resultHandler(ResponseState.Fail, default(PlatformType), null, error, true);
                return;
            }
            UnityEngine.Debug.Log("share menu: " + string.Join(", ", offered.Select(t => t.ToString())));
            Hashtable shareInfo = new Hashtable();
            shareInfo["platform"] = offered[0].ToString();
            shareInfo["title"] = content["title"];
            shareInfo["text"] = content["content"];
            shareInfo["url"] = content["url"];
            resultHandler(ResponseState.Success, offered[0], shareInfo, null, true);
        }
    }

    public class MiniJSON
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string jsonEncode(object json)
        {
            return JsonSerializer.Serialize(json, options);
        }
    }
}
