/*
 * Base for a group of child toggles that report to a PositionningSysSet. Start finds that panel
 * and subscribes every child Toggle, so any change calls OnValueChanged with that toggle's
 * GameObject. It then calls InitDefaultSelected so subclasses can choose the starting toggle,
 * which setSelectToggle turns on by index.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PositioningToggleBase : MonoBehaviour
{
    protected PositionningSysSet positionningSysSet;
    Toggle[] toggles;
    bool isClick = false;
    
    void Start()
    {
        positionningSysSet = UIExtend.GetAnyComponent<PositionningSysSet>(GameObject.FindObjectOfType<PositionningSysSet>());
        toggles = transform.GetComponentsInChildren<Toggle>();
        foreach (var tg in toggles)
        {
            GameObject tgObj = tg.gameObject;
            tg.onValueChanged.AddListener	(
                (bool isOn)=>
                {
                    OnValueChanged(isOn, tgObj);
                }
            );
        }
        InitDefaultSelected();
    }
    public virtual void OnValueChanged(bool ison, GameObject sender)
    {
        if (isClick)
            return;
    }
    public virtual void InitDefaultSelected()
    {
        isClick = false;
    }

    public void setSelectToggle(int index)
    {
        toggles[index].isOn = true;
        isClick = true;
    }
};
