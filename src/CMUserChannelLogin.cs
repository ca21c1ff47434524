/*
 * Declares the data classes for the client's login and account traffic, its locally saved login
 * state and several table rows. Each class that sets `route` in its constructor pairs one server
 * endpoint with fields tagged `CMAsyncRequest`, `CMAsyncResponse` or both. The `CMDiskDataBase`
 * classes tag every field with both attributes and set no route. The table classes
 * (`PRIVORAServerList`, `KOFActivitiesGoto` and others) use `CMTableCol` columns. Two server-list
 * properties pick their text from `CMM.current.useSystemLanguage` each time they are read.
 */
using UnityEngine;
using System;
using System.Timers;

/// <summary>
/// Logs in with a phone number and SMS code. `phoneNumber`, `smscode` and `cuid` also carry
/// `CMTableCol`, so the same object doubles as a table row. `cuid`, `isBindIdentity`, `text` and
/// `registerState` are the reply fields.
/// </summary>
[Serializable]
public class CMChannelPhoneData : CMAsyncNetEntity {
    [CMAsyncRequest]
    [CMTableCol] public string phoneNumber;
    [CMTableCol]
	[CMAsyncRequest] public string smscode;
    [CMAsyncRequest] public string tdid2;
    [CMAsyncRequest] public string channelId = string.Empty;
    [CMTableCol]
    [CMAsyncResponse] public string cuid;
    /// <summary>
    /// Starts at -99 rather than 0, so reading -99 means nothing has written the field since
    /// construction.
    /// </summary>
    [CMAsyncResponse] public int isBindIdentity = -99;//实名验证过不验证
    [CMAsyncResponse] public string text;
    [CMAsyncResponse] public int registerState;
    public CMChannelPhoneData()
    {
        route = "connector.entryHandler.loginByPhoneNumberAndSmscode";
    }
}

/// <summary>
/// Asks for an SMS code for `phoneNumber`. `smscode` starts as an empty string, not null, so it can
/// be read safely before any reply arrives.
/// </summary>
[Serializable]
public class CMSmscodeData : CMAsyncNetEntity {
    [CMAsyncRequest] public string phoneNumber;
	[CMAsyncRequest] public string tdid2;
	[CMAsyncResponse] public string smscode = string.Empty;
    public CMSmscodeData()
    {
        route = "connector.entryHandler.sendSmscode";
    }
}

/// <summary>
/// Creates an account from username and password. The request strings default to empty rather than
/// null, so a field left unset is sent as an empty string. The reply is the account's `cuid`.
/// </summary>
[Serializable]
public class CMRegisterAccount : CMAsyncNetEntity {
	[CMAsyncRequest] public string tdid2;
	[CMAsyncRequest] public string username = string.Empty;
	[CMAsyncRequest] public string password = string.Empty;
	[CMAsyncRequest] public string channelId = string.Empty;
	[CMAsyncResponse] public string cuid;
	public CMRegisterAccount()
    {
        route = "connector.entryHandler.registerAccount";
    }
}

public class CMRealNameCertifyData : CMAsyncNetEntity {
	[CMAsyncRequest] public string cuid;
	[CMAsyncRequest] public string channelId;
	[CMAsyncRequest] public string idCard;
	[CMAsyncRequest] public string realName;
	[CMAsyncRequest] public string tdid2;
	/// <summary>
	/// Same -99 starting value as `isBindIdentity`: it tells an unwritten field apart from a
	/// written 0.
	/// </summary>
	[CMAsyncResponse] public int isWait = -99;
    
    public CMRealNameCertifyData()
    {
        route = "connector.entryHandler.realNameCertify";
    }
}

[Serializable]
public class CMUserAgreement : CMAsyncNetEntity {
	[CMAsyncRequest] public int isSign;
	[CMAsyncRequest] public string cuid;
	[CMAsyncRequest] public string channelId;
	[CMAsyncRequest] public string tdid2;
    public CMUserAgreement()
    {
        route = "connector.entryHandler.userAgreement";
    }
}

