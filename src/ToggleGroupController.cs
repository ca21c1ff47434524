/*
 * Selects one child Toggle by index, turning the others off, and reports the index of the first
 * Toggle that is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleGroupController : MonoBehaviour {

    [SerializeField]
    private Toggle[] toggles_;

    void Awake()
    {
        // Replaces any serialized array with the children in hierarchy order, so indexes follow
        // that order.
        toggles_ = GetComponentsInChildren<Toggle>();
    }

    public void reFresh(int index, int id = 0)
    {
        if (index >= 0
            && index <= toggles_.Length)
        {
            for (int i = 0, iMax = toggles_.Length; i < iMax; i++)
            {
                if (i == index)
                {
                    if (!toggles_[i].isOn)
                    {
                        toggles_[i].isOn = true;
                    }
                }
                else
                {
                    if (toggles_[i].isOn)
                    {
                        toggles_[i].isOn = false;
                    }
                }
            }
        }
    }

    public int GetToggleIndex()
    {
        for (int i = 0, iMax = toggles_.Length; i < iMax; i++)
        {
            if (toggles_[i].isOn)
            {
                return i;
            }
        }

        // Returns 0 when no toggle is on, the same result as when the first one is.
        return 0;
    }
}
