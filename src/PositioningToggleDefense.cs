/*
 * Maps the defense-area toggle group onto the settings panel. A toggle turning on sends Small,
 * Middle or Big according to its GameObject name "1", "2" or "3"; toggles turning off and other
 * names send nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
//防守区域设置
public class PositioningToggleDefense : PositioningToggleBase
{
    public override void OnValueChanged(bool ison, GameObject sender)
    {
        base.OnValueChanged(ison, sender);

        if (!ison)
            return;
        string senderName = sender.name;
        switch (senderName)
        {
            case "1":
                positionningSysSet.setDefenseAreaId(DefenseArea.Small);
                break;
            case "2":
                positionningSysSet.setDefenseAreaId(DefenseArea.Middle);
                break;
            case "3":
                positionningSysSet.setDefenseAreaId(DefenseArea.Big);
                break;
            default:
                break;
        }
    }
    public override void InitDefaultSelected()
    {
        base.InitDefaultSelected();
        // The saved flag counts from 1 while toggle indexes count from 0. Flag 2 selects the
        // second toggle, and a stored 0 or less clamps to index 0.
        int initSelectedIndex = positionningSysSet.getOldSysDiskData().flagOfDefenseArea - 1;
        initSelectedIndex = Mathf.Max(0, initSelectedIndex);
        setSelectToggle(initSelectedIndex);
    }
};