/// <summary>
/// Needs both the account credentials and a phone number with SMS code in one request. Every string
/// defaults to empty except `tdid2`.
/// </summary>
[Serializable]
public class CMResetPasswrod : CMAsyncNetEntity {
    [CMAsyncRequest] public string tdid2;
    [CMAsyncRequest] public string username = string.Empty;
    [CMAsyncRequest] public string password = string.Empty;
    [CMAsyncRequest] public string phoneNumber = string.Empty;
    [CMAsyncRequest] public string smscode = string.Empty;
    [CMAsyncRequest] public string channelId = string.Empty;
    public CMResetPasswrod()
    {
        route = "connector.entryHandler.resetPasswrod";
    }
}

/// <summary>
/// Sends a stored token and device string. It gets back `resultCode`, which starts at -99 like the
/// other sentinels in this file, plus `cuid` and identity status.
/// </summary>
[Serializable]
public class CMVerifyToken : CMAsyncNetEntity {
    [CMAsyncRequest] public string userIMEI = string.Empty;
    [CMAsyncRequest] public string token = string.Empty;
    [CMAsyncResponse] public int resultCode = -99;
    [CMAsyncRequest] public string tdid2;
    [CMAsyncResponse] public string cuid;
    [CMAsyncResponse] public int isBindIdentity = -99;//实名验证过不验证
    [CMAsyncResponse] public string text;
    public CMVerifyToken()
    {
        route = "connector.entryHandler.verifyToken";
    }
}

[Serializable]
public class CMWeChatVerifyToken : CMAsyncNetEntity {
    [CMAsyncRequest] public string openId = string.Empty;
    [CMAsyncRequest] public string channelId = string.Empty;
    [CMAsyncResponse] public int resultCode = -99;
    [CMAsyncRequest] public string tdid2;
    [CMAsyncResponse] public int isBindIdentity = -99;//实名验证过不验证
    [CMAsyncResponse] public string text;
    public CMWeChatVerifyToken()
    {
        route = "connector.entryHandler.checkWeChatToken";
    }
}

/// <summary>
/// Holds the account's signed token and assigned game server. Most fields are both sent or received
/// and stored as table columns. `gameServerPort` is a string here, while `PRIVORAServerList.port`
/// is an int, so comparing the two needs a conversion.
/// </summary>
[Serializable]
public class CMUserData : CMAsyncNetEntity {
    [CMTableCol]
	[CMAsyncRequest] public string imei;
    [CMAsyncRequest]
    [CMTableCol] public string channelId;
    [CMAsyncRequest]
    [CMTableCol] public string cuid;
    [CMAsyncRequest] 
    [CMTableCol] public int areaId;
    [CMAsyncRequest] public string tdid2;
    [CMTableCol]
    [CMAsyncResponse] public string tk;
    [CMAsyncResponse]
    [CMTableCol] public int accountId;
    [CMTableCol]
    [CMAsyncResponse] public int isSign;
    [CMTableCol]
    [CMAsyncResponse] public string gameServerIp;
    [CMAsyncResponse]
    [CMTableCol] public string gameServerPort;
	public CMUserData()
    {
        route = "connector.entryHandler.signToken";
    }
}

/// <summary>
/// Has no route of its own. It is only the element type of `CMAccountClubData.accountClubs`, one
/// entry per account and area pair returned by that request.
/// </summary>
[Serializable]
public class CMAccountClub : CMAsyncNetEntity {
	[CMAsyncResponse] public int accountId;
    [CMAsyncResponse] public int areaId;
    [CMAsyncResponse] public int clubId;
    [CMAsyncResponse] public string clubName;
    [CMAsyncResponse] public int vipLevel;
    [CMAsyncResponse] public int rechargeDiamond;//钻石充值
    [CMAsyncResponse] public int level;
    [CMAsyncResponse] public int badgeId;
    [CMAsyncResponse] public int borderId;//边框Id
}
[Serializable]
public class CMAccountClubData : CMAsyncNetEntity {
	[CMAsyncRequest] [CMTableCol] public string cuid;
    [CMAsyncRequest] [CMTableCol] public string channelId;
	[CMAsyncRequest] public string tdid2;
	[CMTableCol] [CMAsyncResponse] public CMAccountClub[] accountClubs;
    public CMAccountClubData()
    {
        route = "connector.entryHandler.getServerUserInfo";
    }
}
/// <summary>
/// Each third-party check class from here on replies with the same `checkAccount` and `userId`
/// pair. The Steam, QQ and WeChat variants also return `registerState` and an `isBindIdentity` that
/// starts at -99.
/// </summary>
public class CMCheckUPayLogin : CMAsyncNetEntity {
    [CMAsyncRequest] public string gameRole;
    [CMAsyncResponse] public int checkAccount;
    [CMAsyncResponse] public string userId;
    public CMCheckUPayLogin()
    {
        route = "connector.entryHandler.checkUPayLogin";
    }
}
public class CMCheck360Login : CMAsyncNetEntity {
    [CMAsyncRequest] public string loginType360;
    [CMAsyncRequest] public string accessTokenOrDeviceToken360;
    [CMAsyncResponse] public int checkAccount;
    [CMAsyncResponse] public string userId;
    public CMCheck360Login()
    {
        route = "connector.entryHandler.check360Login";
    }
}

