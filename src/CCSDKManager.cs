/*
 * Wraps platform login, payment and account events for the game behind one persistent
 * MonoBehaviour, backed here by Steam. The static current property finds or creates the single
 * instance. initSDK starts SteamManager, and login records Steam as the login type and starts a
 * Steam login once Steam is up. Result messages reach the game through UserExternalCall, which
 * parses a numeric code, stores login data and raises the matching Action callback. The string
 * fields act as a cache that the getters read, each holding an empty string until code in this
 * class writes it.
 */
using UnityEngine;
using System;
using Steamworks;

public class CCSDKManager : MonoBehaviour {

    const string OBJ_NAME = "_CCSDKManager";

    #region 回调
    /// <summary>
    /// Subscribers assign these delegates, and UserExternalCall invokes them only after a null
    /// check, so leaving one unassigned simply skips that notification.
    /// </summary>
    public Action OnInitSuccess;   //初始化成功回调
    public Action OnInitFail;      //初始化失败回调
    public Action OnLoginSuccess;	//登录成功回调
    public Action OnLoginNoNeedSuccess;	//登录无需成功回调
    public Action OnLoginFail;		//登录失败回调
    public Action OnExitPage;		//退出游戏界面
    public Action OnQuit;			//退出游戏界面
    public Action OnLogoutSuccess;	//账号注销成功回调
    public Action OnLogoutFail;		//账号注销失败回调
    public Action OnAccountSwitchSuccess;	//账号切换成功回调
    public Action OnAccountSwitchFail;		//账号切换失败回调
    public Action OnPayFailed;			//充值失败回调
    public Action OnPaySuccess;		//充值成功回调
    public Action OnPayCancel;			//充值取消回调
    public Action OnOpenQQFailed;		//打开QQ失败回调
    public Action OnWeChatUninstalled;	//未安装微信回调
    public Action OnIDFA;				//获取idfa
    public Action OnAdServcesTokenAfter143;	//获取iOS14.3后的AdServcesToken
    public Action OnAdServcesTokenBefore143;	//获取iOS14.3之前的AdServcesToken

    /// <summary>
    /// Backing field for current. It is null until that property first runs, and Unity's overloaded
    /// bool test also treats it as empty once the component is destroyed.
    /// </summary>
    private static CCSDKManager current_;

    /// <summary>
    /// Cached session values returned by the getters below. Inside this class only AuthTicket,
    /// steamId and steamNick (on login success), currency (setCurrency) and gameRole_
    /// (getLoginGameRole) are assigned, so callers should read an empty string as not yet known.
    /// </summary>
    string uid = "";
    string channelId = "";
    string transId = "";
    string loginType360 = "";
    string accessToken360 = "";
    string deviceToken360 = "";
    string appleTransaction = "";
    string steamTransaction = "";
    string loginCodeWeChat = "";
    string AuthTicket = "";
    string steamId = "";
    string qqOpenId = "";
    string qqOpenKey = "";
    string qqPFKey = "";
    string steamNick = "";
    string iosidfa = "";
    string adServcesToken = "";
    string adAttribution = "";
    string currency = "";
    string ukeyUC = "";
    string accessTokenUC = "";
    string appidUC = "";
    string appidDQD = "";
    string appidTouTiao = "";
    string accessTokenTouTiao = "";
    string wechatUninstalledType = "";
    string gameRole_ = "";
    bool isSDKLogin;

    #endregion

