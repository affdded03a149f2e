/*
 * Runs app startup and network plumbing from one scene object: Awake sets up events, player data,
 * the Android plugin, screen fitting and sharing, and Start checks the server version over HTTP
 * before logging in with a stored token or showing server choice. Outgoing messages go through
 * SendWebSocket, which opens the socket on demand and holds the first message until OnOpen;
 * OnMessage routes each reply by its top-level key to a Logic-channel event. SendWebSocket and the
 * version request raise a wait counter that later callbacks end, and Update shows the
 * UI_ConnectWaiting overlay while it is above zero. Clipboard, APK download and sharing calls
 * branch per platform.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine;
using G_Engine;
using LitJson;
using cn.sharesdk.unity3d;
using WebSocketSharp;//WebSocket使用

/// <summary>
/// 游戏总管理器 挂载到主场景 场景加载完成后就运行
/// </summary>
public class MSMgr : G_MonoSingleton<MSMgr>
{
    /// <summary>
    /// Selects how StartShareSDK hands imageUrl to the share content; Count stays last so its
    /// value, 2, equals the number of real share types.
    /// </summary>
    public enum ShareType
    {
        [Tooltip("旅行相册分享")]
        TravelAlbum,
        [Tooltip("图片URL分享")]
        ImageUrl,
        [Tooltip("虚拟值,最多有多少种分享类型")]
        Count,
    }

    //游戏中所有需要包名的地方都要注意换成该变量 除了游戏中可见的
    public static string appdomain = "com.dorvelia.feedpet";

    /// <summary>
    /// UIRoot on this same GameObject; Awake reads it and sets its fit flags per platform.
    /// </summary>
    private UIRoot m_uRoot;

    /// <summary>
    /// 游戏玩家数据
    /// </summary>
    public static F_PlayerData m_PlayerData = new F_PlayerData();
    /// <summary>
    /// 游戏全局事件管理器
    /// </summary>
    private EventManager m_EventManager = new EventManager();

    /// <summary>
    /// Null until SendWebSocket creates it, and set back to null by Disconnect and by OnClose, so
    /// the next send builds a fresh socket.
    /// </summary>
    private WebSocket webSocket;            //socket连接对象

    /// <summary>
    /// Only the message waiting for OnOpen; a second send before the socket opens replaces the
    /// first.
    /// </summary>
    private JsonData m_sSendData;//发送socket数据暂存

    /// <summary>
    /// Set in OnOpen; OnClose reads it to tell a dropped connection (true) from one that never
    /// opened (false).
    /// </summary>
    private bool m_bWebSocketOpened;//已经成功连接socket

    /// <summary>
    /// Set by Disconnect so OnClose returns before raising any server event; cleared whenever
    /// SendWebSocket finds no open socket.
    /// </summary>
    public bool m_bWebSocketClosed;

    /// <summary>
    /// 新版本的版本
    /// </summary>
    protected string m_sAndroidVersion;

    /// <summary>
    /// 新版本的下载地址
    /// </summary>
    protected string m_sAndroidDownloadUrl;

    /// <summary>
    /// 新版本的版本
    /// </summary>
    protected string m_sIOSVersion;

    /// <summary>
    /// 新版本的下载地址
    /// </summary>
    protected string m_sIOSDownloadUrl;

    /// <summary>
    /// Set in Start to ClickForcedUpdate and handed to the update panel as its confirm action.
    /// </summary>
    private Action<string> m_aYesAction;

    /// <summary>
    /// Android调用原声插件的类 这里被放到占用空间小的MSMgr 而不放到占用空间大的UIMgr 避免每次启动时创建的时候耗时长
    /// </summary>
    public static AndroidJavaClass s_oJavaClassAndroidPlugin = null;

    /// <summary>
    /// realtimeSinceStartup of the last counter stamp; it stays 0 until the first one, which keeps
    /// the 5 s timeout in ConnectWaitingUpdate off.
    /// </summary>
    float m_fLastConnectWaitingTime = 0f;

    /// <summary>
    /// Number of waits in progress as ConnectWaitingUpdate sees it; the overlay is shown while it
    /// is above 0.
    /// </summary>
    int m_iConnectWaitingCnt = 0;

    /// <summary>
    /// Starts whose increment has not been made yet.
    /// </summary>
    int m_iConnectWaitingPending = 0;

    /// <summary>
    /// 仅仅用于网络之外的费线程调用的
    /// </summary>
    private bool StartConnectWaitingEnd = false;

    /// <summary>
    /// 获取socket 外面借此发送
    /// </summary>
    /// <returns></returns>
    public WebSocket GetWebSocket() { return this.webSocket; }

    #region ******************此处是分享******************

    /// <summary>
    /// ShareSDK component fetched from this GameObject in InitShareSDK.
    /// </summary>
    private ShareSDK ssdk;

    /// <summary>
    /// True from StartShareSDK until OnShareResultHandler runs.
    /// </summary>
    private bool m_StartShareSDK;

    /// <summary>
    /// Needs a ShareSDK component on the same GameObject; it runs last in Awake, so StartShareSDK
    /// works only after Awake.
    /// </summary>
    private void InitShareSDK()
    {
        this.ssdk = this.gameObject.GetComponent<ShareSDK>();
        this.ssdk.shareHandler = OnShareResultHandler;
    }

    /// <summary>
    /// Clears the share flag and shows the thank-you tip for every result, whatever state and
    /// platform come back.
    /// </summary>
    void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        m_StartShareSDK = false;
        F_Tips.CreateTextTips("感谢您的分享:)");
    }

    /// <summary>
    /// 开始分享到微信: TravelAlbum shares the image file at imageUrl (the captured album), ImageUrl
    /// shares the image at that address. The answer comes back through OnShareResultHandler.
    /// </summary>
    public void StartShareSDK(ShareType shareType, string imageUrl)
    {
        m_StartShareSDK = true;
        ShareContent content = new ShareContent();
        if (shareType == ShareType.TravelAlbum)
        {
            content.SetImagePath(imageUrl);
        }
        else
        {
            content.SetImageUrl(imageUrl);
        }
        content.SetShareType(ContentType.Image);
        this.ssdk.ShareContent(PlatformType.WeChat, content);
    }

    #endregion ******************此处是分享******************

    /// <summary>
    /// 粘贴板接口 可能该接口并没有在SDK中找到
    /// </summary>
    /// <param name="text"></param>
    public void CopyToClipBoard(string text)
    {
        // Editor and desktop players copy through a TextEditor holding the text; Android goes to
        // the Java plugin; iPhone does nothing.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            TextEditor te = new TextEditor();
            te.content = new GUIContent(text);
            // OnFocus selects the content so that Copy places all of it on the system clipboard.
            te.OnFocus();
            te.Copy();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (MSMgr.s_oJavaClassAndroidPlugin == null)
            {
                Debug.LogError("^^^^^^s_oJavaClassAndroidPlugin == null");
            }
            MSMgr.s_oJavaClassAndroidPlugin.CallStatic("CopyTextToClipboard", text);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    /// <summary>
    /// 安卓下载更新包接口
    /// </summary>
    /// <param name="url"></param>
    public void DownloadAPK(string url)
    {
        // Desktop and editor open the URL with the system handler, as iPhone does below, while
        // Android downloads through the plugin.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(url);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (MSMgr.s_oJavaClassAndroidPlugin == null)
            {
                Debug.LogError("^^^^^^s_oJavaClassAndroidPlugin == null");
            }
            MSMgr.s_oJavaClassAndroidPlugin.CallStatic("DownloadAPK", url);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(url); //直接浏览器下载即可 这是官方说的
        }
    }

    /// <summary>
    /// 安卓获取下载APK的百分比
    /// </summary>
    public int GetDownloadAPKProgress()
    {
        // Only Android asks the plugin for a percentage; every other platform reports 0.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return 0;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (MSMgr.s_oJavaClassAndroidPlugin == null)
            {
                Debug.LogError("^^^^^^s_oJavaClassAndroidPlugin == null");
            }
            return MSMgr.s_oJavaClassAndroidPlugin.CallStatic<int>("GetDownloadAPKProgress");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// 粘贴板读取
    /// </summary>
    /// <returns></returns>
    public string ReadFromClipBoard()
    {
        // Starts empty, so iPhone, which has no branch, returns an empty string.
        string copyContent = string.Empty;
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            // Desktop and editor read Unity's systemCopyBuffer directly.
            copyContent = GUIUtility.systemCopyBuffer;
            return copyContent;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            copyContent = MSMgr.s_oJavaClassAndroidPlugin.CallStatic<string>("ReadTextFromClipboard");
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

        }
        return copyContent;
    }

    /// <summary>
    /// 新加入的全局确保首先启动的逻辑
    /// </summary>
    private void Awake()
    {
        //每次启动都清除本地通知 然后重新创建
        LocalNotification.ClearNotifications();

        //初始化游戏管理器 Root是单例 在Awake中初始化 并且由父游戏Root控制子UIRoot
        this.m_EventManager.Init();
        //初始化出生必要的数据表
        MSMgr.m_PlayerData.Init();

        //安卓端的原生javaPlugin
        if (Application.platform == RuntimePlatform.Android && MSMgr.s_oJavaClassAndroidPlugin == null)
        {
            // Created once per process because the field is static; the class name is appdomain
            // plus ".FeedPetAndroidActivity", and every plugin call in this class goes through it.
            MSMgr.s_oJavaClassAndroidPlugin = new AndroidJavaClass(MSMgr.appdomain + ".FeedPetAndroidActivity");
        }

        //所有UIRoot子场景页面自适应闭环逻辑 默认Scene
        this.m_uRoot = this.GetComponent<UIRoot>();
        // Platforms not listed keep whatever fit settings the UIRoot already has.
        switch (Application.platform)
        {
            case RuntimePlatform.Android: //以5s尺寸为标准缩放
                this.m_uRoot.fitWidth = false;
                this.m_uRoot.fitHeight = false;
                break;
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.OSXEditor:
                this.m_uRoot.fitWidth = true;
                this.m_uRoot.fitHeight = true;
                break;
            case RuntimePlatform.WindowsEditor:
                this.m_uRoot.fitWidth = false;
                this.m_uRoot.fitHeight = false;
                break;
        }
        this.InitShareSDK();
    }

    /// <summary>
    /// Active的start之前
    /// </summary>
    private void Start()
    {
        // Delay in milliseconds: 1000 * 20 = 20000, so the reminder fires 20 seconds after launch.
        long delayMilliseconds = 1000 * 20; //70为正常时间 20 为方便receive
        LocalNotification.SendNotification(1, delayMilliseconds, "天天养宠", "别忘记喂养你的宠物哦", new Color32(0xff, 0x44, 0x44, 255),
                                           true, true, true, "app_icon", null, "default");

        //根据配置或继续播放音乐
        if (!MSMgr.m_PlayerData.OpenMusic.Equals("0"))
        {
            // Only the exact string "0" mutes; any other OpenMusic value unpauses all audio
            // through AudioListener.pause.
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }
        // Assigned before SendGetVersion so the version callback can hand it to the update panel.
        this.m_aYesAction = this.ClickForcedUpdate;

        // OnConnectWaitingEnd is hooked up before SendGetVersion starts the first request.
        EventManager.m_GlobalEvent_ConnectWaitingEnd.OnCallBackEventVoid += this.OnConnectWaitingEnd;

        //检查新版本 通过后登录
        this.SendGetVersion();
    }

    /// <summary>
    /// 通过平台返回平台下载链接
    /// </summary>
    /// <returns></returns>
    protected string GetGameDownloadUrlFromServer()
    {
        // The Windows editor uses the Android link; any platform not listed gets an empty string.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return this.m_sAndroidDownloadUrl;
            case RuntimePlatform.WindowsEditor:
                return this.m_sAndroidDownloadUrl;
            case RuntimePlatform.IPhonePlayer:
                return this.m_sIOSDownloadUrl;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 点击强制更新
    /// </summary>
    protected void ClickForcedUpdate(string url)
    {
        // Starts the download and drops the socket through Disconnect so OnClose raises no server
        // event, then shows UI_Update on Android or quits on iPhone; other platforms stay where
        // they are.
        this.DownloadAPK(url);
        MSMgr.Instance().Disconnect();
        if (Application.platform == RuntimePlatform.Android)
        {
            G_UIMgr.Instance().ShowUI("UI_Update");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// 通过平台返回平台版本
    /// </summary>
    /// <returns></returns>
    protected string GetGameVersionFromServer()
    {
        // The Windows editor compares against the Android version; any platform not listed gets an
        // empty string.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return this.m_sAndroidVersion;
            case RuntimePlatform.WindowsEditor:
                return this.m_sAndroidVersion;
            case RuntimePlatform.IPhonePlayer:
                return this.m_sIOSVersion;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 检测是否在强制更新中
    /// </summary>
    /// <returns></returns>
    protected bool NeedForcedUpdate()
    {
        // Plain string equality, not an ordering: client "1.0.3" against server "1.0.2" still
        // returns true. On a platform outside the switch the server version is empty, so any
        // non-empty client version asks for an update.
        string clientVersion = GConfig.GetGameVersionFromClient();

        string serverVersion = this.GetGameVersionFromServer();
        if (clientVersion.Equals(serverVersion))
        {
            return false;
        }
        return true;
    }

    private void SendGetVersion()
    {
        // Raises the wait counter for the HTTP request; GetVersionUrlCallback ends it.
        MSMgr.Instance().ConnectWaitingStart();
        StartCoroutine(G_NetworkMgr.Instance().HttpGet(GConfig.GetVersionUrl(), this.GetVersionUrlCallback));
    }

    /// <summary>
    /// 获取版本的Url回调
    /// </summary>
    /// <param name="jdata"></param>
    private void GetVersionUrlCallback(JsonData jdata)
    {
        Debug.Log("GetVersionUrlCallback：" + (jdata == null ? "null" : jdata.ToJson()));
        // Ended before the null check so the overlay also clears when the request fails.
        MSMgr.Instance().ConnectWaitingEnd();

        if (jdata == null)
        {
            F_Tips.CreateTextTips("检测新版本失败，请检查网络后重试");
            return;
        }

        // Each key is read with the indexer, so the response has to carry all of them before
        // anything is stored.
        string game = jdata["Game"].ToString();
        string androidVersion = jdata["AndroidVersion"].ToString();
        string androidDownloadUrl = jdata["AndroidDownloadUrl"].ToString();
        string iOSVersion = jdata["iOSVersion"].ToString();
        string iOSDownloadUrl = jdata["iOSDownloadUrl"].ToString();
        // Activity, platform and FeedPet URLs and the parsed server list are stored on
        // GDMgr.Instance.
        GDMgr.Instance.m_sActivityUrl = jdata["ActivityUrl"].ToString();
        GDMgr.Instance.m_sPlatformUrl = jdata["PlatformUrl"].ToString();
        GDMgr.Instance.m_sFeedPetUrl = jdata["FeedPetUrl"].ToString();
        GDMgr.Instance.m_lServers = Server.ParseServers(jdata["Servers"]);

        // Stored before NeedForcedUpdate, which reads the server version back through
        // GetGameVersionFromServer.
        this.m_sAndroidVersion = androidVersion;
        this.m_sAndroidDownloadUrl = androidDownloadUrl;
        this.m_sIOSVersion = iOSVersion;
        this.m_sIOSDownloadUrl = iOSDownloadUrl;

        //先检查版本 然后开始发送游戏逻辑数据连接 然后再开启下层的HTTPS
        if (this.NeedForcedUpdate())
        {
            // Passes ClickForcedUpdate through m_aYesAction together with this platform's download
            // URL; no login happens on this path.
            F_Tips.CreatePanelTips("有新的版本 点击开始更新", this.m_aYesAction, false,
                                   this.GetGameDownloadUrlFromServer());
        }
        else
        {
            //如果版本校验通过 继续获取游戏内数据 没有登录凭据时选择服务器
            if (!this.SendTokenLoginData())
            {
                // Reached when SendTokenLoginData returned false because the phone number or token
                // is missing.
                G_UIMgr.Instance().ShowUI("UI_ChoseCoin");
            }
        }
    }

    /// <summary>
    /// 发送凭据登录 并刷新登录UI
    /// </summary>
    public bool SendTokenLoginData()
    {
        //没有存储手机号或凭据时不发送
        if (MSMgr.m_PlayerData.PhoneNumber.IsNullOrEmpty()
            || MSMgr.m_PlayerData.GameToken.IsNullOrEmpty())
        {
            // Nothing is sent, and the caller shows server choice instead.
            return false;
        }

        C2S_Login c2sLogin = new C2S_Login();
        JsonData sData = c2sLogin.CreateTokenLoginMsg(MSMgr.m_PlayerData.PhoneNumber,
                                                    MSMgr.m_PlayerData.GameToken, "zh");
        // SendWebSocket opens the socket if needed; while it is not yet open this message waits in
        // m_sSendData until OnOpen.
        MSMgr.Instance().SendWebSocket(sData);
        // The main screen opens at once, before any S2C_Login reply arrives.
        G_UIMgr.Instance().ShowUI("UIMainScreen");
        return true;
    }

    /// <summary>
    /// Hooked in Start to EventManager.m_GlobalEvent_ConnectWaitingEnd; it only sets a flag, and
    /// Update calls ConnectWaitingEnd on the next frame on Unity's main thread. Several events
    /// before that frame collapse into one end.
    /// </summary>
    private void OnConnectWaitingEnd()
    {
        this.StartConnectWaitingEnd = true;
    }

    /// <summary>
    /// Raises the count one frame after the start and stamps the time. Stopping it by name cancels
    /// every increment not yet made.
    /// </summary>
    private IEnumerator ConnectWaitingCroutine()
    {
        // Waiting one frame lets an End in the same frame stop this coroutine before the counter
        // is raised, so quick round trips never show the overlay.
        yield return null;
        this.m_iConnectWaitingPending--;
        this.m_iConnectWaitingCnt++;
        this.m_fLastConnectWaitingTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 连接网络前调用
    /// </summary>
    public void ConnectWaitingStart()
    {
        this.m_iConnectWaitingPending++;
        // Started by name because StopCoroutine with a string stops every coroutine of that name
        // on this object at once.
        this.StartCoroutine("ConnectWaitingCroutine");
    }

    /// <summary>
    /// 连接网络返回后调用
    /// </summary>
    public void ConnectWaitingEnd()
    {
        // Cancels every start still waiting for its frame; their increments are folded in below
        // instead.
        this.StopCoroutine("ConnectWaitingCroutine");
        // The cancelled increments of the other starts still count; this end takes one away.
        if (this.m_iConnectWaitingPending > 1)
        {
            // Stamps the time only when cancelled starts leave waits open, so the 5 s timeout
            // counts from this end.
            this.m_fLastConnectWaitingTime = Time.realtimeSinceStartup;
        }
        // Worked: two starts in one frame then an end leave pending 2, so the count rises by 1;
        // one start and an end in the same frame leave pending 1, adding 0; an end after the frame
        // with count 1 and pending 0 adds -1, giving 0.
        this.m_iConnectWaitingCnt += this.m_iConnectWaitingPending - 1;
        this.m_iConnectWaitingPending = 0;
        // An end with no matching start would take the count below 0; it is held at 0.
        if (this.m_iConnectWaitingCnt < 0)
        {
            this.m_iConnectWaitingCnt = 0;
        }
    }

    private void ConnectWaitingUpdate()
    {
        // Timeout: more than 5 s after the last stamp with the count still nonzero, the count
        // drops to 0 and the overlay closes; e.g. a stamp at 10.0 s is cleared by a check at 15.1
        // s.
        if (Time.realtimeSinceStartup - this.m_fLastConnectWaitingTime > 5.0f
            && this.m_fLastConnectWaitingTime > 0 && this.m_iConnectWaitingCnt != 0)
        {
            this.m_iConnectWaitingCnt = 0;
        }

        // The overlay is touched only when its active state differs from the wanted one, so this
        // runs every frame without reopening it.
        bool show = this.m_iConnectWaitingCnt > 0;
        if (G_UIMgr.Instance().GetUI<UI_ConnectWaiting>("UI_ConnectWaiting").gameObject.activeSelf != show)
        {
            if (show)
            {
                G_UIMgr.Instance().ShowUI("UI_ConnectWaiting");
            }
            else
            {
                G_UIMgr.Instance().GetUI<UI_ConnectWaiting>("UI_ConnectWaiting").ClickClose();
            }
        }
    }

    /// <summary>
    /// 发送WebSocket
    /// </summary>
    /// <param name="data"></param>
    public void SendWebSocket(JsonData data)
    {
        // Each send raises the wait counter; the socket callbacks (open, message, close, error)
        // each raise GlobalEvent_ConnectWaitingEnd.
        this.ConnectWaitingStart();
        if (this.IsConnected())
        {
            this.webSocket.Send(data.ToJson());
        }
        else
        {
            // Held for OnOpen; the flags are reset so the coming close is reported as unreachable
            // unless the socket opens first.
            this.m_sSendData = data;
            this.m_bWebSocketOpened = false;
            this.m_bWebSocketClosed = false;
            // When a socket already exists but is not open yet, only the held message changes and
            // no second connection starts.
            if (this.webSocket == null)
            {
                // The URL comes from player data; handlers are attached before ConnectAsync so no
                // callback is lost.
                this.webSocket = new WebSocket(MSMgr.m_PlayerData.WebSocketUrl);//实例化
                this.webSocket.OnOpen += this.OnOpen;
                this.webSocket.OnMessage += this.OnMessage;
                this.webSocket.OnClose += this.OnClose;
                this.webSocket.OnError += this.OnError;
                this.webSocket.ConnectAsync();
            }

            Debug.Log("Web Socket Connect");
        }
    }

    /// <summary>
    /// 检查WebSocket是否已连接
    /// </summary>
    /// <returns></returns>
    public bool IsConnected()
    {
        if (this.webSocket == null)
        {
            return false;
        }
        // A socket still connecting or closing counts as not connected.
        return this.webSocket.ReadyState == WebSocketState.Open;
    }

    /// <summary>
    /// 断开连接
    /// </summary>
    public void Disconnect()
    {
        // Marks the close as intended before closing so OnClose returns without raising server
        // events.
        this.m_bWebSocketOpened = false;
        this.m_bWebSocketClosed = true;
        if (this.IsConnected())
        {
            // CloseAsync only on an open socket; in every case the reference is dropped, so a
            // later SendWebSocket builds a new one.
            this.webSocket.CloseAsync();
        }
        this.webSocket = null;
    }

    private void Update()
    {
        // Applies an end raised by a socket callback before the overlay check of this same frame.
        if (this.StartConnectWaitingEnd == true)
        {
            this.ConnectWaitingEnd();
            this.StartConnectWaitingEnd = false;
        }
        this.ConnectWaitingUpdate();
    }

    /// <summary>
    /// hook函数 App回来的时候回继续执行Resume的update游戏逻辑
    /// </summary>
    /// <param name="isFocus"></param>
    private void OnApplicationFocus(bool isFocus)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    /// <summary>
    /// hook函数 App回来的时候回继续执行Resume的update游戏逻辑
    /// </summary>
    /// <param name="isPause"></param>
    private void OnApplicationPause(bool isPause)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        }
    }

    /// <summary>
    /// 程序主动结束或意外崩溃导致的程序停止
    /// </summary>
    private void OnApplicationQuit()
    {
        // Disconnect marks the close as intended, so quitting raises no server-disconnect event.
        this.Disconnect();
    }

    /// <summary>
    /// 连接sokcet成功
    /// </summary>
    private void OnOpen(object sender, EventArgs e)
    {
        // Raises the wait-end event, marks the socket as opened for OnClose, and sends the message
        // SendWebSocket held in m_sSendData.
        G_EventHandler.SendEvent(G_EventChannel.Global, "GlobalEvent_ConnectWaitingEnd");
        Debug.Log("Web Socket OnOpen");
        this.m_bWebSocketOpened = true;
        this.webSocket.Send(this.m_sSendData.ToJson());
    }

    /// <summary>
    /// 接收Socket数据
    /// </summary>
    private void OnMessage(object sender, MessageEventArgs e)
    {
        G_EventHandler.SendEvent(G_EventChannel.Global, "GlobalEvent_ConnectWaitingEnd");

        // The raw bytes are decoded as UTF-8 and parsed as one JSON object whose top-level key
        // names the message.
        string str = Encoding.UTF8.GetString(e.RawData);
        Debug.Log("A接收到的原始数据: " + str);

        JsonData data = JsonMapper.ToObject(str);
        // Keys are tested in this order and only the first match is handled; a message with none
        // of them is dropped. A Pong is answered with a Ping straight through the socket,
        // bypassing SendWebSocket and its wait counter.
        if (G_Json.JsonDataContainsKey(data, Pong.msgName))
        {
            this.webSocket.Send(new Ping().CreatePingMsg().ToJson());
            Debug.Log("A正在发送心跳包");
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_Register.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_Register.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForRegister", jd.ToJson());
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_Login.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_Login.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForLogin", jd.ToJson());
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_UpdateCoins.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_UpdateCoins.msgName);
            // UpdateCoins, UpdatePets, UpdateEggs and UpdateGoods pass the JsonData object itself;
            // every other message passes jd.ToJson() text, so each listener must expect the
            // matching type.
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForUpdateCoins", jd);
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_UpdatePets.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_UpdatePets.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForUpdatePets", jd);
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_UpdateEggs.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_UpdateEggs.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForUpdateEggs", jd);
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_UpdateGoods.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_UpdateGoods.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForUpdateGoods", jd);
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_Brood.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_Brood.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForBrood", jd.ToJson());
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_Buy.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_Buy.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForBuyGoods", jd.ToJson());
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_UpdateFeedTimes.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_UpdateFeedTimes.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForUpdateFeedTimes", jd.ToJson());
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_UpdateFreeFeedTimeLeft.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_UpdateFreeFeedTimeLeft.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForGetFreeFeedTimeLeft", jd.ToJson());
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_UpdateGoodsAmount.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_UpdateGoodsAmount.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForUpdateGoodsAmount", jd.ToJson());
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_ShowTips.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_ShowTips.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForShowTips", jd.ToJson());
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_Disconnect.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_Disconnect.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForDisconnectConnect", jd.ToJson());
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_Marquee.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_Marquee.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForRefreshNotifyTips", jd.ToJson());
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_Feed.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_Feed.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForFeed", jd.ToJson());
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_Sell.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_Sell.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForSell", jd.ToJson());
        }
        else if (G_Json.JsonDataContainsKey(data, S2C_Store.msgName))
        {
            JsonData jd = G_Json.GetJsonKeyJsonData(data, S2C_Store.msgName);
            G_Engine.G_EventHandler.SendEvent(G_Engine.G_EventChannel.Logic, "NetRecEventForStore", jd.ToJson());
        }
    }

    /// <summary>
    /// sokcet的关闭回调
    /// </summary>
    private void OnClose(object sender, CloseEventArgs e)
    {
        // Ends one wait and drops the socket reference so the next send reconnects.
        G_EventHandler.SendEvent(G_EventChannel.Global, "GlobalEvent_ConnectWaitingEnd");
        Debug.Log("Web Socket OnClose" + e.Reason);
        this.webSocket = null;
        // An intended close from Disconnect stops here.
        if (this.m_bWebSocketClosed == true)
        {
            return;
        }
        //如果WebSocket已经连接后 被服务器异常断开
        if (this.m_bWebSocketOpened == true)
        {
            // The socket had opened, so the server dropped a live connection.
            G_EventHandler.SendEvent(G_EventChannel.Logic, "NetRecEventForOnServerDisonnect");
        }
        else
        {
            // The socket never opened, so the server could not be reached.
            G_EventHandler.SendEvent(G_EventChannel.Logic, "NetRecEventForOnServerUnreachable");
        }
    }

    /// <summary>
    /// scoket出错回调
    /// </summary>
    private void OnError(object sender, WebSocketSharp.ErrorEventArgs e)
    {
        // Only logs and ends one wait; connection state is left to OnClose.
        G_EventHandler.SendEvent(G_EventChannel.Global, "GlobalEvent_ConnectWaitingEnd");
        Debug.Log("Web Socket OnError" + e.Exception);
    }

}