public class CMCheckTouTiaoLogin : CMAsyncNetEntity {
	[CMAsyncRequest] public string openId;
	[CMAsyncRequest] public string accessTokenTouTiao;
	[CMAsyncResponse] public int checkAccount;
	[CMAsyncResponse] public string userId;
	public CMCheckTouTiaoLogin()
	{
		route = "connector.entryHandler.checkTouTiaoLogin";
	}
}
public class CMCheckSteamLogin : CMAsyncNetEntity {
    [CMAsyncRequest] public string steamId;
    [CMAsyncRequest] public string AuthTicket;
    [CMAsyncResponse] public int checkAccount;
    [CMAsyncResponse] public string userId;
    [CMAsyncResponse] public int registerState;
    [CMAsyncResponse] public int isBindIdentity = -99;//实名验证过不验证
    public CMCheckSteamLogin()
    {
        route = "connector.entryHandler.checkSteamLogin";
    }
}
public class CMCheckQQLogin : CMAsyncNetEntity {
    [CMAsyncRequest] public string openId;
    [CMAsyncRequest] public string openKey;
    [CMAsyncRequest] public string pfKey;
    [CMAsyncResponse] public int checkAccount;
    [CMAsyncResponse] public string userId;
    [CMAsyncResponse] public int registerState;
    [CMAsyncResponse] public int isBindIdentity = -99;//实名验证过不验证
    public CMCheckQQLogin()
    {
        route = "connector.entryHandler.checkQQLogin";
    }
}
/// <summary>
/// Unlike the other platform checks, this one also sends the device string, channel and `tdid2`,
/// and receives a `text` message.
/// </summary>
public class CMCheckWeChatLogin : CMAsyncNetEntity {
    [CMAsyncRequest] public string loginCode;
    [CMAsyncRequest] public string tdid2;
    [CMAsyncResponse] public int checkAccount;
    [CMAsyncResponse] public string userId;
    [CMAsyncResponse] public int registerState;
    [CMAsyncResponse] public string text;
    [CMAsyncRequest] public string userIMEI = string.Empty;
    [CMAsyncRequest] public string channelId = string.Empty;
    [CMAsyncResponse] public int isBindIdentity = -99;//实名验证过不验证
    public CMCheckWeChatLogin()
    {
        route = "connector.entryHandler.checkWeChatLogin";
    }
}
/// <summary>
/// The three ASA classes share `tdid2`, `token`, `deviceId`, `tdid` and a `deviceType` that
/// defaults to 1. `CMASAActivateOld` adds `attribution`, and `CMASARegister` adds `userId`.
/// </summary>
public class CMASAActivate : CMAsyncNetEntity {
	[CMAsyncRequest] public string tdid2;
	[CMAsyncRequest] public string token;
	[CMAsyncRequest] public string deviceId;
	[CMAsyncRequest] public string tdid;
	[CMAsyncRequest] public int deviceType = 1;
	public CMASAActivate()
    {
        route = "connector.entryHandler.asaActivate";
    }
}
public class CMASAActivateOld : CMAsyncNetEntity {
	[CMAsyncRequest] public string tdid2;
	[CMAsyncRequest] public string token;
	[CMAsyncRequest] public string deviceId;
	[CMAsyncRequest] public string tdid;
	[CMAsyncRequest] public string attribution;
	[CMAsyncRequest] public int deviceType = 1;
	public CMASAActivateOld()
    {
        route = "connector.entryHandler.asaActivateOld";
    }
}
public class CMASARegister : CMAsyncNetEntity {
	[CMAsyncRequest] public string tdid2;
	[CMAsyncRequest] public string token;
	[CMAsyncRequest] public string deviceId;
	[CMAsyncRequest] public string tdid;
	[CMAsyncRequest] public string userId;
	[CMAsyncRequest] public int deviceType = 1;
	public CMASARegister()
    {
        route = "connector.entryHandler.asaRegister";
    }
}
/// <summary>
/// Looks up a nickname by `openId` and channel. The reply defaults to an empty string, so a missing
/// name reads as "" rather than null.
/// </summary>
[Serializable]
public class CMWeChatNickName : CMAsyncNetEntity {
	[CMAsyncRequest] public string openId = string.Empty;
	[CMAsyncRequest] public string channelId = string.Empty;
	[CMAsyncRequest] public string tdid2;
	[CMAsyncResponse] public string nickName = string.Empty;
	public CMWeChatNickName()
    {
        route = "connector.entryHandler.weChatNickName";
    }
}