    #region 用户操作结果code（兼容安卓、IOS）
    /// <summary>
    /// Numeric result codes carried as the first '$'-separated field of a message to
    /// UserExternalCall. The integer values are the protocol, so renumbering or reordering members
    /// changes how incoming messages are decoded.
    /// </summary>
    public enum ElnoLinActionResultCode {
        kInitSuccess = 0,		//初始化SDK成功回调
        kInitFail = 1,			//初始化SDK失败回调
        kLoginSuccess = 2,		//登陆成功回调
        kLoginNetworkError = 3, //登陆失败（网络错误）回调
        kLoginNoNeed = 4,		//登陆已成功无需再登陆回调
        kLoginFail = 5,			//登陆失败回调
        kLoginCancel = 6,		//登陆取消回调
        kLogoutSuccess = 7,		//登出成功回调
        kLogoutFail = 8,		//登出失败回调
        kPlatformEnter = 9, 	//平台浮标进入
        kPlatformBack = 10, 	//平台浮标退出
        kPausePage = 11,		//游戏暂停界面
        kExitPage = 12,			//游戏退出界面
        kAntiAddictionQuery = 13, //防沉迷查询回调
        kRealNameRegister = 14, 	//实名注册回调
        kAccountSwitchSuccess = 15, //切换账号成功回调
        kAccountSwitchFail = 16, 	//切换账号失败回调
        kOpenShop = 17, 		//用户中心 购买账户里面商品
        kQuit = 18, 			//退出结果
        kPayFailed = 19, 		//充值失败回调
        kPaySuccess = 20, 		//充值成功回调
        kPayCancel = 21, 		//充值取消回调
        kOpenQQFailed = 22, 	//打开QQ失败
        kWeChatUninstalled = 23, 	//未安装微信
        kWeChatInstalled = 24, 		//已安装微信
        kIDFA = 25,					//获取idfa
        kAdServcesToken = 26, 			//iOS14.3以后获取AdServcesToken
        kiAdAttr = 27, 					//iOS14.3以前获取iAdAttribution
    }
    #endregion

    /// <summary>
    /// Lazy singleton accessor. It looks for a scene object named by OBJ_NAME, creates one if none
    /// exists, then attaches a new CCSDKManager component and caches it for later calls.
    /// </summary>
    public static CCSDKManager current {
        get {
            if (!current_) {
                GameObject managerObject = GameObject.Find(OBJ_NAME);
                if (!managerObject) {
                    managerObject = new GameObject(OBJ_NAME);
                    // The created object is hidden from the hierarchy and not saved with the
                    // scene. DontDestroyOnLoad keeps it, with its registered callbacks and cached
                    // values, alive across scene loads.
                    managerObject.hideFlags = HideFlags.HideAndDontSave;
                    DontDestroyOnLoad(managerObject);
                }
                current_ = managerObject.AddComponent<CCSDKManager>();
            }
            return current_;
        }
    }


    //初始化SDK
    public void initSDK()  {
        // Starts Steam through SteamManager; login skips the Steam login while
        // SteamManager.Initialized is false.
        SteamManager.Instance.init();
        bool steamIsInitialized = SteamManager.Initialized;
    }

    public void initGameInfo(string serverID, string serverName, string roleId, string roleName, string roleLevel, string sociatyName)  {

    }

