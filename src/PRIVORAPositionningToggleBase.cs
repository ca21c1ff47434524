/*
 * Base for toggle groups on the positioning panel. Start finds the scene's
 * PRIVORAPositionningSysSet, collects the child toggles, forwards each toggle's change to
 * OnValueChanged along with that toggle's GameObject, and then calls InitDefaultSelected.
 * PRIVORAPositioningToggleDefense maps toggles named "1", "2" and "3" to small, middle and big
 * defense areas and preselects the stored one.
 */
using UnityEngine;using UnityEngine.UI;

public class PRIVORAPositioningToggleBase : MonoBehaviour {

    protected PRIVORAPositionningSysSet positionningSysSet;

    private Toggle[] toggles;
    private bool isClick;
    // Use this for initialization
    void Start()
    {
        positionningSysSet = UIDFCExtend.PRIVORAGetAnyComponent<PRIVORAPositionningSysSet>(FindObjectOfType<PRIVORAPositionningSysSet>());
        toggles = transform.GetComponentsInChildren<Toggle>();

        foreach (Toggle item in toggles)
        {
            // Copied into a loop-local so each listener passes its own toggle.
            GameObject tgObj = item.gameObject;
            item.onValueChanged.AddListener((bool isOn) =>
            {
                OnValueChanged(isOn, tgObj);
            });
        }

        // Listeners are attached first, so the initial selection can also go through
        // OnValueChanged.
        InitDefaultSelected();
    }

    public virtual void OnValueChanged(bool ison, GameObject sender)
    {
    }

    public virtual void InitDefaultSelected()
    {
        isClick = false;
    }
    /// <summary>
    /// 给toggle列表设置初始化的
    /// </summary>
    /// <param name="index"></param>
    public void setSelectToggle(int index)
    {
        toggles[index].isOn = true;
        isClick = true;
    }
}
public class PRIVORAPositioningToggleDefense : PRIVORAPositioningToggleBase
{


    public override void OnValueChanged(bool ison, GameObject sender)
    {
        base.OnValueChanged(ison, sender);

        // A toggle being turned off is ignored; the newly selected toggle reports the area.
        if (!ison)
        {
            return;
        }

        switch (sender.name)
        {
            case "1":
                {
                    positionningSysSet.setDefenseAreaId(PRIVORADefenseArea.Small);
                }
                break;

            case "2":
                {
                    positionningSysSet.setDefenseAreaId(PRIVORADefenseArea.Middle);
                }
                break;

            case "3":
                {
                    positionningSysSet.setDefenseAreaId(PRIVORADefenseArea.Big);
                }
                break;

            default:
                break;
        }
    }

    public override void InitDefaultSelected()
    {
        base.InitDefaultSelected();

        // A stored flag of 2 selects index 1, while 0 or 1 both select index 0; the flag must not
        // exceed the number of toggles.
        int id = positionningSysSet.getOldSysDiskData().flagOfDefenseArea -1;
        id = Mathf.Max(0, id);
        setSelectToggle(id);
    }
}