/// <summary>
/// Sends the access token and device token as two separate fields. `CMCheck360Login` sends one
/// combined field instead.
/// </summary>
public class CMCheck360GuestLogin : CMAsyncNetEntity {
    [CMAsyncRequest] public string loginType360;
    [CMAsyncRequest] public string accessToken360;
    [CMAsyncRequest] public string deviceToken360;
    [CMAsyncResponse] public int checkAccount;
    [CMAsyncResponse] public string userId;
    public CMCheck360GuestLogin()
    {
        route = "connector.entryHandler.check360GuestLogin";
    }
}
/// <summary>
/// Local account snapshot. Every field carries both request and response tags and there is no
/// route. It keeps both `areaId` and `newAreaId`, plus the login and server type enums.
/// </summary>
public class CMUserDiskData : CMDiskDataBase {
	[CMAsyncResponse][CMAsyncRequest] public int accountId;
	[CMAsyncResponse][CMAsyncRequest] public string uname = string.Empty;
	[CMAsyncRequest][CMAsyncResponse] public string upwd = string.Empty;
	[CMAsyncResponse][CMAsyncRequest] public string cuid = string.Empty;
	[CMAsyncResponse][CMAsyncRequest] public string channelId = string.Empty;
	[CMAsyncResponse][CMAsyncRequest] public string tk = string.Empty;
	[CMAsyncResponse][CMAsyncRequest] public string phoneNumber = string.Empty;
    [CMAsyncResponse][CMAsyncRequest] public int areaId;
	[CMAsyncResponse][CMAsyncRequest] public CMLoginType type;
	[CMAsyncRequest][CMAsyncResponse] public int newAreaId;
	[CMAsyncResponse][CMAsyncRequest] public CMServerType serverType;
	public CMUserDiskData() {
	}
}
/// <summary>
/// Wraps an array of `CMLoginData`, one entry per saved login, as a single disk object.
/// </summary>
public class CMUserDiskLoginData : CMDiskDataBase {
	[CMAsyncResponse][CMAsyncRequest] public CMLoginData[] loginData;
	public CMUserDiskLoginData() {
	}
}
public class CMLoginData : CMDiskDataBase {
	[CMAsyncRequest][CMAsyncResponse] public string name = string.Empty;
	[CMAsyncRequest][CMAsyncResponse] public string phoneNumber = string.Empty;
	[CMAsyncResponse][CMAsyncRequest] public string tk = string.Empty;
	[CMAsyncRequest][CMAsyncResponse] public CMLoginType type;
    /// <summary>
    /// Stored as a string, unlike the `DateTime` fields of `PRIVORAPushList`, so any ordering by
    /// time must parse it first.
    /// </summary>
    [CMAsyncRequest][CMAsyncResponse] public string time;
    public CMLoginData() {
    }
}
/// <summary>
/// Single saved integer `pactUser`, kept apart from the account snapshot.
/// </summary>
public class CMOtherData : CMDiskDataBase {
	[CMAsyncRequest][CMAsyncResponse] public int pactUser;
}
public class PRIVORAActivitiesGoto : CMTableEnity {
    [CMTableCol] public int index; //进入的活动界面
    [CMTableCol] public string image; //标题的图片
}