    /// <summary>
    /// Decodes a result message of the form code$payload. For example "2$abc" splits into
    /// ["2","abc"], giving code 2 (kLoginSuccess), which stores abc as the auth ticket before
    /// OnLoginSuccess runs. A null msg throws at Split.
    /// </summary>
    public void UserExternalCall(string msg) {
        UnityEngine.Debug.Log("UserExternalCall msg:" + msg);
        string[] aryMsg = msg.Split(new char[] { '$' });
        // Default used when the code field is not a number. An empty message or text such as "x$y"
        // leaves code at 1, which the switch handles as kInitFail, so OnInitFail is raised.
        int code = 1;

        // Only FormatException is caught. A numeric field outside the int range, such as
        // 3000000000, throws OverflowException out of this method.
        try {
            code = System.Convert.ToInt32(aryMsg[0]);
        } catch (FormatException) {
            Debug.LogError(" code format error.");
            //報格式化錯誤
        }
        UnityEngine.Debug.Log("UserExternalCall code:" + code);
        // Any code without a case here, such as 7 (kLogoutSuccess) or a number outside the enum,
        // is logged above and otherwise ignored.
        switch ((ElnoLinActionResultCode)code) {
            case ElnoLinActionResultCode.kInitSuccess: //初始化SDK成功回调
                UnityEngine.Debug.Log("UserActionResultCode.kInitSuccess://初始化SDK成功回调");
                if (OnInitSuccess != null) {
                    OnInitSuccess();
                }
                break;
            case ElnoLinActionResultCode.kInitFail: //初始化SDK失败回调
                UnityEngine.Debug.Log("UserActionResultCode.kInitFail://初始化SDK失败回调");
                if (OnInitFail != null) {
                    OnInitFail();
                }
                break;
            case ElnoLinActionResultCode.kLoginSuccess: //登陆成功回调
                UnityEngine.Debug.Log("UserActionResultCode.kLoginSuccess://登陆成功回调");
                // The ticket is read only when a second field exists. With a bare "2", the
                // previous AuthTicket, steamId and steamNick stay as they were, yet OnLoginSuccess
                // still fires. The Steam ID and persona name are read from the Steam API at this
                // point, not from the message.
                if (aryMsg.Length >= 2) {
                    AuthTicket = aryMsg[1];
                    steamId = SteamUser.GetSteamID().ToString();
                    steamNick = SteamFriends.GetPersonaName();
                }
                if (OnLoginSuccess != null) {
                    OnLoginSuccess();
                }
                break;
            case ElnoLinActionResultCode.kLoginNoNeed:
                break;
            case ElnoLinActionResultCode.kLoginFail: //登陆失败回调
                UnityEngine.Debug.Log("(int)UserActionResultCode.kLoginFail://登陆失败回调");
                if (OnLoginFail != null) {
                    OnLoginFail();
                }
                break;
            case ElnoLinActionResultCode.kPayFailed:
                UnityEngine.Debug.Log("UserActionResultCode.kPayFailed");
                if (OnPayFailed != null) {
                    OnPayFailed();
                }
                break;
            case ElnoLinActionResultCode.kPaySuccess:
                // Unlike the other pay results, the full raw message is logged here.
                UnityEngine.Debug.Log("UserActionResultCode.kPaySuccess:" + msg);
                if (OnPaySuccess != null) {
                    OnPaySuccess();
                }
                break;
            case ElnoLinActionResultCode.kPayCancel:
                UnityEngine.Debug.Log("UserActionResultCode.kPayCancel");
                if (OnPayCancel != null) {
                    OnPayCancel();
                }
                break;
        }
    }
    //账号是否已经登陆
    public bool isLogined() {
        // Reports not logged in regardless of any login result received through UserExternalCall.
        return false;
    }
    //登录//有账号中心就打开账号中心
    public void login()  {
        // Records the login type on CMM.current, ending with Steam. It then starts a Steam login
        // through SteamManager only when Steam reports itself initialised; otherwise it returns
        // without attempting a login.
        CMM.current.loginType = CMLoginType.Sdk;
        CMM.current.loginType = CMLoginType.Steam;
        if (SteamManager.Initialized) {
            SteamManager.Instance.SteamLogin();
        }
    }

    public void isIosWXAppInstalled()  {

    }

    //获取用户名
    public string getUserID()  {
        return uid;
    }

    public string getChannelId()  {
        return channelId;
    }

    public string getTransID()  {
        return transId;
    }

    public string get360LoginType()  {
        return loginType360;
    }

    public string get360AccessToken()  {
        return accessToken360;
    }

    public string get360DeviceToken()  {
        return deviceToken360;
    }

    public string getAppleTransaction() {
        return appleTransaction;
    }
    
    public string getsteamTransaction() {
        return steamTransaction;
    }

    public string getLoginCodeWeChat() {
        return loginCodeWeChat;
    }

    /// <summary>
    /// Ticket stored from the second field of a login-success message; empty until one arrives.
    /// </summary>
    public string getAuthTicket() {
        return AuthTicket;
    }

    /// <summary>
    /// Steam ID captured as a string on login success.
    /// </summary>
    public string getSteamId() {
        return steamId;
    }

    public string getQQOpenId() {
        return qqOpenId;
    }

    public string getQQOpenKey() {
        return qqOpenKey;
    }

    public string getQQPFKey() {
        return qqPFKey;
    }
    /// <summary>
    /// Queried from Steam on every read instead of being cached like the other values.
    /// </summary>
    public string GetCurrentGameLanguage {
        get {
            return SteamApps.GetCurrentGameLanguage();
        }
    }

    public string getSteamNick() {
        return steamNick;
    }

    public string getIOSIDFA() {
        return iosidfa;
    }

    public string getAdServcesToken() {
        return adServcesToken;
    }

