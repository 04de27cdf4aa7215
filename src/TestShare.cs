/*
 * Sets up ShareSDK for WeChat and Sina Weibo in Start. When ShareTest is called, it opens the
 * SDK's share menu with a news-style message that quotes the Player's money. Share results come
 * back through ShareResultHandler, which only prints them; the auth and user-info handlers print
 * in the same way.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;
using System;

 
public class TestShare : MonoBehaviour {

    public Player p;

    /// <summary>
    /// Filled by ShareTest on each call, so any inspector value is overwritten.
    /// </summary>
    public string title = "";
    public string contents = "";

	// Use this for initialization
    void Start()
    {

        // 设置回调游戏物体名
        ShareSDK.setCallbackObjectName("share");
        // ShareSDK根据分享平台不同提供了3.0接口和2。0接口，采用默认初始化的话将添加所有平台的配置，如果只需添加某一个平台（例如api20），可以如下调用
        ShareSDK.open("api20");

        // The three WeChat targets share one settings table.
        Hashtable wechatDict = new Hashtable();
        wechatDict.Add("app_id", "YOUR_WECHAT_APP_ID");
        ShareSDK.setPlatformConfig(PlatformType.WeChat, wechatDict);
        ShareSDK.setPlatformConfig(PlatformType.WeChatMoments, wechatDict);
        ShareSDK.setPlatformConfig(PlatformType.WeChatFavorite, wechatDict);

        Hashtable sinaDict = new Hashtable();
        sinaDict.Add("app_key", "YOUR_WEIBO_APP_KEY");
        sinaDict.Add("app_secret", "YOUR_WEIBO_APP_SECRET");
        sinaDict.Add("redirect_uri", "http://game.example/callback");
        ShareSDK.setPlatformConfig(PlatformType.SinaWeibo, sinaDict);
    }

    public void ShareTest()
    {
        title = "还在抢隔壁老马小马的红包吗？你OUT了！快来打老公比红包吧！";
        // p must be set, since the share text reads its money at call time.
        contents = "我<<在全民打老公>>中抢到了" + p.money + "个红包！过来比比看！还在抢隔壁老马小马的红包吗？你OUT了！快来打老公比红包吧！下载地址：http://zhushou.360.cn/detail/index/soft_id/2656519 官方微博：http://social.example/u/1000000";

        Hashtable content = new Hashtable();
        content["content"] = contents;
        content["image"] = "http://media.example/game/cover.jpg";
        content["title"] = title;
        content["description"] = "";
        content["url"] = "http://social.example/u/1000000";
        // The share type goes in as the enum's integer value, written as a string.
        content["type"] = System.Convert.ToString((int)ShareType.NewsUrl);
        content["siteUrl"] = "http://social.example/u/1000000";
        content["site"] = "全民打老公";


        // Wraps ShareResultHandler as the result callback for this menu.
        ShareResultEvent shareResult = new ShareResultEvent(ShareResultHandler);

        Debug.Log("a");

        ShareSDK.showShareMenu(null, content, 100, 100, MenuArrowDirection.Up, shareResult);
    }

    void AuthResultHandler(ResponseState state, PlatformType type, Hashtable error)
    {
        // Success and Fail print; any other state is ignored. On Fail, a key missing from the
        // error table prints as empty text.
        if (state == ResponseState.Success)
        {
            print("success !");
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] +
                "; error msg = " + error["error_msg"]);
        }
    }

    void GetUserInfoResultHandler(ResponseState state, PlatformType type,
               Hashtable user, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            print("get user result :");
            print(MiniJSON.jsonEncode(user));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] +
                "; error msg = " + error["error_msg"]);
        }
    }

    void ShareResultHandler(ResponseState state, PlatformType type,
               Hashtable shareInfo, Hashtable error, bool end)
    {
        // The end flag is not read; each callback is handled by its state alone.
        if (state == ResponseState.Success)
        {
            print("share result :");
            print(MiniJSON.jsonEncode(shareInfo));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! error code = " + error["error_code"] +
                "; error msg = " + error["error_msg"]);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
