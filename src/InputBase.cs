/*
 * Base class for numeric input fields that edit the stored quality settings. On end of edit it
 * parses the trimmed text as a float and rejects text that is not a number, negative values and a
 * missing GM quality set, each with a message. Otherwise it passes the loaded settings object to
 * doSomething and then calls setQulityData. Subclasses override only doSomething.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class InputBase : MonoBehaviour
{

    InputField input_;
    void Start()
    {
        // Requires an InputField on the same GameObject. The listener is added in Start, so edits
        // made before Start are not handled.
        input_ = GetComponent<InputField>();
        input_.onEndEdit.AddListener(OnInputEnd);
    }

    void OnInputEnd(string conent)
    {
        float result;
        if (float.TryParse(conent.Trim(), out result))
        {
            if (result >= 0)
            {
                var qualitySetting = GM.current.qualitySet;
                if (qualitySetting != null)
                {
                    // The subclass changes the object returned by loadQulityData before
                    // setQulityData is called.
                    doSomething(qualitySetting.loadQulityData(), result);
                    qualitySetting.setQulityData();
                }
                else
                {
                    CMM.current.ui.showSingletonMessage("类" + GetType().ToString() + " -->GM中qualitySetting为null", 1.5f);
                }
            }
            else
            {
                CMM.current.ui.showSingletonMessage("类" + GetType().ToString() + " -->数字不能小于零", 1.5f);
            }
        }
        else
        {
            CMM.current.ui.showSingletonMessage("类" + GetType().ToString() + " -->必须输入数字", 1.5f);
        }
    }

    protected virtual void doSomething(QualitySetData qualitySetData, float value)
    {
    }

}
