/*
 * Base for the settings toggles. It hooks the sibling Toggle's value change and loads both data
 * objects from DFCGM.current.setBoard, then passes each one to a doSomething overload. The base
 * overloads do nothing, so a subclass overrides the one for the data it handles.
 */
using UnityEngine;
using UnityEngine.UI;


public class PRIVORAToggleSelectBase : MonoBehaviour {

    
    [SerializeField]
    GameObject label;

    
    protected Toggle toggle_;

    void Awake () {
        toggle_ = gameObject.GetComponent<Toggle> ();
        toggle_.onValueChanged.AddListener (onDataChanged);
    }


    void Destroy () {
        toggle_.onValueChanged.AddListener (onDataChanged);
    }


    /// <summary>
    /// changed is the toggle's new isOn value. Without a setBoard the handler returns before any
    /// sound plays or any data changes.
    /// </summary>
    public virtual void onDataChanged (bool changed) {
        PRIVORASetBoard setBoard = DFCGM.current.setBoard;
        if (!setBoard) return;

        CMM.current.playSoundEffect ("Audio/hitButton");
        // Overload resolution by data type decides which hook receives which object; both hooks
        // are called on every change.
        doSomething (setBoard, setBoard.loadQulityData (), changed);
        doSomething (setBoard, setBoard.loadSysDiskData (), changed);
        // The label is shown only while the toggle is on.
        setGameObject (toggle_ != null && toggle_.isOn);
    }


    protected virtual void doSomething (PRIVORASetBoard setBoard, PRIVORAQualitySetData qualitySetData, bool changed) { }


    protected virtual void doSomething (PRIVORASetBoard setBoard, PRIVORASysDiskData sysDiskData, bool changed) { }


    protected virtual void setGameObject (bool isOn) {
        if (label != null) {
            label.gameObject.SetActive (isOn);
        }
    }

}
