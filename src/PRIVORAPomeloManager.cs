/*
 * Sends the game's requests to the server one at a time and delivers answers and pushes on the
 * main thread. ConnectGate asks the gate server for a connector address, and Update then opens the
 * connector. Once it is connected, Update takes queued messages one by one, seals each with DES,
 * sends it and calls the message's action when a result arrives. A failure sets isError, is
 * reported once through OnError and halts the queue until ResendMessage,
 * ClearErrorAndResponseMessage or ClearAllMessage. Client callbacks only set flags, fill results
 * or queue pushes; Update acts on them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using PRIVORA.Pomelo.DotNetClient;
using System;

/// <summary>
/// Connection to the PRIVORA game server. Unlike CCPomeloManager it keeps one connection to the
/// connector open, sends the queued requests over it one at a time, and hands the messages the
/// server pushes to the handlers registered with on(). Client callbacks may run on a receive
/// thread, so they only set fields; Update delivers results, pushes and errors on the main thread.
/// </summary>
public class PRIVORAPomeloManager : MonoBehaviour
{
    private const string OBJ_NAME = "_PRIVORAPomeloManager";
    /// <summary>
    /// The gate message never goes out on this route; it stands for the gate step as
    /// currentMessage_, so the usual busy and result handling finishes it.
    /// </summary>
    private const string GATE_ROUTE = "THIS IS NOT ROUTE BUT FOR GATE ONLY";

    private string desIV_ = "00000000"; //加密算法的初始向量
    private string desKeys_ = "DESKEY_"; //加密算法的密钥,及密钥的前缀

    public Action<PRIVORAPomeloMessage> OnRequested;
    public Action<PRIVORAPomeloMessage> OnResponsed;
    public Action<PRIVORAPomeloMessage, Exception> OnError;
    /// <summary>
    /// Raised when the connection to the connector is lost without DisconnectByManual.
    /// </summary>
    public Action<PRIVORAPomeloMessage> onDisconnect;
    /// <summary>
    /// Raised when the game comes back from the background and the connection is still open.
    /// </summary>
    public Action<PRIVORAPomeloMessage> OnCheckConnected;

    private static PRIVORAPomeloManager current_;
    public static PRIVORAPomeloManager current
    {
        get
        {
            // !current_ also catches a component Unity has destroyed; a missing object is created
            // hidden and kept across scene loads.
            if (null == current_ || !current_)
            {
                GameObject managerObject = GameObject.Find(OBJ_NAME);
                if (!managerObject)
                {
                    managerObject = new GameObject(OBJ_NAME);
                    managerObject.hideFlags = HideFlags.HideAndDontSave;
                    DontDestroyOnLoad(managerObject);
                }
                current_ = managerObject.AddComponent<PRIVORAPomeloManager>();
            }
            return current_;
        }
    }

    private Queue<PRIVORAPomeloMessage> messageQueue_;
    private List<PRIVORAPomeloMessage> backupMessages_;
    /// <summary>
    /// currentMessage_ is the one request in flight; busy stays true from sending until its result
    /// is delivered or its error is cleared.
    /// </summary>
    private PRIVORAPomeloMessage currentMessage_;
    private PRIVORAPomeloMessage gateMessage_;

    public bool busy { get; private set; }

    private Exception currentException_;
    /// <summary>
    /// These flags are volatile because client callbacks, which may run off the main thread, write
    /// them and Update reads them. errorPending_ makes OnError fire once per failure, while isError
    /// keeps holding the queue.
    /// </summary>
    private volatile bool isError = false;
    private volatile bool errorPending_ = false;
    private volatile Exception lostReason_;
    private volatile bool gateAnswered_ = false;

    private PRIVORAPomeloConfig gateConfig_;
    private PRIVORAPomeloConfig connectorConfig_;

    private PomeloAsyncClient pomeloClient_;
    private volatile bool connected_ = false;
    /// <summary>
    /// Each route is hooked only once per client; closeClient empties the set so the next client
    /// hooks them all again.
    /// </summary>
    private HashSet<string> clientRoutes_;

    private Dictionary<string, Action<JsonObject>> pushHandlers_;
    private Queue<KeyValuePair<string, JsonObject>> pushQueue_;

    private const float timeOutSeconds = 10f;

    public volatile bool isConnectGateOK = false;

    public CMDebugState myDebugState;

    void Awake()
    {
        // gateConfig_ is created once and reused, so ResendMessage can always read the last gate
        // host and port.
        gateConfig_ = new PRIVORAPomeloConfig();
        messageQueue_ = new Queue<PRIVORAPomeloMessage>();
        backupMessages_ = new List<PRIVORAPomeloMessage>();
        pushHandlers_ = new Dictionary<string, Action<JsonObject>>();
        pushQueue_ = new Queue<KeyValuePair<string, JsonObject>>();
        clientRoutes_ = new HashSet<string>();
        myDebugState = CMDebugState.ASync;
    }

    void OnDestroy()
    {
        closeClient();
        // Clearing current_ lets the next access to current build a new manager.
        current_ = null;
    }

    public void setUseDebugState(CMDebugState tState)
    {
        myDebugState = tState;
        Debug.Log("setUseDebugState:" + myDebugState);
    }

    /// <summary>
    /// Asks the gate for the connector, then opens the connection to it. isConnectGateOK turns true
    /// once that connection is open (at once in Http mode, which has no connection).
    /// </summary>
    public void ConnectGate(string host, int port)
    {
        // Http mode has no socket: the given address is used as the connector directly, and
        // sendCurrentMessage posts each request instead.
        if (myDebugState == CMDebugState.Http)
        {
            connectorConfig_ = new PRIVORAPomeloConfig();
            connectorConfig_.host = host;
            connectorConfig_.port = port;
            isConnectGateOK = true;
            return;
        }

        isConnectGateOK = false;
        isError = false;
        errorPending_ = false;
        // With connectorConfig_ cleared, Update takes no queued messages until the gate supplies a
        // new connector.
        connectorConfig_ = null;
        gateMessage_ = new PRIVORAPomeloMessage();
        gateMessage_.route = GATE_ROUTE;
        // A request still in flight stays current; it is sent once the new connector connects, and
        // the gate step then ends without a result of its own.
        if (currentMessage_ == null)
        {
            currentMessage_ = gateMessage_;
        }
        gateConfig_.host = host;
        gateConfig_.port = port;
        closeClient();
        // The mode is cast between the two CMDebugState enums, so their values must stay in step.
        pomeloClient_ = new PomeloAsyncClient(host, port, OnGateConnected, timeOutSeconds, (PRIVORA.Pomelo.DotNetClient.CMDebugState)myDebugState);
        invokeRequest();
        busy = true;
    }

    public void Enqueue(PRIVORAPomeloMessage msg)
    {
        messageQueue_.Enqueue(msg);
    }

    /// <summary>
    /// Registers the handler for the messages the server pushes on route. A handler registered
    /// again for the same route replaces the old one.
    /// </summary>
    public void on(string route, Action<JsonObject> handler)
    {
        // A handler registered before any client exists is hooked up when openConnector creates
        // one.
        pushHandlers_[route] = handler;
        if (pomeloClient_ != null)
        {
            listen(pomeloClient_, route);
        }
    }

    /// <summary>
    /// Opens a pushed message {"msg":{"code":200,"msg":key+DES}}; null if it carries an error code
    /// or no body.
    /// </summary>
    public JsonObject decrypt(JsonObject data)
    {
        // For example, {"msg":{"code":200,"msg":"3..."}} is decrypted with desKeys_ followed by
        // "3"; any other code, a missing key or a null body gives null.
        if (data == null || !data.ContainsKey("msg"))
        {
            return null;
        }
        JsonObject body = data["msg"] as JsonObject;
        if (body == null || !body.ContainsKey("code") || Convert.ToInt32(body["code"]) != 200 || body["msg"] == null)
        {
            return null;
        }
        return DecryptDES(body["msg"].ToString());
    }

    public void ResendMessage()
    {
        // Does nothing unless a failure is waiting. With a connector known, the current message is
        // sent again and the client is reopened if it was dropped; otherwise the gate step reruns
        // from the start.
        if (isError && busy)
        {
            isError = false;
            errorPending_ = false;
            if (connectorConfig_ != null)
            {
                if (currentMessage_ != null)
                {
                    sendCurrentMessage();
                }
            }
            else
            {
                ConnectGate(gateConfig_.host, gateConfig_.port);
            }
        }
    }

    /// <summary>
    /// Gives up the failed request: its owner receives {"errorCode":code}.
    /// </summary>
    public void ClearErrorAndResponseMessage()
    {
        if (isError && busy)
        {
            isError = false;
            errorPending_ = false;
            busy = false;
            if (currentMessage_ != null && currentMessage_.action != null)
            {
                PRIVORAPomeloServerException serverException = currentException_ as PRIVORAPomeloServerException;
                // errorCode is the server exception's Code, or 0 when the failure was not a server
                // exception, such as a socket error.
                int errCode = serverException != null ? serverException.Code : 0;
                var res = new JsonObject();
                res["errorCode"] = errCode;
                currentMessage_.result = res;
                currentMessage_.action(res);
            }
            // OnResponsed gets the failed message before currentMessage_ is cleared, and the queue
            // moves on at the next Update.
            invokeResponse();
            currentMessage_ = null;
        }
    }

    public void ClearAllMessage()
    {
        isError = false;
        errorPending_ = false;
        busy = false;
        currentMessage_ = null;
        // Queued messages are dropped without their actions being called.
        messageQueue_.Clear();
    }

    /// <summary>
    /// Keeps the unanswered request and the queued ones for resumeMessage, then clears them.
    /// </summary>
    public void BackupAndClearAllMessage()
    {
        // The gate message and an already answered message are not kept; only requests still
        // waiting go into the backup, ahead of the queued ones.
        if (currentMessage_ != null && currentMessage_ != gateMessage_ && currentMessage_.result == null)
        {
            backupMessages_.Add(currentMessage_);
        }
        backupMessages_.AddRange(messageQueue_);
        ClearAllMessage();
    }

    /// <summary>
    /// Puts the messages kept by BackupAndClearAllMessage back in front of the queue.
    /// </summary>
    public void resumeMessage()
    {
        if (backupMessages_.Count == 0)
        {
            return;
        }
        // Kept messages go first in their old order, then whatever was queued since: kept [A, B]
        // and queued [C] give [A, B, C].
        var queue = new Queue<PRIVORAPomeloMessage>(backupMessages_);
        foreach (var msg in messageQueue_)
        {
            queue.Enqueue(msg);
        }
        messageQueue_ = queue;
        backupMessages_.Clear();
    }

    /// <summary>
    /// Drops the connection; the next request opens a new one to the same connector.
    /// </summary>
    public void resetPomeloClient()
    {
        // connectorConfig_ is kept, so sendCurrentMessage finds no client and opens a fresh one to
        // the same address.
        closeClient();
        isError = false;
        errorPending_ = false;
        lostReason_ = null;
    }

    /// <summary>
    /// Closes the connection on purpose (leaving the game): no disconnect is reported, and nothing
    /// is sent until ConnectGate is called again.
    /// </summary>
    public void DisconnectByManual()
    {
        closeClient();
        isError = false;
        errorPending_ = false;
        lostReason_ = null;
        isConnectGateOK = false;
        // With connectorConfig_ null, Update no longer takes messages from the queue.
        connectorConfig_ = null;
    }

    public void stopHeartBeatTest()
    {
        if (pomeloClient_ != null)
        {
            pomeloClient_.stopHeartBeatTest();
        }
    }

    void OnApplicationPause(bool pause)
    {
        // Fires only on resume, and only while a connected client exists and a listener is set.
        if (!pause && pomeloClient_ != null && connected_ && OnCheckConnected != null)
        {
            OnCheckConnected(currentMessage_);
        }
    }

    void OnGateConnected(JsonObject jo)
    {
        // Gate failures go through fail so that Update reports them; Update drops the client for
        // any failure that is not a PRIVORAPomeloServerException.
        if (jo.GetType() == typeof(ExceptionJsonObject))
        {
            fail(((ExceptionJsonObject)jo).Exception);
            return;
        }
        JsonObject jod = new JsonObject();
        // The gate is asked for an entry keyed by the device's unique id.
        jod["uid"] = CMM.current.deviceUniqueIdentifier;
        pomeloClient_.request("gate.gateHandler.queryEntry", jod, OnGateRequest);
    }

    void OnGateRequest(JsonObject jo)
    {
        if (jo.GetType() == typeof(ExceptionJsonObject))
        {
            fail(((ExceptionJsonObject)jo).Exception);
            return;
        }
        if (Convert.ToInt32(jo["code"]) != 200)
        {
            fail(new PRIVORAPomeloServerException("connecting gate has some error"));
            return;
        }
        var config = new PRIVORAPomeloConfig();
        config.host = Convert.ToString(jo["host"]);
        config.port = Convert.ToInt32(jo["port"]);
        // connectorConfig_ is set before gateAnswered_, so Update always finds an address when it
        // sees the flag.
        connectorConfig_ = config;
        // The connector is opened by Update, on the main thread.
        gateAnswered_ = true;
    }

    /// <summary>
    /// Every registered push route is listened to before the connection opens, so no push sent
    /// right after the handshake is missed.
    /// </summary>
    private void openConnector()
    {
        // closeClient here also drops the gate client and clears clientRoutes_, so every route is
        // hooked again on the new client.
        closeClient();
        var client = new PomeloAsyncClient(connectorConfig_.host, connectorConfig_.port, OnConnectorConnected, timeOutSeconds, (PRIVORA.Pomelo.DotNetClient.CMDebugState)myDebugState);
        // Only the connector client reports lost connections; the gate client has no disconnected
        // handler.
        client.disconnected += onConnectionLost;
        pomeloClient_ = client;
        foreach (var route in pushHandlers_.Keys)
        {
            listen(client, route);
        }
    }

    private void fail(Exception ex)
    {
        currentException_ = ex;
        isError = true;
        errorPending_ = true;
    }

    /// <summary>
    /// The connector is open: the gate step completes, or the request that waited for the
    /// connection goes out.
    /// </summary>
    void OnConnectorConnected(JsonObject jo)
    {
        if (jo.GetType() == typeof(ExceptionJsonObject))
        {
            fail(((ExceptionJsonObject)jo).Exception);
            return;
        }
        connected_ = true;
        isConnectGateOK = true;
        // Giving the gate message a result lets Update finish the gate step like any request. A
        // real message without a result was waiting for this connection and goes out now.
        PRIVORAPomeloMessage msg = currentMessage_;
        if (msg == null)
        {
            return;
        }
        if (msg == gateMessage_)
        {
            var res = new JsonObject();
            res["connect gate"] = true;
            msg.result = res;
        }
        else if (msg.result == null)
        {
            sendRequest(msg);
        }
    }

    private void onConnectionLost(Exception reason)
    {
        // A null reason is replaced so that Update, which checks for non-null, still reports the
        // loss.
        lostReason_ = reason ?? new System.Net.Sockets.SocketException();
    }

    private void listen(PomeloAsyncClient client, string route)
    {
        if (clientRoutes_.Add(route))
        {
            // Each listener captures its own route; pushes are queued under the lock and handled
            // by dispatchPushes in Update.
            client.on(route, (JsonObject jo) =>
            {
                lock (pushQueue_)
                {
                    pushQueue_.Enqueue(new KeyValuePair<string, JsonObject>(route, jo));
                }
            });
        }
    }

    private void sendCurrentMessage()
    {
        invokeRequest();
        // OnRequested fires on every send, resends included.
        if (myDebugState == CMDebugState.Http)
        {
            StartCoroutine(requestHttpServer(currentMessage_));
            return;
        }
        if (pomeloClient_ != null && connected_)
        {
            sendRequest(currentMessage_);
        }
        else
        {
            // Without a connected client the request waits; OnConnectorConnected sends it once the
            // new connection is up.
            openConnector();
        }
    }

    /// <summary>
    /// The request body is {"tk":token,"m":key+DES(message)}; the answer is {"code","msg"} with the
    /// reply sealed the same way.
    /// </summary>
    private JsonObject seal(PRIVORAPomeloMessage msg)
    {
        JsonObject sealedMsg = new JsonObject();
        if (CMM.current.user != null)
            sealedMsg["tk"] = CMM.current.user.tk;
        // DES takes an eight-byte key, so desKeys_ plus one digit must come to eight UTF-8 bytes.
        // The digit, 0 to 9, prefixes the ciphertext so the reader knows the key: digit 7 gives
        // "7" followed by Base64 text encrypted with desKeys_ followed by "7".
        int key1 = new System.Random().Next(10);
        sealedMsg["m"] = key1.ToString() + EncryptDES(msg.message.ToString(), desKeys_ + key1.ToString());
        return sealedMsg;
    }

    private void sendRequest(PRIVORAPomeloMessage msg)
    {
        // The callback captures msg, so the answer is matched to the request actually sent even if
        // currentMessage_ has changed since.
        pomeloClient_.request(msg.route, seal(msg), (JsonObject jo) => OnConnectorRequested(msg, jo));
    }

    void OnConnectorRequested(PRIVORAPomeloMessage msg, JsonObject jo)
    {
        if (jo.GetType() == typeof(ExceptionJsonObject))
        {
            // A request fails this way only when the connection is gone; the request stays
            // pending and the loss is reported.
            onConnectionLost(((ExceptionJsonObject)jo).Exception);
            return;
        }
        receive(msg, jo);
    }

    private void receive(PRIVORAPomeloMessage msg, JsonObject jo)
    {
        // Any code other than 200 becomes a server exception carrying that code, which
        // ClearErrorAndResponseMessage later passes on as errorCode.
        int code = Convert.ToInt32(jo["code"]);
        if (code == 200)
        {
            msg.result = DecryptDES(jo["msg"].ToString());
        }
        else
        {
            string eMsg = string.Format("PRIVORAPomeloManager::OnConnectorRequested: jo:{0} currentMessage_:{1}", jo.ToString(), msg.ToString());
            fail(new PRIVORAPomeloServerException(eMsg, code));
        }
    }

    /// <summary>
    /// Http mode: the sealed request is posted to http://host/iosCheckHandler8200 with the form
    /// fields route and data.
    /// </summary>
    private IEnumerator requestHttpServer(PRIVORAPomeloMessage msg)
    {
        // The tick count makes every request URL different.
        string url = "http://" + connectorConfig_.host + "/iosCheckHandler8200?t=" + DateTime.Now.Ticks;
        WWWForm uploadForm = new WWWForm();
        uploadForm.AddField("route", msg.route);
        uploadForm.AddField("data", seal(msg).ToString());
        WWW uploadData = new WWW(url, uploadForm);
        yield return uploadData;
        // A reply for a message that was cleared or replaced during the wait is dropped.
        if (msg != currentMessage_)
        {
            yield break;
        }
        if (uploadData.error != null)
        {
            fail(new System.Net.WebException(uploadData.error));
            yield break;
        }
        JsonObject jo = SimpleJson.SimpleJson.DeserializeObject(uploadData.text) as JsonObject;
        if (jo == null)
        {
            fail(new PRIVORAPomeloServerException("bad reply: " + uploadData.text));
            yield break;
        }
        receive(msg, jo);
    }

    private void closeClient()
    {
        connected_ = false;
        clientRoutes_.Clear();
        if (pomeloClient_ != null)
        {
            // disconnected is unhooked first, so the closing client's disconnect event does not
            // report a lost connection.
            pomeloClient_.disconnected -= onConnectionLost;
            pomeloClient_.disconnect();
        }
        pomeloClient_ = null;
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

    void Update()
    {
        // A lost connection is handled here on the main thread: the client is closed and
        // onDisconnect gets the request that was in flight, which stays current and unanswered.
        if (lostReason_ != null)
        {
            Debug.Log("PRIVORAPomeloManager::lost connection: " + lostReason_.ToString());
            lostReason_ = null;
            closeClient();
            if (onDisconnect != null)
            {
                onDisconnect(currentMessage_);
            }
        }

        if (gateAnswered_)
        {
            gateAnswered_ = false;
            openConnector();
        }
        dispatchPushes();

        if (isError)
        {
            if (errorPending_)
            {
                errorPending_ = false;
                if (!(currentException_ is PRIVORAPomeloServerException))
                {
                    // The connection never opened, so it is dropped; a resend opens a new one.
                    closeClient();
                }
                if (OnError != null)
                {
                    OnError(currentMessage_, currentException_);
                }
            }
        }
        else if (connectorConfig_ != null)
        {
            // At most one step per frame: either a finished request is delivered or the next
            // queued one starts, and nothing is dequeued while another message is busy.
            if (busy)
            {
                if (currentMessage_ != null && currentMessage_.result != null)
                {
                    if (currentMessage_.action != null)
                    {
                        // The action runs before busy is cleared and OnResponsed fires, so a
                        // request the action enqueues waits for the next frame.
                        currentMessage_.action(currentMessage_.result);
                    }
                    busy = false;
                    invokeResponse();
                    currentMessage_ = null;
                }
            }
            else if (messageQueue_.Count > 0)
            {
                currentMessage_ = messageQueue_.Dequeue();
                busy = true;
                sendCurrentMessage();
            }
        }

        // In Sync and Cpp modes the client is pumped for received data every frame.
        if (myDebugState == CMDebugState.Sync && pomeloClient_ != null)
        {
            pomeloClient_.startRec();
        }
        if (myDebugState == CMDebugState.Cpp && pomeloClient_ != null)
        {
            pomeloClient_.startCPPRec();
        }
    }

    private void dispatchPushes()
    {
        while (true)
        {
            KeyValuePair<string, JsonObject> push;
            // The lock covers only the dequeue, so handlers run outside it and a push arriving
            // meanwhile is simply queued. Pushes with no handler are dropped.
            lock (pushQueue_)
            {
                if (pushQueue_.Count == 0)
                {
                    return;
                }
                push = pushQueue_.Dequeue();
            }
            Action<JsonObject> handler;
            if (pushHandlers_.TryGetValue(push.Key, out handler) && handler != null)
            {
                handler(push.Value);
            }
        }
    }

    private JsonObject DecryptDES(string msg)
    {
        // The first character selects the key the sender used, and the rest is Base64 ciphertext;
        // a reply that does not parse as a JSON object gives null.
        string key = desKeys_ + msg.Substring(0, 1);
        object o;
        if (SimpleJson.SimpleJson.TryDeserializeObject(DecryptDES(msg.Substring(1), key), out o))
        {
            return o as JsonObject;
        }
        return null;
    }

    private string EncryptDES(string encryptString, string encryptKey)
    {
        try
        {
            byte[] bkey = System.Text.Encoding.UTF8.GetBytes(encryptKey);
            byte[] bIV = System.Text.Encoding.UTF8.GetBytes(desIV_);
            byte[] bencryptString = System.Text.Encoding.UTF8.GetBytes(encryptString);
            using (var desCSP = new System.Security.Cryptography.DESCryptoServiceProvider())
            using (var memoryStream = new System.IO.MemoryStream())
            using (var cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, desCSP.CreateEncryptor(bkey, bIV), System.Security.Cryptography.CryptoStreamMode.Write))
            {
                cryptoStream.Write(bencryptString, 0, bencryptString.Length);
                // FlushFinalBlock writes the last padded block; without it the output would be cut
                // short.
                cryptoStream.FlushFinalBlock();
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }
        catch (Exception ex)
        {
            Debug.Log(string.Format("PRIVORAPomeloManager::EncryptDES: {0}", ex.ToString()));
            return encryptString;
        }
    }

    private string DecryptDES(string decryptString, string decryptKey)
    {
        try
        {
            byte[] bkey = System.Text.Encoding.UTF8.GetBytes(decryptKey);
            byte[] bIV = System.Text.Encoding.UTF8.GetBytes(desIV_);
            // The input must be Base64; anything else throws and lands in the catch.
            byte[] bdecryptString = Convert.FromBase64String(decryptString);
            using (var desCSP = new System.Security.Cryptography.DESCryptoServiceProvider())
            using (var memoryStream = new System.IO.MemoryStream())
            using (var cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, desCSP.CreateDecryptor(bkey, bIV), System.Security.Cryptography.CryptoStreamMode.Write))
            {
                cryptoStream.Write(bdecryptString, 0, bdecryptString.Length);
                cryptoStream.FlushFinalBlock();
                return System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }
        catch (Exception ex)
        {
            Debug.Log(string.Format("PRIVORAPomeloManager::DecryptDES: {0}", ex.ToString()));
            return decryptString;
        }
    }
}