    public string getAdAttribution() {
        return adAttribution;
    }

    /// <summary>
    /// The only writer of currency. getCurrency returns whatever was last stored here, or an empty
    /// string before the first call.
    /// </summary>
    public void setCurrency(string currency) {
        this.currency = currency;
    }

    public string getCurrency() {
        return currency;
    }

    public string getUkeyUC() {
        return ukeyUC;
    }

    public string getAccessTokenUC() {
        return accessTokenUC;
    }

    public string getAppidUC() {
        return appidUC;
    }

    public string getAppidDQD() {
        return appidDQD;
    }

    public string getAppidTouTiao() {
        return appidTouTiao;
    }

    public string getAccessTokenTouTiao() {
        return accessTokenTouTiao;
    }

    public string getWechatUninstalledType() {
        return wechatUninstalledType;
    }

    public bool getIosWechatUninstalled() {
        return iosWechatUninstalled;
    }

    private bool iosWechatUninstalled;
    //登出
    public void logout()  {
    }

    //打开用户中心
    public void changeAccount()  {
    }

    //游戏退出时回收平台SDK资源
    public void exitGame()  {
    }
    /// <summary>
    /// 防沉迷查询
    /// </summary>
    public void antiAddictionQuery()  {

    }
    /// <summary>
    /// 实名注册
    /// </summary>
    public void realNameRegister()  {

    } 

    /// <summary>
    /// 提交登录游戏角色信息
    /// </summary>
    public void submitLoginGameRole()  {

    }

    public string getGameRole()  {
        return gameRole_;
    }

    /// <summary>
    /// Stores the given role string. getGameRole returns it afterwards, and an empty string before
    /// the first call.
    /// </summary>
    public void getLoginGameRole(string gameRole)  {
        gameRole_ = gameRole;
    }

    /// <summary>
    /// 打开QQ
    /// </summary>
    public void openQQWeb()  {

    }

    /// <summary>
    /// 角色进入游戏时调用统计接口sdk
    /// </summary>
    public void SDKEnterGame()  {

    }

    /// <summary>
    /// 角色等级变化时调用统计接口sdk
    /// </summary>
    public void SDKRoleLevelUp()  {

    }

    /// <summary>
    /// Forwards the text unchanged to the Unity console as an info-level log.
    /// </summary>
    public void commonLog(string memo) {
        UnityEngine.Debug.Log(memo);
    }


    public void sumitChannelData(UPayGameGloableParams UPayGameGloableParam, string roleId,  string roleName,  string roleLevel,  string zoneId,  string zoneName,
        string balance,  string partyName,  string vipLevel,  string roleCreateTime,  string partId, string partyRoleId,
         string partyRoleName,  string power)  {
    }

    public void uploadSDKLogInfo() {
    }

    //支付
    public void pay(string userId,  string noticeUrl,  string productId,  string productDesc,  string productName,  string markMsg,  double amount)  {

    }

    //iOS360充值
    public void payFor360IOS(string userId, string userName, string notiUrl, string productId, string productName,
        string iapProductIdentify, string markMsg, double productAmount) {
     }

    //iOS广淘充值
    public void payForSelleTorIOS(string userId, string userName, string notiUrl, string productId, string productName,
       string iapProductIdentify, string markMsg, double productAmount)  {
           }
    //Android360充值
    public void payFor360Android(string userId, string roleId, string userName, string noticeUrl, string productId, string productName, string transId, double amount)  {
        }

    //AndroidUC充值
    public void payForUCAndroid(string transId, string productId, string productName, string productDesc, double amount)   {
    }

    //Android豆趣多充值
    public void payForDQDAndroid(string appkey, string transId, double amount, string productName, string productDesc)  {
     }

    //Android头条充值
    public void payForTouTiaoAndroid(string transId, double amount, string productName)  {
      
    }

    //Android微信支付
    public void payForWeChatAndroid(string partnerId, string prepayId, string timeStamp, string nonceStr, string sign) {

    }

    //Android支付宝
    public void payForAliPayAndroid(string orderStr)  {
    }
    //加入QQ群
    public void addQQGroup(string groupNum)  {
    }

    public void downloadNewVersion(string url) {
    }
}
