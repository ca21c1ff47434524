/*
 * Exposes static calls for SDK start-up, login, account switching, uploads, payment, device
 * queries and small actions. Each public method calls a private method of the same purpose inside
 * a try/catch. A thrown exception is caught and only its message is written with Debug.LogError,
 * so failures do not reach the caller. No state is kept between calls, and the code imposes no
 * call order.
 */
using UnityEngine;
using System;
public class SDK360Manager {

    #region 360SDK -- ios

    /// <summary>
    /// Every private counterpart has an empty body, and the string-returning ones give back an
    /// empty string, so the public getters below always return an empty string and the catch path
    /// is never taken.
    /// </summary>
    private static void _initSDK() {
    }

    private static void _loginSDK(int debugstate) {
    }

    private static void _loginWeChatSDK() {
    }

    private static void _isWXAppInstalledSDK() {
    }

    private static void _changeAccountSDK() {
    }

    private static void _uploadSDKLogInfo(string json) {
    }

    private static void _uploadCharacterInfo(string json) {
    }

    private static void _payWithUserId(string json) {
    }

    private static void _paySelleTor(string json) {
    }


    private static string _getIDFA() {
        return "";
    }

    private static string _getFCUUID() {
        return "";
    }

    private static void _getAdServcesToken() {
    }

    private static string _getDeviceModel() {
        return "";
    }

    private static string _getDeviceOs() {
        return "";
    }

    private static void _addQQGroup(string groupNum) {
    }

    private static void _downloadNewVersion() {
    }

    /// <summary>
    /// Only the exception message is logged; the stack trace and exception type are dropped, and
    /// the method returns normally.
    /// </summary>
    public static void init() {
        try {
            _initSDK();
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }
    }

    public static void login(int debugstate) {
        try {
            _loginSDK(debugstate);
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }
    }

    public static void loginWeChat() {
        try {
            _loginWeChatSDK();
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }
    }

    public static void isWXAppInstalled() {
        try {
            _isWXAppInstalledSDK();
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }
    }

    public static void changeAccount() {
        try {
            _changeAccountSDK();
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }
    }

    /// <summary>
    /// The json argument is forwarded unchanged, with no parsing or validation here, so a null or
    /// malformed string reaches the private call as given.
    /// </summary>
    public static void uploadSDKLogInfo(string json) {
        try {
            _uploadSDKLogInfo(json);
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }
    }

    public static void uploadCharacterInfo(string json) {
        try {
            _uploadCharacterInfo(json);
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }
    }

    public static void payWithUserId(string json) {
        try {
            _payWithUserId(json);
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }
    }

    public static void paySelleTor(string json) {
        try {
            _paySelleTor(json);
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }
    }





    /// <summary>
    /// str starts as an empty string so that, if the private call throws, the caller still gets an
    /// empty string rather than null.
    /// </summary>
    public static string getIOSIDFA() {
        string str = "";

        try {
            str = _getIDFA();
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }

        return str;
    }

    public static string getIOSFCUUID() {
        string str = "";

        try {
            str = _getFCUUID();
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }

        return str;
    }

    /// <summary>
    /// Unlike the neighbouring getters this returns void, so no token value comes back from this
    /// call.
    /// </summary>
    public static void getIOSAdServcesToken() {
        try {
            _getAdServcesToken();
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }
    }


    public static string getIOSDeviceModel() {
        string str = "";

        try {
            str = _getDeviceModel();
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }

        return str;
    }

    public static string getIOSDeviceOS() {
        string str = "";

        try {
            str = _getDeviceOs();
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }

        return str;
    }

    /// <summary>
    /// groupNum is forwarded unchanged to the private call.
    /// </summary>
    public static void addQQGroupByIOS(string groupNum) {
        try {
            _addQQGroup(groupNum);
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }
    }

    public static void downloadNewVersionByIOS() {
        try {
            _downloadNewVersion();
        } catch (Exception e) {
            Debug.LogError(e.Message);
        }
    }

    #endregion

}
