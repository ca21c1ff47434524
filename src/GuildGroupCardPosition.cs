/*
 * Tracks which card position the player picked from five toggles found by GameObject name. Start
 * resets the choice to 0 and subscribes each toggle, and OnValueChanged maps the toggle that
 * turned on to an index from 0 to 4 in the public field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildGroupCardPosition : MonoBehaviour
{
    public int choseCardPosition;
    // Use this for initialization
    void Start()
    {
        choseCardPosition = 0;
        List<string> togglename = new List<string>();
        togglename.Add("RenYi");
        togglename.Add("QianFeng");
        togglename.Add("HouWei");
        togglename.Add("ZhongChang");
        togglename.Add("MenJiang");
        foreach (var name in togglename)
        {
            // GameObject.Find matches only active objects, so each toggle must exist and be active
            // when Start runs, or btnObj is null.
            var btnObj = GameObject.Find(name);
            // btnObj is declared inside the loop, so each listener passes its own toggle as
            // sender.
            btnObj.GetComponent<Toggle>().onValueChanged.AddListener(x => OnValueChanged(x, btnObj));
        }
    }
    public void OnValueChanged(bool ison, GameObject sender)
    {
        // Off events are ignored; only the toggle being switched on changes the choice.
        if (!ison)
        {
            return;
        }

        string objname = sender.name;
        // Mapping: RenYi 0, QianFeng 1, HouWei 2, ZhongChang 3, MenJiang 4; any other name leaves
        // the value unchanged.
        switch (objname)
        {
            case "RenYi":
                choseCardPosition = 0;
                return;
            case "QianFeng":
                choseCardPosition = 1;
                return;
            case "HouWei":
                choseCardPosition = 2;
                return;
            case "ZhongChang":
                choseCardPosition = 3;
                return;
            case "MenJiang":
                choseCardPosition = 4;
                return;
            default:
                return;
        }
    }
}