/// <summary>
/// 0 = 关闭 1 = 开启
/// </summary>
public class PRIVORAOpenState : CMAsyncNetEntity{
    [CMTableCol] public int ActivityOpenState;
}
public class PRIVORAPushList : CMEnity {
	[CMTableCol] public string message;
	[CMTableCol] public DateTime time;
	[CMTableCol] public bool isOpen;
	[CMTableCol] public DateTime endTime;
    /// <summary>
    /// True only when `isOpen` is set and `endTime` is still ahead of local `DateTime.Now`. For
    /// example, open with an end one hour away gives true, but the same entry after its end time
    /// gives false. `time` is not checked.
    /// </summary>
    public bool isPush {
        get { return isOpen && endTime > DateTime.Now; }
    }
}
public class PRIVORAServerList : CMEnity {
    private string name_;
    [CMTableCol] public string enName;    
    /// <summary>
    /// With the language set to English the getter returns `enName`; otherwise it returns the value
    /// last stored through the setter. The setter writes only `name_`, so assigning `name` and then
    /// reading it under English returns `enName`, not the value just assigned.
    /// </summary>
    [CMTableCol] public string name {
        get {
            if (CMM.current.useSystemLanguage == SystemLanguage.English) {
                return enName;
            }
            return name_;
        }
        set {
            name_ = value;
        }
    }
    [CMTableCol] public CMServerState state;
    [CMTableCol] public string host;
    [CMTableCol] public int port;
    [CMTableCol] public CMServerType serverType;
    [CMTableCol] public CMDebugState debug;
    private string memo_;
    [PRIVORATableCol] public string enMemo;
    /// <summary>
    /// Same switch as `name`: English reads return `enMemo`, and any other language returns what
    /// the setter last stored in `memo_`.
    /// </summary>
    [CMTableCol] public string meno {
        get {
            if (CMM.current.useSystemLanguage == SystemLanguage.English) {
                return enMemo;
            }
            return memo_;
        }
        set {
            memo_ = value;
        }
    }
    [CMTableCol] public int district;
}

/// <summary>
/// Same columns as PRIVORAServerList under its own type.
/// </summary>
public class AccountServerList : PRIVORAServerList {
}
/// <summary>
/// Table row for one activity entry, gated by its own `isActive`, `gotoswitch` and opening `level`.
/// The target is named by `gotoClassName` as a string.
/// </summary>
public class KOFActivitiesGoto : CMTableEnity {
    [CMTableCol] public string gotoClassName; //用方法去跳转
    [CMTableCol] public bool isActive; //是否激活
    [CMTableCol] public int level; //此项开放等级
    [CMTableCol] public int index; //图片png编号
    [CMTableCol] public int gotoswitch; //只此活动的开关
}

/// <summary>
/// 用来存储配置文件
/// </summary>
[Serializable]
public class KOFConfigData : CMAsyncNetEntity {
   /// <summary>
   /// Derives from `CMAsyncNetEntity` but sets no route, and every field is a `CMTableCol` column
   /// only, so the values arrive as table data rather than as a request reply.
   /// </summary>
   [CMTableCol] public float firstHalfMatchRealTime;
    [CMTableCol] public float secondHalfMatchRealTime;
    [CMTableCol] public float viewportLimitMin;
    [CMTableCol] public float viewportLimitMax;
    [CMTableCol] public float pointTime;
    [CMTableCol] public int emojiCount;
    [CMTableCol] public int celebrateCount;
    [CMTableCol] public string reyunAppKey;
    [CMTableCol] public int yayaAppKey;
    [CMTableCol] public bool yayaIsTest;
    [CMTableCol] public string accountType;
    [CMTableCol] public string payType;
    [CMTableCol] public string talkingDataAppId;
    [CMTableCol] public string officialQQ;
}
