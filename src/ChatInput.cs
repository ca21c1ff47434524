/*
 * Handles the end of editing in a chat InputField: it clears the field, trims the text and either
 * sends it as chat or, for a "GM "-prefixed line from a club where isGM returns true, starts it as
 * a GM command. GMCommond is a request object with the command route; after syncing it calls
 * invokeEventListeners on the player club.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChatInput : MonoBehaviour {
    private InputField input_;
    // Use this for initialization    
    void Start() {
        input_ = GetComponent<InputField>();
    }
    //InputField编辑结束方式回调
    public void OnInputEnd(string conent) {
        // The field is cleared before the length check, so a blank or whitespace-only entry just
        // empties it.
        input_.text = string.Empty;
        conent = conent.Trim();

        var isGMCommand = false;
        if (conent.Length > 0) {
            if (conent.StartsWith(GMCommond.Prefix) || conent.StartsWith(GMCommond.Prefix.ToLower())) {
                isGMCommand = true;
                // Both accepted prefixes are 3 characters long, so this strips "GM " or "gm "; a
                // mixed-case prefix such as "Gm " is not matched.
                conent = conent.Remove(0, 3);
            }

            // A prefixed line from a club where isGM returns false is sent as plain chat, with its
            // prefix already removed.
            if (isGMCommand && GM.current.playerClub.isGM()) {
                StartCoroutine(sendGMCommed(conent));
            }
            else {
                GM.current.im.send(conent);
            }


        }
    }

    public IEnumerator sendGMCommed(string cmd) {
        yield return StartCoroutine(GM.current.sendGMCommed(cmd));
    }
}

public class GMCommond : SyncToMemoryObject {
    public const string Prefix = "GM ";
    [CCAsyncRequest]
    public string command;


    public GMCommond() {
        route = "game.gmHandler.cmd";
    }

    public override void syncToMemory() {
        base.syncToMemory();
        GM.current.playerClub.invokeEventListeners();
    }
}
