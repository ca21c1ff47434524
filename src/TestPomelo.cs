/*
 * A debug MonoBehaviour that draws four immediate-mode buttons to exercise the server connection
 * by hand. They connect to the gate, send the connector entry request, send the game entry
 * request, and register a handler for the "pomeloPushInfo" push. Requests are described by small
 * wrapper classes whose tagged fields and route are sent through their sync coroutine. Nothing
 * enforces an order, so each press acts on its own.
 */
using LitJson;
using SimpleJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TestPomelo : MonoBehaviour
{
    public Text myText;
    /// <summary>
    /// Static, so every instance shares this host and port; they are only read by the gate button.
    /// </summary>
    public static string localhost = "10.100.4.11";
    public static int port = 8100;
    private void OnGUI()
    {
        if (GUI.Button(new Rect(200, 50, 300, 50), "gate.gateHandler.queryEntry"))
        {
            Debug.Log("gate.gateHandler.queryEntry");
            PRIVORAPomeloManager.current.ConnectGate(localhost, port);
        }

        if (GUI.Button(new Rect(200, 250, 300, 50), "connector.entryHandler.entry"))
        {
            Debug.Log("connector.entryHandler.entry");
            StartCoroutine(testConnetctEntry());
        }
        
        if (GUI.Button(new Rect(200, 450, 300, 50), "game.playerHandler.entryGame"))
        {
            Debug.Log("game.playerHandler.entryGame");
            StartCoroutine(testEntry());
        }
        if (GUI.Button(new Rect(200, 650, 300, 50), "on"))
        {
            Debug.Log("on");
            // The push handler rebuilds a testDatas from the received JSON through unarchivePush,
            // then logs its isEnterGame flag and the raw payload.
            PRIVORAPomeloManager.current.on("pomeloPushInfo", (jo) =>
            {
                testDatas td = new testDatas();
                td.unarchivePush(jo);
                Debug.Log(td.isEnterGame);
                Debug.Log(jo.ToString());
            });
            
        }
    }

    /// <summary>
    /// Both test requests use the same uid, "uid1000".
    /// </summary>
    private IEnumerator testConnetctEntry()
    {
        var wap = new testConnetctEntryInWrapper();
        wap.deviceId = "deviceIddeviceIddeviceIddeviceId";
        wap.uid = "uid1000";
        // Yielding the nested coroutine keeps this coroutine alive until the request's sync
        // finishes.
        yield return StartCoroutine(wap.sync());
    }

    private IEnumerator testEntry()
    {
        var wap = new testEntryInWrapper();
        wap.uid = "uid1000";
        yield return StartCoroutine(wap.sync());
    }
}
/// <summary>
/// Fields marked PRIVORAAsyncRequest are the values the base entity sends; the route set in the
/// constructor names the server handler.
/// </summary>
public class testConnetctEntryInWrapper: PRIVORAAsyncNetEntity
{
    
    [PRIVORAAsyncRequest]
    public string deviceId;
    [PRIVORAAsyncRequest]
    public string uid;
    public testConnetctEntryInWrapper()
    {
        route = "connector.entryHandler.entry";
    }
}
public class testEntryInWrapper : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncRequest]
    public string uid;
    public testEntryInWrapper()
    {
        route = "game.playerHandler.entryGame";

    }
}
