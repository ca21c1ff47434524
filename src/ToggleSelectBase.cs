/*
 * Base for quality panel toggles: when switched on, it hands the panel's shared QualitySetData to
 * doSomething, whose edits stay in memory until setQulityData saves them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSelectBase : MonoBehaviour
{
    protected Toggle toggle_;
    void Start ()
    {
        toggle_ = gameObject.GetComponent<Toggle>();
        toggle_.onValueChanged.AddListener(onDataChanged);
	}

    private void Destroy()
    {
        toggle_.onValueChanged.RemoveListener(onDataChanged);
    }


    virtual public void onDataChanged(bool changed)
    {
        QualitySet qualSet = GM.current.qualitySet;
        if (!qualSet)
        {
            return;
        }

        // Only the change to on acts, so in a group just the newly chosen toggle applies its
        // value; changes during a reload are ignored.
        if (qualSet.loadBusy == false
            && changed)
        {
            doSomething(qualSet, qualSet.loadQulityData());
        }
    }

    virtual protected void doSomething(QualitySet qualitySet, QualitySetData qualitySetData)
    { }
}
