/*
 * Tracks which card quality the player picked from four toggles found by GameObject name. Start
 * sets the default and subscribes each toggle, and OnValueChanged turns the toggle that switched
 * on into a quality value from 2 to 5 in the public field and logs its name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildGroupCardQuality : MonoBehaviour
{

    public int chooseCardQuality;

    // Use this for initialization
    void Start()
    {
        
        // Starts at 2, the same value ZhiYe gives, so before any toggle fires the value reads as
        // ZhiYe.
        chooseCardQuality = 2;
        List<string> togglename = new List<string>();
        togglename.Add("ZhiYe");
        togglename.Add("MingXing");
        togglename.Add("DaShi");
        togglename.Add("ChuanShuo");
        foreach (var name in togglename)
        {
            // The toggles must be active when Start runs, since GameObject.Find skips inactive
            // objects.
            var btnObj = GameObject.Find(name);
            btnObj.GetComponent<Toggle>().onValueChanged.AddListener(x => OnValueChanged(x, btnObj));
        }
    }

    public void OnValueChanged(bool ison, GameObject sender)
    {
        // Only the toggle switching on counts, so with a group the newly selected one sets the
        // value.
        if (!ison)
        {
            return;
        }
        string objname = sender.name;
        // Mapping: ZhiYe 2, MingXing 3, DaShi 4, ChuanShuo 5; there is no 0 or 1, and unknown
        // names leave the value unchanged.
        switch (objname)
        {
            case "ZhiYe":
                chooseCardQuality = 2;
                Debug.Log("ZhiYe");
                return;
            case "MingXing":
                chooseCardQuality = 3;
                Debug.Log("MingXing");
                return;
            case "DaShi":
                chooseCardQuality = 4;
                Debug.Log("DaShi");
                return;
            case "ChuanShuo":
                chooseCardQuality = 5;
                Debug.Log("ChuanShuo");
                return;
            default:
                return;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
