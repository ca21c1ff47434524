/*
 * A Unity singleton that sends queued server requests one at a time and delivers each reply on the
 * main thread. Update takes the next message from the queue and sends it over a Pomelo socket
 * client or, in Http mode, as a form post from a coroutine. In socket mode a gate connection is
 * made first to look up the connector address, and then each message opens its own connector
 * connection. Payloads are DES-encrypted under one of ten keys, chosen by a random digit that is
 * sent in front of the ciphertext. Client callbacks only set the shared fields (the message's
 * result, currentException_, isError), and Update then runs the action or raises OnError. While
 * isError is set the queue stalls until ResendMessage, TimeOutResendMessage or
 * ClearErrorAndResponseMessage is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using Pomelo.DotNetClient;
using System;

public class CCPomeloManager : MonoBehaviour
{
    /// <summary>
    /// Diagnostic text: the host plus the client's IPV6ServerIP, overwritten on every new
    /// connection.
    /// </summary>
    public string errorLogs = "";

    private const string OBJ_NAME = "_CCPomeloManager";

    private string desIV_ = "00000000"; //加密算法的初始向量
    private string desKeys_ = "DESKEY_"; //加密算法的密钥,及密钥的前缀


    /// <summary>
    /// Raised when a gate connection, connector connection or HTTP post starts for currentMessage_.
    /// </summary>
    public System.Action<CCPomeloMessage> OnRequested;
    /// <summary>
    /// Raised on the main thread after a message completes or its error is cleared.
    /// </summary>
    public System.Action<CCPomeloMessage> OnResponsed;
    public System.Action<CCPomeloMessage> OnResponsedTimeOut;
    /// <summary>
    /// Raised with the message and the exception: from Update for socket clients, or directly from
    /// the HTTP coroutine.
    /// </summary>
    public System.Action<CCPomeloMessage, Exception> OnError;

    private static CCPomeloManager current_;
    /// <summary>
    /// The !current_ test uses Unity's overloaded bool, so a destroyed component also counts as
    /// missing. The object is found by name or created hidden and kept across scene loads. A
    /// component is added whenever the cached reference is missing, even onto an existing object.
    /// </summary>
    public static CCPomeloManager current
    {
        get
        {
            if (null == current_ || !current_)  //custom check for null
            {
                GameObject managerObject = GameObject.Find(OBJ_NAME);
                if (!managerObject)
                {
                    managerObject = new GameObject(OBJ_NAME);
                    managerObject.hideFlags = HideFlags.HideAndDontSave;
                    DontDestroyOnLoad(managerObject);
                }
                current_ = managerObject.AddComponent<CCPomeloManager>();
            }
            return current_;
        }
    }

    /// <summary>
    /// A FIFO that only Update dequeues, and only while not busy.
    /// </summary>
    private Queue<CCPomeloMessage> messageQueue_;

    /// <summary>
    /// The in-flight message; a non-null result on it is the completion signal that Update polls.
    /// </summary>
    private CCPomeloMessage currentMessage_;

    /// <summary>
    /// True from dequeue (or ConnectGate) until the result is delivered or the error is cleared.
    /// </summary>
    public bool busy { get; private set; }

    private Exception currentException_;

    private CCPomeloConfig gateConfig_;
    private CCPomeloConfig connectorConfig_;

    private PomeloAsyncClient pomeloClient_;

    private const float timeOutSeconds = 10f;

    /// <summary>
    /// Volatile because client-thread callbacks set it and Update reads it.
    /// </summary>
    private volatile bool isError = false;

    public bool isConnectGateOK = false;

    public CMDebugState myDebugState;

    /// <summary>
    /// connectorConfig_ stays null here, so Update sends nothing until the gate resolves or
    /// ConnectHttpGate runs.
    /// </summary>
    void Awake()
    {
        gateConfig_ = new CCPomeloConfig();
        messageQueue_ = new Queue<CCPomeloMessage>();
        myDebugState = CMDebugState.ASync;
    }

    /// <summary>
    /// Clearing current_ makes the next access to current build a fresh manager.
    /// </summary>
    void OnDestroy()
    {
        if (pomeloClient_ != null)
            pomeloClient_.disconnect();
        pomeloClient_ = null;
        current_ = null;
    }

    /// <summary>
    /// Http mode skips the gate round-trip: the given address becomes the connector address, which
    /// lets Update start draining the queue.
    /// </summary>
    public void ConnectHttpGate(string host, int port)
    {
        connectorConfig_ = new CCPomeloConfig();
        connectorConfig_.host = host;
        connectorConfig_.port = port;
        isConnectGateOK = true;
    }

    private void sendCurrentHttpMessage()
    {


        invokeRequest();
        StartCoroutine(requestHttpServer());

    }
    
    /// <summary>
    /// Builds the same payload as the socket path: tk when a user exists, and m as the digit plus
    /// the Base64 ciphertext. For example, digit 7 uses key desKeys_ + "7" and gives m = "7" +
    /// cipher. The Ticks query value makes each URL different.
    /// </summary>
    private IEnumerator requestHttpServer()
    {
        SimpleJson.JsonObject msssJson = new SimpleJson.JsonObject();
        if (CMM.current.user != null)
            msssJson["tk"] = CMM.current.user.tk;

        int keyDigit = new System.Random().Next(10);
        string keyis = desKeys_ + keyDigit.ToString();
        msssJson["m"] = keyDigit.ToString() + EncryptDES(currentMessage_.message.ToString(), keyis);
        string stusrl = "http://" + connectorConfig_.host + "/iosCheckHandler8200";

        stusrl = stusrl + "?t=" + System.DateTime.Now.Ticks;
        UnityEngine.Debug.Log("requestHttpServer scurl:" + stusrl);
        // Waits about 0.1 s of unscaled time, counted across frames, so Time.timeScale has no
        // effect on the delay.
        float timeend = 0.1f;
        while (timeend > 0)
        {
            timeend -= Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }
        WWWForm uploadForm = new WWWForm();
        uploadForm.AddField("route", currentMessage_.route);
        uploadForm.AddField("data", msssJson.ToString());
        WWW uploadData = new WWW(stusrl, uploadForm);
        yield return uploadData;
        //当下载成功完成
        if (uploadData.isDone)
        {
            // A transport error sets neither result nor isError, so the message stays busy until
            // TimeOutResendMessage or ClearAllMessage.
            if (uploadData.error == null)
            {
                UnityEngine.Debug.Log(uploadData.text);
                SimpleJson.JsonObject jo = (SimpleJson.JsonObject)SimpleJson.SimpleJson.DeserializeObject(uploadData.text);

                // The error is raised here directly because Update only calls invokeError while a
                // socket client exists.
                if (jo.GetType() == typeof(ExceptionJsonObject))
                {
                    isError = true;
                    currentException_ = ((ExceptionJsonObject)jo).Exception;
                    if (OnError != null)
                    {
                        OnError(currentMessage_, currentException_);
                    }
                    yield break;
                }
                // Any code other than 200 becomes a CCPomeloServerException carrying that code,
                // which ClearErrorAndResponseMessage later reports as errorCode.
                int code = Convert.ToInt32(jo["code"]);
                SimpleJson.JsonObject msg = null;
                if (code == 200)
                {
                    string m = jo["msg"].ToString();
                    msg = DecryptDES(m);
                }
                else
                {
                    string eMsg = string.Format("CCPomeloManager::OnConnectorRequested: jo:{0} currentMessage_:{1}", jo.ToString(), currentMessage_.ToString());
                    isError = true;
                    currentException_ = new CCPomeloServerException(eMsg, code);
                    if (OnError != null)
                    {
                        OnError(currentMessage_, currentException_);
                    }
                    yield break;
                }
                // If decryption yields no JSON object, msg is null and Update keeps the message
                // pending.
                currentMessage_.result = msg;

            }
        }
    }


    /// <summary>
    /// Socket mode chains the calls: connect, then OnGateConnected, then queryEntry, then
    /// OnGateRequest, which stores the connector address. A placeholder message gives OnRequested a
    /// target, and setting its result marks the gate as done.
    /// </summary>
    public void ConnectGate(string host, int port)
    {

        if(myDebugState == CMDebugState.Http)
        {
            ConnectHttpGate(host,port);
            return ;
        }

        isConnectGateOK = false;
        if (currentMessage_ == null)
        {
            currentMessage_ = new CCPomeloMessage();
            currentMessage_.route = "THIS IS NOT ROUTE BUT FOR GATE ONLY";
        }
        

        errorLogs = host + " trans to ipv6 ";
        gateConfig_.host = host;
        gateConfig_.port = port;
        // The client's callbacks run on its own threads and may come before it is stored here, or after a newer client
        // replaced it: both sides hold the lock, and a replaced client's callbacks are dropped (they would act on the
        // newer one). A callback made while the client is being made (a failed connect) is its own.
        lock (this)
        {
            if (pomeloClient_ != null)
                pomeloClient_.disconnect();
            PomeloAsyncClient client = null;
            pomeloClient_ = client = new PomeloAsyncClient(host, port, jo => { lock (this) if (client == null || pomeloClient_ == client) OnGateConnected(jo); }, timeOutSeconds,(Pomelo.DotNetClient.CMDebugState) myDebugState);
        }
        errorLogs += pomeloClient_.IPV6ServerIP;
        invokeRequest();
        // busy lets Update's completion branch finish the placeholder once OnGateRequest sets
        // connectorConfig_ and the result.
        busy = true;
    }
	
	
	
	/// <summary>
	/// Retries with the last gate host and port; the resend paths use it while no connector address
	/// is known.
	/// </summary>
	public void reConnectGate()
    {
        ConnectGate(gateConfig_.host, gateConfig_.port);
    }

    /// <summary>
    /// Takes effect at the next connect, and at once for the per-frame pumping in Update.
    /// </summary>
    public void setUseDebugState(CMDebugState tState)
    {
        myDebugState = tState;
        UnityEngine.Debug.Log("setUseDebugState:" + myDebugState);
    }

    public void Enqueue(CCPomeloMessage msg)
    {
        messageQueue_.Enqueue(msg);
        lastAddedMessage_ = msg;
    }

    /// <summary>
    /// Runs inside the client lambda's lock(this). Monitor locks are re-entrant, so the nested lock
    /// here doesn't deadlock. The device identifier is sent so the gate can pick a connector.
    /// </summary>
    void OnGateConnected(JsonObject jo)
    {

        if (jo.GetType() == typeof(ExceptionJsonObject))
        {
            currentException_ = ((ExceptionJsonObject)jo).Exception;
            isError = true;
            Debug.Log("OnGateConnected Err:" + currentException_.ToString());
            return;
        }

        JsonObject jod = new JsonObject();
        jod["uid"] = CMM.current.deviceUniqueIdentifier;
        
        // Capturing client makes a reply from a replaced client get dropped.
        lock (this) { PomeloAsyncClient client = pomeloClient_; client.request("gate.gateHandler.queryEntry", jod, r => { lock (this) if (pomeloClient_ == client) OnGateRequest(r); }); }
    }

    /// <summary>
    /// Each message gets its own connector connection; once it connects, the encrypted payload is
    /// sent on the message's route and the reply goes to OnConnectorRequested.
    /// </summary>
    void OnConnectorConnected(JsonObject jo)
    {
        if (jo.GetType() == typeof(ExceptionJsonObject))
        {
            currentException_ = ((ExceptionJsonObject)jo).Exception;
            isError = true;
            return;
        }
        SimpleJson.JsonObject msssJson = new SimpleJson.JsonObject();
        if (CMM.current.user != null)
            msssJson["tk"] = CMM.current.user.tk;

        int keyDigit = new System.Random().Next(10);
        string keyis = desKeys_ + keyDigit.ToString();

        msssJson["m"] = keyDigit.ToString() + EncryptDES(currentMessage_.message.ToString(), keyis);
        lock (this) { PomeloAsyncClient client = pomeloClient_; client.request(currentMessage_.route, msssJson
            , r => { lock (this) if (pomeloClient_ == client) OnConnectorRequested(r); }); }
    }

    /// <summary>
    /// connectorConfig_ is set before the result so that Update's connectorConfig_ != null guard
    /// holds when it sees completion. The gate client is then closed, since messages open their own
    /// connector connections.
    /// </summary>
    void OnGateRequest(JsonObject jo)
    {
        
        if (jo.GetType() == typeof(ExceptionJsonObject))
        {
            currentException_ = ((ExceptionJsonObject)jo).Exception;
            isError = true;
            Debug.Log("OnGateRequest Err:" + currentException_.ToString());
            return;
        }
        
        int code = Convert.ToInt32(jo["code"]);
        if (code == 200)
        {
            connectorConfig_ = new CCPomeloConfig();
            connectorConfig_.host = Convert.ToString(jo["host"]);
            connectorConfig_.port = Convert.ToInt32(jo["port"]);
        }
        else
        {
            currentException_ = new CCPomeloServerException("connecting gate has some error");
            isError = true;
            return;
        }
        
        pomeloClient_.disconnect();
        pomeloClient_ = null;
        isConnectGateOK = true;
        currentMessage_.result = new SimpleJson.JsonObject();
        currentMessage_.result["connect gate"] = true;
    }

    /// <summary>
    /// The first character is the key digit and the rest is Base64. For example "3…" is decrypted
    /// under desKeys_ + "3". If the text isn't a JSON object, the result is null. On a decrypt
    /// failure the inner call returns the ciphertext itself, which is then parsed.
    /// </summary>
    [IFix.Core.IDTag(1)]
    private SimpleJson.JsonObject DecryptDES(string msg)
    {
        string keyDigit = msg.Substring(0, 1); //随机加密 key的倒数第二位 数字
        string key = desKeys_ + keyDigit;
        string msgs = msg.Substring(1);
        object o;
        if (SimpleJson.SimpleJson.TryDeserializeObject(DecryptDES(msgs, key), out o))
        {
            return o as SimpleJson.JsonObject;
        }
        return null;
    }

    /// <summary>
    /// Key and IV strings are used as their UTF-8 bytes. If DES rejects them, or anything else
    /// throws, the catch returns the plaintext unchanged. The output is Base64.
    /// </summary>
    private string EncryptDES(string encryptString, string encryptKey)
    {
        try
        {
            byte[] bkey = System.Text.Encoding.UTF8.GetBytes(encryptKey);
            byte[] bIV = System.Text.Encoding.UTF8.GetBytes(desIV_);
            byte[] bencryptString = System.Text.Encoding.UTF8.GetBytes(encryptString);
            using (System.Security.Cryptography.DESCryptoServiceProvider desCSP = new System.Security.Cryptography.DESCryptoServiceProvider())
            {
                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                {
                    using (System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, desCSP.CreateEncryptor(bkey, bIV), System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(bencryptString, 0, bencryptString.Length);
                        // Writes the final padded block before the MemoryStream is read.
                        cryptoStream.FlushFinalBlock();
                        var result = System.Convert.ToBase64String(memoryStream.ToArray());
                        cryptoStream.Close();
                        memoryStream.Close();
                        return result;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.Log(String.Format("CCPomeloManager::EncryptDES: {0}", ex.ToString()));
            return encryptString;
        }
    }

    /// <summary>
    /// The inverse of EncryptDES: Base64-decode, decrypt with the same IV, then UTF-8-decode. Bad
    /// Base64, a wrong key or bad padding throws, and the input is returned as is.
    /// </summary>
    [IFix.Core.IDTag(0)]
    private string DecryptDES(string decryptString, string decryptKey)
    {
        try
        {
            byte[] bkey = System.Text.Encoding.UTF8.GetBytes(decryptKey);
            byte[] bIV = System.Text.Encoding.UTF8.GetBytes(desIV_);
            byte[] bdecryptString = System.Convert.FromBase64String(decryptString);

            using (System.Security.Cryptography.DESCryptoServiceProvider desCSP = new System.Security.Cryptography.DESCryptoServiceProvider())
            {
                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                {
                    using (System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, desCSP.CreateDecryptor(bkey, bIV), System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(bdecryptString, 0, bdecryptString.Length);
                        cryptoStream.FlushFinalBlock();
                        var result = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
                        cryptoStream.Close();
                        memoryStream.Close();
                        return result;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.Log(String.Format("CCPomeloManager::DecryptDES: {0}", ex.ToString()));
            return decryptString;
        }
    }

    /// <summary>
    /// Matches the HTTP reply handling, but also closes this message's connection before storing
    /// the result that Update polls for.
    /// </summary>
    void OnConnectorRequested(JsonObject jo)
    {
        if (jo.GetType() == typeof(ExceptionJsonObject))
        {
            currentException_ = ((ExceptionJsonObject)jo).Exception;
            isError = true;
            return;
        }
        int code = Convert.ToInt32(jo["code"]);
        SimpleJson.JsonObject msg = null;
        if (code == 200)
        {
            string m = jo["msg"].ToString();
            msg = DecryptDES(m);
        }
        else
        {
            string eMsg = string.Format("CCPomeloManager::OnConnectorRequested: jo:{0} currentMessage_:{1}", jo.ToString(), currentMessage_.ToString());
            currentException_ = new CCPomeloServerException(eMsg, code);
            isError = true;
            return;
        }
        pomeloClient_.disconnect();
        pomeloClient_ = null;
        currentMessage_.result = msg;

    }

    /// <summary>
    /// Acts only on an error during an active request. With a connector address the current message
    /// is sent again; without one the gate is retried. Clearing isError lets Update resume.
    /// </summary>
    public void ResendMessage()
    {
        if (isError && busy)
        {
            if (connectorConfig_ != null)
            {
                isError = false;
                if (currentMessage_ != null)
                {
                    sendCurrentMessage();
                }
            }
            else
            {
                isError = false;
                reConnectGate();
            }
        }
    }

    /// <summary>
    /// Gives up on the failed message: its action receives {"errorCode": n}, where n is the
    /// server's code or 0 for other exceptions. For example, a server code of 500 gives errorCode
    /// 500. OnResponsed then fires and the queue resumes.
    /// </summary>
    public void ClearErrorAndResponseMessage()
    {
        if (isError && busy)
        {
            isError = false;
            busy = false;
            if (currentMessage_.action != null)
            {
                CCPomeloServerException serverException = currentException_ as CCPomeloServerException;
                int errCode = serverException != null ? serverException.Code : 0;
                var res = new SimpleJson.JsonObject();
                res["errorCode"] = errCode;
                currentMessage_.result = res;
                currentMessage_.action(res);
            }
            invokeResponse();
            currentMessage_ = null;
        }
    }

    /// <summary>
    /// Ignores isError and resends only messages with an action, so the gate placeholder goes
    /// through reConnectGate.
    /// </summary>
    public void TimeOutResendMessage()
    {
        if (busy)
        {
            if (connectorConfig_ != null)
            {
                if (currentMessage_ != null && currentMessage_.action != null)
                {
                    sendCurrentMessage();
                }
            }
            else
            {
                reConnectGate();
            }
        }
    }

    /// <summary>
    /// Drops the queue and the in-flight message but leaves any open client connected.
    /// </summary>
    public void ClearAllMessage()
    {
        isError = false;
        busy = false;
        currentMessage_ = null;
        messageQueue_.Clear();
    }

    /// <summary>
    /// Replaces any existing client with a new connector connection whose connect callback goes to
    /// OnConnectorConnected.
    /// </summary>
    private void sendCurrentMessage()
    {
        if (myDebugState == CMDebugState.Http)
        {
            sendCurrentHttpMessage();
            return;
        }

        errorLogs = connectorConfig_.host + " trans to ipv6 ";
        lock (this)
        {
            if (pomeloClient_ != null)
                pomeloClient_.disconnect();
            PomeloAsyncClient client = null;
            pomeloClient_ = client = new PomeloAsyncClient(connectorConfig_.host, connectorConfig_.port, jo => { lock (this) if (client == null || pomeloClient_ == client) OnConnectorConnected(jo); }, timeOutSeconds,(Pomelo.DotNetClient.CMDebugState) myDebugState);
        }
        errorLogs += pomeloClient_.IPV6ServerIP;
        invokeRequest();
    }

    private void invokeRequest()
    {

        if (OnRequested != null)
        {
            OnRequested(currentMessage_);
        }
    }

    private void invokeResponse()
    {
        if (OnResponsed != null)
        {
            OnResponsed(currentMessage_);
        }
    }

    /// <summary>
    /// Nulling the client first means Update's isError &amp;&amp; pomeloClient_ != null branch
    /// fires once per error.
    /// </summary>
    private void invokeError()
    {
        
        pomeloClient_.disconnect();
        pomeloClient_ = null;
        if (OnError != null)
        {
            OnError(currentMessage_, currentException_);
        }
    }

    private CCPomeloMessage lastAddedMessage_;

    /// <summary>
    /// Runs every frame on the main thread. It delivers a finished result to the action and
    /// OnResponsed, sends the next queued message when idle, and reports socket errors.
    /// </summary>
    void Update()
    {
        if (!isError && connectorConfig_ != null)
        {
            if (busy)
            {
                if (currentMessage_ != null && currentMessage_.result != null)
                {
                    if (currentMessage_.action != null)
                    {
                        currentMessage_.action(currentMessage_.result);
                    }
                    busy = false;
                    invokeResponse();
                    currentMessage_ = null;
                }
            }
            else
            {
                if (messageQueue_.Count > 0)
                {
                    currentMessage_ = messageQueue_.Dequeue();
                    sendCurrentMessage();
                    busy = true;
                }
            }
        }
        else if (isError && pomeloClient_ != null)
        {
            invokeError();
        }
        // In Sync and Cpp modes the client is driven from here each frame through startRec or
        // startCPPRec.
        if (myDebugState == CMDebugState.Sync && pomeloClient_ != null)
        {
            pomeloClient_.startRec();
        }

        if(myDebugState == CMDebugState.Cpp && pomeloClient_ != null)
        {
            pomeloClient_.startCPPRec();
        }
    }
}


/// <summary>
/// One request: route and message are sent, and action is called on the main thread with result or
/// an error object. result becoming non-null marks it done.
/// </summary>
public sealed class CCPomeloMessage
{
    public string route;
    public SimpleJson.JsonObject message;
    public System.Action<SimpleJson.JsonObject> action;
    public SimpleJson.JsonObject result;

    /// <summary>
    /// Used in error text; the output also ends with "]".
    /// </summary>
    public override string ToString()
    {
        return "CCPomeloMessage :: rount:" + route + " message:" + (message == null ? "null" : message.ToString())
            + " action:" + (action == null ? "null" : action.ToString())
            + " result:" + (result == null ? "null" : result.ToString()) + "]";
    }

	
	
}


/// <summary>
/// Code stays 0 unless the code-taking constructor is used, and 0 is what
/// ClearErrorAndResponseMessage reports for non-server failures.
/// </summary>
public class CCPomeloServerException : Exception
{
    public int Code { get; private set; }

    public CCPomeloServerException()
        : base("The server response and error!")
    {

    }
    public CCPomeloServerException(string msg)
        : base(msg)
    {

    }
    public CCPomeloServerException(string msg, int code)
        : base(msg)
    {
        Code = code;
    }
}
